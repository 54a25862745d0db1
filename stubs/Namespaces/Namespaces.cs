// Stand-in for the packages the game only names in `using` lines (DOTween, Spriter2Unity, the
// Sprites helpers, an ability system, a status system, Unity extensions, an environment particle
// pack): C# needs a type in a namespace for `using` to compile, so each gets one empty type.
namespace DG.Tweening { internal static class Placeholder { } }
namespace Spriter2Unity { internal static class Placeholder { } }
namespace Sprites { internal static class Placeholder { } }
namespace AbilitySystem { internal static class Placeholder { } }
namespace StatusSystem { internal static class Placeholder { } }
namespace UnityExtension { internal static class Placeholder { } }
namespace EnviroParticle { internal static class Placeholder { } }
