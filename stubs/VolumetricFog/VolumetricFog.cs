// Stand-in for Volumetric Fog & Mist's camera effect: a component the game switches on and off;
// it draws nothing.
using UnityEngine;

namespace VolumetricFogAndMist
{
	public class VolumetricFog : MonoBehaviour { }
}
