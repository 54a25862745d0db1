// Part of the engine stand-in: a widget a player sets to a value (drags a slider to it), as the
// start's `set PATH VALUE` does.
namespace UnityEngine.StandIn
{
	public interface ISettable
	{
		void Set(string value);
	}
}
