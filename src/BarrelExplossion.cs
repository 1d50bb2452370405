/*
 * On any collision this object spawns two explosion prefabs, plays a sound, pushes the car
 * forward, sets the shared Crash.game_over flag, then after 0.75 seconds shows the game-over
 * object and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BarrelExplossion : MonoBehaviour
{
	public Transform ExplosionPrefab;
	public Transform ExplosionPrefab2;

	public AudioClip sound;
	public GameObject car;
	public GameObject carTop;
	public GameObject gameOver;
	public bool exp;
	public GameObject explossion;
	void Start ()
	{
 
	}
	
	 void Update ()
	{
		if (Crash.game_over && exp)ThrowUp();
	}
	
	/// <summary>
	/// Returning IEnumerator lets Unity run this handler as a coroutine, so the wait below delays
	/// only its later steps.
	/// </summary>
	IEnumerator OnCollisionEnter (Collision collision)
	{
		
		Debug.Log(collision.gameObject.tag);
		Instantiate(ExplosionPrefab,transform.position,transform.rotation);
		Instantiate(ExplosionPrefab2,transform.position,transform.rotation);
		audio.PlayOneShot(sound);
		car.rigidbody.AddForce(transform.forward * 1000,ForceMode.Acceleration);
		Crash.game_over = true;
		exp = true;
		explossion.active = true;
		Debug.Log(Crash.game_over + "fddfdffdsfdsf");
		yield return new WaitForSeconds(0.75f);
		gameOver.active = true;
		Destroy(gameObject);
	
	}
	public void ThrowUp()
	{
		
	}	
}
