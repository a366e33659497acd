/*
 * Drives a car from the keyboard: each frame Update turns the four wheel models to follow the
 * WheelColliders' spin and steer angle, sets rear-wheel motor and brake torque from the arrow and
 * space keys, then sets the front steer angle from the Horizontal axis.
 */
using UnityEngine;

public class KeyboardCarController : MonoBehaviour {
	public WheelCollider  wheelFL;
	public WheelCollider  wheelFR;
	public WheelCollider  wheelRL;
	public WheelCollider  wheelRR;
	public Transform wheelReL;
	public Transform wheelReR;
	public Transform wheelFrL;
	public Transform wheelFrR;
	public float maxTorque =10;
	public Vector3 centerofmass;

	void  Start (){
		rigidbody.centerOfMass = centerofmass;
	}

	
	void  Update (){ 
		//rotation des roues
		wheelFrL.Rotate( wheelFL.rpm/60*360*Time.deltaTime,0,0);
		// rpm/60 is revolutions per second and times 360 is degrees per second, so 120 rpm over a
		// 0.02 s frame turns the model 14.4 degrees.
		wheelFrR.Rotate( wheelFR.rpm/60*360*Time.deltaTime,0,0);
		wheelReL.Rotate( wheelRL.rpm/60*360*Time.deltaTime,0,0);
		wheelReR.Rotate( wheelRR.rpm/60*360*Time.deltaTime,0,0);
		

		
		//rotation en y des roues (droite gauche)
		// Only y is overwritten, so the spin about x from Rotate is kept; the model's current z is
		// subtracted from the steer angle.
		Vector3 frontLeftAngles = wheelFrL.localEulerAngles;
		frontLeftAngles.y = wheelFL.steerAngle-wheelFrL.localEulerAngles.z;
		wheelFrL.localEulerAngles = frontLeftAngles;

		
		Vector3 frontRightAngles = wheelFrR.localEulerAngles;
		frontRightAngles.y = wheelFR.steerAngle-wheelFrR.localEulerAngles.z;
		wheelFrR.localEulerAngles = frontRightAngles;
		

		// GetKeyDown fires only on the press frame; the torque set here stays until the matching
		// GetKeyUp clears it.
		if(Input.GetKeyDown("up")){
			wheelRR.motorTorque=maxTorque*1;
			wheelRL.motorTorque=maxTorque*1;
			wheelRL.brakeTorque=0;
			wheelRR.brakeTorque=0;
		}
		
		if(Input.GetKeyDown("down")){
			wheelRR.motorTorque=maxTorque*-1;
			wheelRL.motorTorque=maxTorque*-1;
			wheelRL.brakeTorque=0;
			wheelRR.brakeTorque=0;
		}

		if(Input.GetKeyUp("up")){
			wheelRR.motorTorque=0;
			wheelRL.motorTorque=0;
		}
		
		if(Input.GetKeyUp("down")){
			wheelRR.motorTorque=0;
			wheelRL.motorTorque=0;
		}
		
		if (Input.GetKey("space")) {
			print("space key was pressed");
			wheelRL.brakeTorque=50; 
			wheelRR.brakeTorque=50; 
		}
		
		if (Input.GetKeyUp("space")) {
			print("space ");
			wheelRL.brakeTorque=0;
			wheelRR.brakeTorque=0;
		}

		
		//sens de l'axe ligne droite
		wheelFL.steerAngle = 10*Input.GetAxis("Horizontal");
		// Horizontal runs from -1 to 1, so the front wheels steer between -10 and 10 degrees; the
		// models above read this on the next frame.
		wheelFR.steerAngle = 10*Input.GetAxis("Horizontal");

	}
	
}
