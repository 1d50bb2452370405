/*
 * Clears the static game_over flag on start. Entering a trigger named "_collider" sets the flag
 * and activates the explosion, and one second later shows the game-over object titled "Game Over".
 */
using UnityEngine;
using System.Collections;

public class Crash : MonoBehaviour {

	public GameObject gameOver;
	public static bool game_over;
	public GameObject explossion;
	void Start()
	{
		game_over = false;
	}
	
	 void Update()
	{
	
	}
	
	 void OnCollisionEnter(Collision collision)
	{
		
	}
	
	void OnTriggerEnter(Collider collision)
	{
		Debug.Log(collision.gameObject.tag);
		if(collision.gameObject.name == "_collider")
			StartCoroutine(GameOver());
		 
	}
	
	public IEnumerator GameOver()
	{
		if(!game_over)
			game_over = true;
		explossion.active = true;
		yield return new WaitForSeconds(1);
		gameOver.active = true;
		GameObject.Find("GameOver").SendMessage("SetTitle","Game Over");
	}
}
