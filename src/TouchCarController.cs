/*
 * Drives a car from on-screen buttons. FixedUpdate casts a ray from cam through each touch and, by
 * the name of the collider hit, sets rear-wheel motor or brake torque and swaps that button's
 * sprite. The rvs flag, flipped in Update by a mouse click on the gear button, picks forward or
 * reverse. Update also spins and steers the wheel models from the WheelColliders.
 */
using UnityEngine;

public class TouchCarController : MonoBehaviour {
	public WheelCollider  wheelFL;
	public WheelCollider  wheelFR;
	public WheelCollider  wheelRL;
	public WheelCollider  wheelRR;
	public GameObject RaceBtn;
	public Sprite race1;
	public Sprite race2;
	public GameObject GareBtn;
	public Sprite Gare1;
	public Sprite Gare2;
	public GameObject BreakBtn;
	public Sprite Break1;
	public Sprite Break2;
	public Transform wheelReL;
	public Transform wheelReR;
	public Transform wheelFrL;
	public Transform wheelFrR;
	public float maxTorque = 40;
	public float Torque;
	public bool race;
	public bool rvs;
	public Camera cam;
	public Vector3 centerofmass;
	/// <summary>
	/// Shared by both raycasts; each call overwrites it.
	/// </summary>
	public RaycastHit hit;

	void  FixedUpdate () {
		// Each touch is handled in turn, so when several touches land in one step the last one
		// processed decides the torque.
		for (int i = 0; i < Input.touchCount; i++) {
			var ray = cam.ScreenPointToRay (Input.touches[i].position);
			bool hitSomething = Physics.Raycast (ray, out hit);
			if (hitSomething && hit.collider.name == "race") {
				// rvs picks the torque sign, maxTorque forward and its negative in reverse;
				// driving also clears the brake.
				if(!rvs){
					RaceBtn.GetComponent<SpriteRenderer>().sprite = race2;
					wheelRR.motorTorque=maxTorque*1;
					wheelRL.motorTorque=maxTorque*1;
					wheelRL.brakeTorque=0; 
					wheelRR.brakeTorque=0; 
				}else{
					RaceBtn.GetComponent<SpriteRenderer>().sprite = race2;
					wheelRR.motorTorque=maxTorque*-1;
					wheelRL.motorTorque=maxTorque*-1;
					wheelRL.brakeTorque=0; 
					wheelRR.brakeTorque=0; 
				}
			}
			if(hitSomething && hit.collider.name == "brake"){
				BreakBtn.GetComponent<SpriteRenderer>().sprite = Break2;
				wheelRL.brakeTorque=70;
				wheelRR.brakeTorque=70;
			}
			// Any ending touch, even one not on a button, resets both sprites and clears rear
			// motor and brake torque.
			if (Input.GetTouch(i).phase == TouchPhase.Ended) {
				RaceBtn.GetComponent<SpriteRenderer>().sprite = race1;
				BreakBtn.GetComponent<SpriteRenderer>().sprite = Break1;
				wheelRR.motorTorque=0;
				wheelRL.motorTorque=0;
				wheelRL.brakeTorque=0; 
				wheelRR.brakeTorque=0; 
				
			}
		}
		
		
	}
	
	void  Update (){ 
		//rotation des roues
		wheelFrL.Rotate( wheelFL.rpm/60*360*Time.deltaTime,0,0);
		wheelFrR.Rotate( wheelFR.rpm/60*360*Time.deltaTime,0,0);
		wheelReL.Rotate( wheelRL.rpm/60*360*Time.deltaTime,0,0);
		wheelReR.Rotate( wheelRR.rpm/60*360*Time.deltaTime,0,0);
		
		
		
		//rotation en y des roues (droite gauche)
		Vector3 frontLeftAngles = wheelFrL.localEulerAngles;
		frontLeftAngles.y = wheelFL.steerAngle-wheelFrL.localEulerAngles.z;
		wheelFrL.localEulerAngles = frontLeftAngles;
		
		
		Vector3 frontRightAngles = wheelFrR.localEulerAngles;
		frontRightAngles.y = wheelFR.steerAngle-wheelFrR.localEulerAngles.z;
		wheelFrR.localEulerAngles = frontRightAngles;

			wheelRL.brakeTorque=70; 
			wheelRR.brakeTorque=70;
			wheelRR.motorTorque=0;
			wheelRL.motorTorque=0;

		// A touch can end on a frame with no physics step.
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).phase == TouchPhase.Ended) {
				RaceBtn.GetComponent<SpriteRenderer>().sprite = race1;
				BreakBtn.GetComponent<SpriteRenderer>().sprite = Break1;
			}
		}

		// The inspector center of mass is reapplied every frame.
		rigidbody.centerOfMass = centerofmass;

		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		// GetMouseButtonDown is true only on the press frame, so one click on the collider named
		// gare flips rvs once and sets its sprite to match.
		if (Physics.Raycast (ray, out hit) && Input.GetMouseButtonDown(0) && hit.collider.name == "gare") {
			if(!rvs){
				GareBtn.GetComponent<SpriteRenderer>().sprite = Gare2;
				rvs = true;
			}else if(rvs){
				GareBtn.GetComponent<SpriteRenderer>().sprite = Gare1;
				rvs = false;
			}
		}
	}
}
