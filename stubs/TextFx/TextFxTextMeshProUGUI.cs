// Stand-in for TextFx's animated TextMeshPro text component. By its name it is a
// TextMeshProUGUI, so it only derives from the TextMeshPro stand-in's TMPro.TextMeshProUGUI,
// whose SetText(string) and text the game uses; the text effects themselves draw nothing.
namespace TextFx
{
	public class TextFxTextMeshProUGUI : TMPro.TextMeshProUGUI { }
}
