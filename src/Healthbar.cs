/*
 * Draws a fuel bar whose width is the static healthWidth, drained by 0.1 per frame while the game
 * runs and raised by increaseHealth up to 199. Update picks green, yellow or red by width and
 * toggles the low-fuel warning. Below -8 it halves time speed, and if fuel has not recovered after
 * the wait, it freezes the game showing Fuel Out.
 */
using UnityEngine;
using System.Collections;

public class Healthbar : MonoBehaviour {
	
	public static float healthWidth = 199;
	
	public Texture yellowTexture;
	public Texture redTexture;
	public Texture greenTexture;
	public Texture foregroundTexture;
	public Texture frameTexture;
	public GameObject lowFuel;
	public int healthHeight = 30;
	public int healthMarginLeft=41;
	public int healthMarginTop=38;
	
	public int frameWidth = 266;
	public int frameHeight = 65;
	public int frameMarginLeft=10;
	public int frameMarginTop=10;
	
	public GameObject fuelOut;
	
	private GameObject guiHealth;
	
	void Start ()
	{
		guiHealth = GameObject.Find("GUI Health");
		healthWidth = 199;
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(healthMarginLeft, healthMarginTop, healthWidth, healthHeight), foregroundTexture, ScaleMode.ScaleAndCrop, true, 0);
		GUI.DrawTexture(new Rect(frameMarginLeft, frameMarginTop, frameWidth, frameHeight), frameTexture, ScaleMode.ScaleToFit, true, 0);
	}
	void Update () 
	{
		reduceHealth();
		if(healthWidth > 100)
		{
			foregroundTexture = greenTexture;
			lowFuel.active = false;
		}
		// A width of exactly 100 or 10 matches no branch, so the previous texture and warning
		// state stay.
		if(healthWidth < 100 && healthWidth > 10)
		{
			foregroundTexture = yellowTexture;
			lowFuel.active = false;
		}
		if(healthWidth < 10 && healthWidth > -8)
		{
			foregroundTexture = redTexture;
			lowFuel.active = true;
		}
		if(healthWidth < -8)
			StartCoroutine(LowFuel());
	}
	
	public IEnumerator LowFuel()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0.5f;
		// WaitForSeconds uses scaled time, so with timeScale at 0.5 this waits about four real
		// seconds.
		yield return new WaitForSeconds(2);
		if(healthWidth < -8)
		{
			Time.timeScale = 0;
			fuelOut.active = true;
			lowFuel.active = false;
			Crash.game_over = true;
			GameObject.Find("GameOver").SendMessage("SetTitle","Fuel Out");
		}
		else
		Time.timeScale=1;
	}
	public void reduceHealth()
	{
		if(!Crash.game_over && Time.timeScale > 0)
		{
			if(healthWidth > -8)
				healthWidth -= 0.1f;
		}
	}
	public void increaseHealth()
	{
		if(healthWidth < 199)
			healthWidth += 1;
	}
}
