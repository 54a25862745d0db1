/*
 * Saves and loads JSON using Newtonsoft.Json. Save serializes the handler object itself and writes
 * it to a file in a folder that SetFilePath chooses. Load reads text either from disk, for the
 * persistentDataPath kind, or from Unity Resources text assets for every other path kind. Loading
 * happens in two steps: Load stores the raw text in a static buffer, and Deserialize<T> turns that
 * buffer into T. Load<T> runs both steps. The buffer and the readable-format flag are static, so
 * all instances share them, and Deserialize reads whatever text was loaded last by any handler.
 */
using System;
using Newtonsoft.Json;
using System.IO;
using UnityEngine;
using CharController;

namespace FileHandler
{
	[Serializable]
	[ExecuteInEditMode]
	public class dataFileHandler {

		public SaveFileMode saveFileMode;

		public string mountName = "saveData";
		public delegate void onSave(string fileName);
		public event onSave OnSave;
		public delegate void onLoad(string fileName);
		public event onLoad OnLoad;

		public SaveFilePath path;
		public string filePath;
		public string OpenFileName;
		public string fullPathString;


		/// <summary>
		/// This holds the text of the most recent successful load until the next one replaces it. A
		/// failed load leaves the old text in place.
		/// </summary>
		private static string _jsonResult;
		/// <summary>
		/// The constructor resets this to true, so creating any new handler turns indented output
		/// back on for every instance.
		/// </summary>
		private static bool _easyToRead;

		private static bool _isSaving = false;
		public static bool isSaving {
			get {
				return _isSaving;
			}
		}

		public dataFileHandler()
		{
			SetEasyToRead ();
		}
		public void Awake()
		{
		}

		// Use this for initialization
		public void Start () 
		{

		}

		void OnDestroy()
		{
		}

		public void initialize()
		{

		}

		public void SetEasyToRead(bool val = true)
		{
			_easyToRead = val;
		}
		public void SetFilePath(){
			SetFilePath (path);
		}
		/// <summary>
		/// The enum is mapped to a folder prefix. persistentDataPath gives an absolute folder with
		/// a trailing slash; the other kinds give relative Resources folders such as "GameData/". A
		/// value that matches none of them leaves filePath unchanged.
		/// </summary>
		public void SetFilePath(SaveFilePath f){
			path = f;
			Debug.Log ("Set file path input: " + f.ToString ());

			if (f == SaveFilePath.persistentDataPath) {
				filePath = Application.persistentDataPath + "/";
			}
			if (f == SaveFilePath.ResourcesPath) {
				filePath =  "GameData/";
			}
			if (f == SaveFilePath.StoryDataPath) {
				filePath =  "StoryData/";
			}
			if (f == SaveFilePath.CharacterDataPath) {
				filePath =  "CharacterData/";
			}
			if (f == SaveFilePath.StageDataPath) {
				filePath =  "StageData/";
			}
			if (f == SaveFilePath.StoryScenePath) {
				filePath =  "StorySceneData/";
			}
			SetFilePath (filePath);
		}
		public void SetFilePath(string str)
		{
			filePath = str;
			Debug.Log ("Set file path to : " + str);
		}

		public virtual bool Save(bool fullPath = false){
			if (OpenFileName == null || OpenFileName == string.Empty) {
				Debug.LogError ("Error: File Name not assign");
				return false;
			}
			return Save (OpenFileName, fullPath);
		}
		/// <summary>
		/// OnSave fires before anything is written. The whole object is serialized, including its
		/// public path fields. In binary mode the fullPath flag is ignored. Any exception is logged
		/// and the method returns false.
		/// </summary>
		public virtual bool Save(string fileName, bool fullPath = false){
			Debug.Log ("Saving " + fileName + ".. FullPath = " + fullPath);
			if (OnSave != null) {
				OnSave (fileName);
			}

			string json;
			if (_easyToRead) {
				json = JsonConvert.SerializeObject (this, Formatting.Indented);
			} else {
				json = JsonConvert.SerializeObject (this);		
			}

			if (filePath == null || filePath == string.Empty) {
				// An empty folder falls back to persistentDataPath, and that value is kept for
				// later calls.
				filePath= Application.persistentDataPath +"/";
			}


			try{
				if (saveFileMode == SaveFileMode.binary)
				{
					BinaryWriter binWriter = new BinaryWriter(File.Create(filePath + fileName));
					// BinaryWriter.Write(string) writes a length prefix and then the characters.
					// BinaryReader.ReadString in Load expects exactly this layout.
					binWriter.Write(json);
					binWriter.Close();
				}
				else
				{
					StreamWriter writer = null;
					if (fullPath) {
						fullPathString = fileName;
						Debug.Log ("Create file in full path: \n"+ fullPathString);
						writer = File.CreateText (fullPathString);
					} else {
						string tmpP = filePath + fileName;
						fullPathString = filePath + fileName;
						writer = File.CreateText(tmpP);
					}

					writer.Write (json);
					writer.Close ();
				}
			}
			catch(Exception e) {
				Debug.LogError (e.Message + "\nOpen Full Path: " + fullPathString);
				return false;
			}

			return true;
		}

