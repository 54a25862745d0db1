// Part of the engine stand-in: a widget's text or value, as the start's `dump` prints it.
namespace UnityEngine.StandIn
{
	public interface IDescribed
	{
		string Describe();
	}
}
