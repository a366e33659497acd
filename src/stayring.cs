/*
 * Draws a touch steering wheel with OnGUI and turns the front WheelColliders with it. While a
 * finger holds it, Update adds the change in the finger's angle around the center to wheelAngle,
 * clamped to maximumAngle; once released, the wheel eases back to zero at wheelFreeSpeed.
 */
using UnityEngine;

public class stayring : MonoBehaviour {
	public WheelCollider  wheelFL;
	public WheelCollider  wheelFR;
	public float maximumAngle = 500;
	public float wheelSize =256;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200;
	public Texture2D wheelTexture;

	private float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	private int touchId = -1;
	public Vector2 touchDeltaPosition;



	void Start () {
		wheelBeingHeld = false;
		
		// GUI coordinates: on a 1280x720 screen with size 256 the rect starts at x 149.3, y 439,
		// and wheelCenter becomes (277.3, 153) in touch coordinates.
		wheelPosition = new Rect(Screen.width/2/2 - wheelSize/1.5f, Screen.height - wheelSize - 25, wheelSize, wheelSize);
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		wheelAngle = 0;
		
	}

	void Update() {
		if(wheelAngle<0){
			if(wheelBeingHeld == true) {
				Debug.Log("left");
				// Steer is the wheel angle over 30 with its sign flipped, so the 500 limit gives
				// about 16.7 degrees.
				wheelFL.steerAngle = (wheelAngle/30)*-1;
				wheelFR.steerAngle = (wheelAngle/30)*-1;
			}
			
		}else if(wheelAngle>0) {
			if (wheelBeingHeld == true) {
				Debug.Log("right");
				wheelFL.steerAngle = (wheelAngle/30)*-1;
				wheelFR.steerAngle = (wheelAngle/30)*-1;
			}
		}
		
		if(wheelBeingHeld) {
			var t = new Vector2();
			for(var i=0; i<Input.touches.Length; i++) {
				if(Input.touches[i].fingerId == touchId) {
					t = Input.touches[i].position;
					if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled){
						wheelBeingHeld = false;
						wheelFL.steerAngle =0;
						wheelFR.steerAngle =0;
				
					}
				}
			}
			// Vector2.Angle is unsigned, 0 to 180, so the side of the center decides which way the
			// change turns; touches within 20 pixels of the center are ignored.
			var angle = Vector2.Angle(Vector2.up, t - wheelCenter);
			if(Vector2.Distance(t, wheelCenter) > 20) {
				if(t.x > wheelCenter.x) {
					wheelAngle -= angle - wheelTempAngle;
				}else{
					wheelAngle += angle - wheelTempAngle;
					}
			}
			
			if(wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			}else if(wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}
			
			wheelTempAngle = angle;
		}
		
		else {
			for(var i=0; i<Input.touches.Length; i++) {
				if(Input.touches[i].phase == TouchPhase.Began)
					if(wheelPosition.Contains(new Vector2(Input.touches[i].position.x, Screen.height - Input.touches[i].position.y))) {
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, Input.touches[i].position - wheelCenter);
						touchId = Input.touches[i].fingerId;
					}
			}
			
			if(!Mathf.Approximately(0, wheelAngle)) {
				// At 200 per second and a 0.02 s frame the wheel returns 4 units, snapping to 0
				// when less remains.
				var deltaSpeed = wheelFreeSpeed * Time.deltaTime;
				if(Mathf.Abs(deltaSpeed) > Mathf.Abs(wheelAngle)) {
					wheelAngle = 0;
				}else{
					if(wheelAngle > 0) {
						wheelAngle -= deltaSpeed;
					}else {
						wheelAngle += deltaSpeed;
					}
				}
			}
		}
	}
	
	public float GetAngle() {
		return wheelAngle;
	}
	
	void OnGUI() {
		var m = GUI.matrix;
		// Only the texture is rotated; restoring the saved matrix keeps later GUI drawing upright.
		GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = m;
	}
}