		public bool Load() {
			if (OpenFileName == null || OpenFileName == string.Empty) {
				Debug.LogError ("Error: File Name not assign on Load()");
				return false;
			}
			return Load (OpenFileName);
		}
		/// <summary>
		/// This returns true if the file is found either under filePath or at OpenFileName as
		/// given. It checks only the disk, so Resources assets are not seen.
		/// </summary>
		public bool fileExists(){
			if (OpenFileName == null || OpenFileName == string.Empty) {
				Debug.LogWarning ("Error: File Name not assign on fileExists() Can ignore if it is Switch version.");
				return false;
			}
			return File.Exists (filePath + OpenFileName) || File.Exists(OpenFileName);
		}
		//Load resources file
		public bool Load(string fileName, bool fullPath = false) {

			if (OnLoad != null) {
				OnLoad (fileName);
			}

			if (filePath == null || filePath == string.Empty) {
				filePath= Application.persistentDataPath +"/";
			}
			Debug.Log ("file handler load: " + filePath);
			// Paths other than persistentDataPath skip the existence check, because Resources
			// assets are not plain files. The persistent path needs the file to be found either
			// with the folder prefix or as given.
			if (path != FileHandler.SaveFilePath.persistentDataPath ||
				File.Exists(filePath + fileName) || File.Exists(fileName)) {

				if (saveFileMode == SaveFileMode.binary)
				{
					// The binary read always uses filePath + fileName, whatever fullPath says.
					BinaryReader binReader = new BinaryReader(File.Open(filePath + fileName, FileMode.Open));
					_jsonResult = binReader.ReadString();
					Debug.Log("Loaded file Result:\n" + _jsonResult);
					binReader.Close();
				}
				else
				{
					//Load from hard drive
					if (path == SaveFilePath.persistentDataPath) {
						FileStream fin;
						StreamReader reader ;
						if (fullPath) {

							fin = new FileStream (fileName, FileMode.Open);
							reader = new StreamReader (fin);
							fullPathString = fileName;
						} else {

							fin = new FileStream (filePath + fileName, FileMode.Open);
							reader = new StreamReader (fin);
							fullPathString = filePath + fileName;
						}




						_jsonResult = reader.ReadToEnd ();
						fin.Close ();

					}
					//Load from resources
					if (path != FileHandler.SaveFilePath.persistentDataPath) {

						// The name is recorded so that later parameterless Load or Save calls
						// target this same file.
						if (fileName != OpenFileName) {
							OpenFileName = fileName;
						}

						Debug.Log ("Load resource file: " + filePath + fileName +"\npath str: " + fullPathString);
						// Resources paths leave out the file extension. A missing asset returns
						// false and keeps the previous buffer.
						TextAsset ta = (TextAsset)Resources.Load (filePath + fileName, typeof(TextAsset));
						if (ta == null) {
							return false;
						}
						Debug.Log ("Loaded resource: \n" + ta.text);
						_jsonResult = ta.text;
					}
				}
				return true;
			} else {
				if (fullPath) {
					Debug.LogWarning ("Save file(" + fileName + ") not found. fullPath: " + fullPath);
				} else {
					
					Debug.LogWarning ("Save file(" + filePath + fileName + ") not found. fullPath: " + fullPath);
				}
			}

			return false;
		}
		public T Load<T>() {
			if (OpenFileName == null || OpenFileName == string.Empty) {
				Debug.LogError ("Error: File Name not assign");
				return default(T);
			}
			return Load<T> (OpenFileName);
		}
		/// <summary>
		/// On a failed load this returns default(T), which is null for classes, without throwing.
		/// </summary>
		public T Load<T>(string fileName, bool fullPath = false) {
			if (Load (fileName, fullPath)) {
				return Deserialize<T> ();
			}

			return default(T);
		}


		/// <summary>
		/// This throws if nothing has been loaded yet, or if the last loaded text was empty.
		/// </summary>
		public T Deserialize<T>() {
			if (_jsonResult == null || _jsonResult == string.Empty) {
				throw new Exception ("Error: json string is null.");
			}
			Debug.Log ("Deserialize following Result:\n" + _jsonResult);

			T result = JsonConvert.DeserializeObject<T> (_jsonResult);

			return result;
		}

	}
}
