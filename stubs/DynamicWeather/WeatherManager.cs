// Stand-in for the dynamic weather asset's WeatherManager: it keeps whether it is raining (the
// game sets it to wet the stage); it draws nothing.
using UnityEngine;

namespace DynamicWeather
{
	public class WeatherManager : MonoBehaviour
	{
		public bool isRaining;
	}
}
