/*
 * Holds audio, input, graphics, language and resolution settings and stores them through
 * dataFileHandler as "basicSettings" in the persistent data path. load returns true without
 * calling Load when the file exists. Otherwise it writes defaults with save and reads them back.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace FileHandler
{
	public class basicSettings : dataFileHandler
	{
		[SerializeField]
		public float version;
		public float musicVol = 1;
		public float soundVol = 0.5f;
		public float joySensitive = 1.65f;
		public int targetFrameRate = 60;
		public int fxLv;
		public bool showDamage;
		public bool showDebug;
		public bool bloom;
		public bool vignette;
		public bool fxPro;
		public bool hbao;
		public bool showFPS;
		public bool windowed;
		public string graphicsQuality = "Very High";
		public string textureQuality = "High";
		public string language = "English";
		public Resolution resolution = new Resolution();

		// Constructor
		public basicSettings()
		{
			OpenFileName = "basicSettings";
			SetFilePath( SaveFilePath.persistentDataPath );
			Debug.Log("setting files: "+filePath+OpenFileName);
		}
	
		/// <summary>
		/// These values differ from the field initializers: soundVol becomes 0.65 rather than 0.5,
		/// joySensitive 0.6 rather than 1.65, bloom true and fxLv 2. language, textureQuality,
		/// windowed and showDebug are left as they are.
		/// </summary>
		public void restoreDefault()
		{
			musicVol = 1;
			soundVol = 0.65f;
			joySensitive = 0.6f;
			targetFrameRate = 60;
			graphicsQuality = "Very High";
			bloom = true;
			showDamage = false;
			vignette = false;
			fxPro = false;
			hbao = false;
			showFPS = false;
			fxLv = 2;
			resolution.width = 1280;
			resolution.height = 720;
			save();
		}
		
		public bool load()
		{
			Debug.Log("get setting files: "+filePath+OpenFileName);
			
			if (fileExists())
			{
				return true;
			}
			else
			{
				Debug.Log("Setting file not found. Apply default setting.");
				
				// Apply default values
				restoreDefault();
				
				Load();
				
				return false;
			}
		}
		
		public bool save()
		{
			Debug.Log("save path name: "+filePath+OpenFileName);
			
			Save(false);
			
			return true;
		}
	}
}
