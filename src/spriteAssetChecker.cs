/*
 * Chooses a TextMeshPro sprite asset that matches the platform or the connected input devices. It
 * assigns that asset to the text component on the same object and can also swap the font to match
 * the current I2 Localization language. All of this runs once, in Start.
 */
using UnityEngine;
using TMPro;
using Rewired;
using I2.Loc;

public class spriteAssetChecker : MonoBehaviour
{
    public TMP_Text text;
    public TMP_SpriteAsset spriteAsset;
    public string runtimePlatformAssetName;
    public bool auto_change_FontAsset;
    public string assetPath = "SpriteAssets/";
    public string default_asset_name = "X1";
    public string Xbox_one_asset_name = "X1";
    public string Switch_asset_name = "NX 1";
    public string Keyboard_asset_name = "keyboard";

    void Start()
    {
        // Xbox One and Switch use fixed asset names; every other platform asks getDefaultLayout.
        switch (Application.platform)
        {
            case RuntimePlatform.XboxOne:
                runtimePlatformAssetName = Xbox_one_asset_name;
                break;
            case RuntimePlatform.Switch:
                runtimePlatformAssetName = Switch_asset_name;
                break;
            default:
                runtimePlatformAssetName = getDefaultLayout();
                break;
        }

        // The path is assetPath plus the chosen name, for example SpriteAssets/ plus NX 1;
        // Instantiate makes a copy, so the loaded asset itself is not modified.
        spriteAsset = Instantiate(Resources.Load<TMP_SpriteAsset>(assetPath + runtimePlatformAssetName));
        text = GetComponent<TMP_Text>();
        if (text != null)
        {
            text.spriteAsset = spriteAsset;
            // The font swap happens only when a text component is found and auto_change_FontAsset
            // is set.
            if (auto_change_FontAsset)
            {
                changeFontAsset();
            }
        }
    }

    /// <summary>
    /// Uses the keyboard asset when Rewired reports no joysticks, otherwise the default asset; this
    /// is checked only once, at Start.
    /// </summary>
    string getDefaultLayout()
    {
        if (ReInput.controllers.joystickCount == 0)
        {
            return Keyboard_asset_name;
        }
        return default_asset_name;
    }

    void changeFontAsset()
    {
        if (text)
        {
            // The language code is matched exactly, so a code such as en-GB or zh-TW falls through
            // to the default font.
            switch (LocalizationManager.CurrentLanguageCode)
            {
                case "en-US":
                    text.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/IMPACT SDF");
                    break;
                case "zh-HK":
                    text.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifTC-Regular SDF");
                    break;
                case "zh-CN":
                    text.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifSC-Regular SDF");
                    break;
                case "ja":
                    text.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSerifJP-Regular SDF");
                    break;
                default:
                    text.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/Microsoft Jhenghei SDF");
                    break;
            }
        }
    }
}
