/*
 * Swaps the font of the UILabel on the same object at start for one loaded from Resources under
 * "Fonts & Materials/", picking the font name by the current I2 Localization language code. If the
 * load returns null, the label keeps its font.
 */
using I2.Loc;
using UnityEngine;

public class AutoFontChange : MonoBehaviour
{
	public Font	currentFont;
	public UILabel	_label;

	private Font _loadFont;

	//語言設定
	public string defaultFontName = "Microsoft Jhenghei";
	public string enFontName = "NotoSerif-Regular";
	public string zhHKFontName = "NotoSerifTC-Regular";
	public string zhCNFontName = "NotoSerifSC-Regular";
	public string jaFontName = "NotoSerifJP-Regular";

	// Use this for initialization
	void Start ()
	{
		//初始化
		_label = GetComponent<UILabel>();
		//如果所在物件不為空
		if (_label != null)
		{
			//設定字體
			currentFont = _label.trueTypeFont;
			//檢查語系, load字體
			switch(LocalizationManager.CurrentLanguageCode)
			{
				// Only these four exact codes match. Any other code, such as "zh-TW" or "ja-JP",
				// falls through to defaultFontName.
				case "en-US":
					_loadFont = Resources.Load<Font>("Fonts & Materials/"+enFontName);	//英語字體
					break;
				case "zh-HK":
					_loadFont = Resources.Load<Font>("Fonts & Materials/"+zhHKFontName);	//中文繁體字體
					break;
				case "zh-CN":
					_loadFont = Resources.Load<Font>("Fonts & Materials/"+zhCNFontName);	//中文簡體字體
					break;
				case "ja":
					_loadFont = Resources.Load<Font>("Fonts & Materials/"+jaFontName);	//日文字體
					break;
				default:
					_loadFont = Resources.Load<Font>("Fonts & Materials/"+defaultFontName);	//預設語言字體
					break;
			}
			//字體不為空
			if (_loadFont != null)
			{
				_label.trueTypeFont = _loadFont;
			}
		}
	}
}
