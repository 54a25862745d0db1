// Stand-in for I2 Localization's language setter that a scene puts on a language popup: the popup
// shows the language in use each time it is enabled, and a choice in it becomes the language.
using UnityEngine;

namespace I2.Loc
{
	public class LanguagePopup : MonoBehaviour
	{
		void Awake()
		{
			UIPopupList popup = GetComponent<UIPopupList>();
			EventDelegate.Add(popup.onChange, () => LocalizationManager.CurrentLanguage = popup.value);
		}

		void OnEnable() { GetComponent<UIPopupList>().value = LocalizationManager.CurrentLanguage; }
	}
}
