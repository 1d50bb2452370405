using UnityEngine;
using System.Collections;

public class PlayerCar_Script : MonoBehaviour
{
	// Set by CarProperties for the chosen body.
	public static float EngineTorque;
	public static float MaxEngineRPM;
	public static float MinEngineRPM;
	
	/// <summary>
	/// The level time in seconds. The static outlives scene loads, so Start clears it; it grows
	/// on scaled time, so it stops while the game is paused.
	/// </summary>
	public static float timer;
	
	void Start()
	{
		timer = 0;
	}
	
	void Update()
	{
		timer += Time.deltaTime;
	}
}
