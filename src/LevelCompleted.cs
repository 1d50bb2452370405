/*
 * On start it hides gui and compares PlayerCar_Script.timer with the best time stored for
 * currLevel. It then saves and shows the better time and raises LevelUnlocked. After half a second
 * it pauses time and shows a Chartboost ad.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleted : MonoBehaviour
{
	public static int star;
	public GameObject gui;
	public GUIText yourTime;
	public GUIText bestTimeTxt;
	
	public string bestTimeThisLevel;
	
	public PlayerCar_Script playerScript;
	
	public int currLevel;
	
	public GameObject ADsManager;
	
	void Awake()
	{
	}
	
	IEnumerator Start ()
	{	
		gui.active = false;
		
		CalculateBestTime();
		// The 1-based currLevel is the 0-based index of the next level, which opens; never lower.
		if(currLevel > PlayerPrefs.GetInt("LevelUnlocked"))
			PlayerPrefs.SetInt("LevelUnlocked", currLevel);
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0;
		
		ADsManager.GetComponent<ChartBoostManager>().ShowChartBoostADs();
				
	}
	
	void Update ()
	{
	
	}
	
	public void CalculateBestTime()
	{
		string bestTimeMin;
		string bestTimeSec;
		
		int min = PlayerPrefs.GetInt("min" + currLevel);
		int sec = PlayerPrefs.GetInt("sec" + currLevel);
		
		// The timer is split into whole minutes and seconds, so 125.7 becomes 2 and 5.
		int currMin = (int)Mathf.Floor(PlayerCar_Script.timer / 60);
		int currSec = (int)(PlayerCar_Script.timer % 60);
		
		// Because && binds before ||, a stored 0:00 counts as no record and any run is saved;
		// otherwise a lower minute wins, or an equal minute with no more seconds, so a stored 1:30
		// against a run of 1:25 saves 1:25.
		if(min == 0 && sec == 0 || currMin < min)
		{
			PlayerPrefs.SetInt("min" + currLevel,currMin);
			PlayerPrefs.SetInt("sec" + currLevel,currSec);
			min = currMin;
			sec = currSec;
		}
		else if(currMin == min && currSec <= sec)
		{
			PlayerPrefs.SetInt("min" + currLevel,currMin);
			PlayerPrefs.SetInt("sec"+ currLevel,currSec);
			min = currMin;
			sec = currSec;
		}
		else if(currMin < min && currSec <= sec )
		{
			PlayerPrefs.SetInt("min"+ currLevel,currMin);
			PlayerPrefs.SetInt("sec" + currLevel,currSec);
			min = currMin;
			sec = currSec;
		}
		
		bestTimeMin = min.ToString("00");
		bestTimeSec = sec.ToString("00");
		
		var currTimeMin = currMin.ToString("00");
		var currTimeSec = currSec.ToString("00");
		
		bestTimeThisLevel = bestTimeMin + ":" + bestTimeSec;
		var currTimeThisLevel = currTimeMin + ":" + currTimeSec;
		
		bestTimeTxt.text = "Best Time              "+ bestTimeThisLevel;
		yourTime.text = "Your Time             " + currTimeThisLevel;
	}
}
