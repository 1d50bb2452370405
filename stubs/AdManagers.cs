// Stand-ins for the ad services, not the real ones: each showing prints one line and is counted.
using UnityEngine;

public class AdColonyManager : MonoBehaviour
{
	public static int shown;

	public void ShowAdColonyADs()
	{
		shown++;
		Debug.Log("AdColony ad shown");
	}
}

public class ChartBoostManager : MonoBehaviour
{
	public static int shown;

	public void ShowChartBoostADs()
	{
		shown++;
		Debug.Log("Chartboost ad shown");
	}
}
