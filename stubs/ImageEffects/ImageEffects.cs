// Stand-in for the camera image effects the game's settings switch on and off (Ultimate Bloom,
// HBAO, the standard assets' Bloom and Tonemapping): components with their enabled flag only;
// they draw nothing.
using UnityEngine;

public class UltimateBloom : MonoBehaviour { }
public class HBAO : MonoBehaviour { }
public class Bloom : MonoBehaviour { }

namespace UnityStandardAssets.ImageEffects
{
	public class Tonemapping : MonoBehaviour { }
}
