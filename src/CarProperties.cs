/*
 * After a 0.1-second wait, the first active entry among the four body objects picks a car tuning,
 * and nothing changes if none is active. The tuning sets rigidbody mass and angular drag, the
 * static engine values on PlayerCar_Script, and the damper and travel of every wheel collider's
 * suspension.
 */
using UnityEngine;
using System.Collections;

public class CarProperties : MonoBehaviour {

	public GameObject[] body;
	public WheelCollider[] wheels;
	public GameObject[] wheelsBody;
	
	IEnumerator Start (){
		yield return new WaitForSeconds (0.1f);
		if (body[0].active)
			FirstCar ();
		else if (body[1].active)
			SecondCar ();
		else if (body[2].active)
			ThirdCar ();
		else if (body[3].active)
			FourthCar ();
	}
	
	void  Update (){
	
		
	}
	
	void  Awake (){
	}
	
	public void  FirstCar (){
		gameObject.rigidbody.mass = 3500; 
		PlayerCar_Script.EngineTorque = 140;
		PlayerCar_Script.MaxEngineRPM = 4000;
		PlayerCar_Script.MinEngineRPM = 2000;
		for (var i = 0; i < wheels.Length; i++)
		{
			wheels[i].suspensionDistance = 0.9f;
			var damp = 500;
			// JointSpring is a struct, so the spring is copied, its damper changed and the copy
			// assigned back; changing the damper through the property directly would not compile.
			JointSpring spring = wheels[i].suspensionSpring;
			spring.damper = damp;
			wheels[i].suspensionSpring = spring;
		}
		gameObject.rigidbody.angularDrag = 0.1f;
	}
	
	public void SecondCar()
	{
		gameObject.rigidbody.mass  = 5000;
		PlayerCar_Script.EngineTorque = 150;
		PlayerCar_Script.MaxEngineRPM = 4000;
		PlayerCar_Script.MinEngineRPM = 1000;
		for (var i = 0; i < wheels.Length; i++)
		{
			wheels[i].suspensionDistance = 0.8f;
			var damp = 500;
			JointSpring spring = wheels[i].suspensionSpring;
			spring.damper = damp;
			wheels[i].suspensionSpring = spring;
		}
		gameObject.rigidbody.angularDrag = 0.2f;
	}
	
	public void ThirdCar()
	{
		gameObject.rigidbody.mass  = 5500;
		PlayerCar_Script.EngineTorque = 165;
		PlayerCar_Script.MaxEngineRPM = 4000;
		PlayerCar_Script.MinEngineRPM = 1000;
		for (var i = 0; i < wheels.Length; i++)
		{
			wheels[i].suspensionDistance = 0.7f;
			var damp = 800;
			JointSpring spring = wheels[i].suspensionSpring;
			spring.damper = damp;
			wheels[i].suspensionSpring = spring;
			// The third and fourth cars also resize wheels, setting each collider radius and the
			// matching wheelsBody scale to the same value, so wheelsBody needs at least as many
			// entries as wheels.
			wheels[i].radius = 0.6f;
			Vector3 scale = wheelsBody[i].transform.localScale;
			scale.x = 0.6f;
			scale.y = 0.6f;
			scale.z = 0.6f;
			wheelsBody[i].transform.localScale = scale;
		}
		gameObject.rigidbody.angularDrag = 0.1f;
	}
	
	public void FourthCar()
	{
		gameObject.rigidbody.mass  = 6500;
		// Unlike the other cars, this one leaves MaxEngineRPM and MinEngineRPM at whatever values
		// they already hold.
		PlayerCar_Script.EngineTorque = 175;

		for (var i = 0; i < wheels.Length; i++)
		{
			wheels[i].suspensionDistance = 0.7f;
			var damp = 800;
			JointSpring spring = wheels[i].suspensionSpring;
			spring.damper = damp;
			wheels[i].suspensionSpring = spring;
			wheels[i].radius = 0.65f;
			Vector3 scale = wheelsBody[i].transform.localScale;
			scale.x = 0.65f;
			scale.y = 0.65f;
			scale.z = 0.65f;
			wheelsBody[i].transform.localScale = scale;
		}
		gameObject.rigidbody.angularDrag = 0.4f;
	}
	
}
