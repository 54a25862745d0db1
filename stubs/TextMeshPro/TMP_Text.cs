// Stand-in for TextMeshPro (namespace TMPro): text components keep their text, font, sprite
// asset and face colour and draw nothing; the text shows in the start's `dump`. Font and sprite
// assets are blank placeholders.
using UnityEngine;
using UnityEngine.StandIn;

namespace TMPro
{
	public class TMP_FontAsset : ScriptableObject { }
	public class TMP_SpriteAsset : ScriptableObject { }

	public class TMP_Text : MonoBehaviour, IDescribed
	{
		public string text = "";
		public TMP_FontAsset font;
		public TMP_SpriteAsset spriteAsset;
		public Color32 faceColor = new Color32(255, 255, 255, 255);

		public void SetText(string sourceText) { text = sourceText; }
		public string Describe() { return text; }
	}

	/// <summary>Text in the 3D world.</summary>
	public class TextMeshPro : TMP_Text { }
	/// <summary>Text on a UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text { }
}
