// Stand-in for the parts of Rewired that the game's own InputManager (src/Rewired/InputManager.cs)
// overrides or sets: platform enums and the external-tools hook. The namespaces the game's
// usings name but calls nothing from hold one internal marker each.
namespace Rewired.Platforms
{
	public enum Platform { Unknown, Windows }
	public enum EditorPlatform { None }
	public enum WebplayerPlatform { None }
}

namespace Rewired.Utils.Interfaces
{
	/// <summary>Platform services the input manager may ask for; the game asks none here.</summary>
	public interface IExternalTools { }
}

namespace Rewired.Utils
{
	public class ExternalTools : Interfaces.IExternalTools { }
}

namespace Rewired.Platforms.Custom { internal static class NamedByUsing { } }
namespace Rewired.Internal { internal static class NamedByUsing { } }
namespace Rewired.Dev { internal static class NamedByUsing { } }
namespace Rewired.Integration.UnityUI { internal static class NamedByUsing { } }
