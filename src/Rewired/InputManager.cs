using UnityEngine;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Rewired.Dev;
using System.Text.RegularExpressions;

namespace Rewired {
using System.Linq;
using Rewired.Internal;
using Rewired.Platforms;
using Rewired.Utils;
using Rewired.Utils.Interfaces;
using Rewired.Platforms.Custom;

    /// <summary>
    /// Detects and initializes all Rewired components on a GameObject in the correct order.
    /// Attach this to a GameObject in your first scene to have all Rewired components on that GameObject active
    /// throughout the entire game.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)] // hide this class from API docs
    public sealed class InputManager : InputManager_Base {
        /// <summary>
        /// Detect current platform.
        /// </summary>
        protected override void DetectPlatform() {
            // All platform fields are reset first so nothing from an earlier detection is kept;
            // the platform is then always Windows, not the editor or a webplayer.
            editorPlatform = EditorPlatform.None;
            platform = Platform.Unknown;
            webplayerPlatform = WebplayerPlatform.None;
            isEditor = false;

            // Null values become empty strings, because Regex matching rejects null input.
            string deviceName = UnityEngine.SystemInfo.deviceName ?? string.Empty;
            string deviceModel = UnityEngine.SystemInfo.deviceModel ?? string.Empty;

            platform = Platform.Windows;
        }
        protected override void CheckRecompile() { /* do nothing */ }


        protected override IExternalTools GetExternalTools() {
            return new ExternalTools();
        }

        private bool CheckDeviceName(string searchPattern, string deviceName, string deviceModel) {
            // The match ignores case, and a match on either the name or the model is enough.
            return Regex.IsMatch(deviceName, searchPattern, RegexOptions.IgnoreCase) ||
                   Regex.IsMatch(deviceModel, searchPattern, RegexOptions.IgnoreCase);
        }
    }
}
