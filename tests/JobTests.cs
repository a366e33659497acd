/*
 * Tests drive the example's Scene exactly as the console host does, with Console output sent into
 * a StringWriter so each frame's printed lines can be searched. Start must run before Frame: it
 * redirects output and builds a fresh scene, whose constructor resets Input and the collider list,
 * so a test may call Start again mid-test. The assertions check substrings, not whole lines.
 */
using System;
using System.IO;
using Xunit;

// The engine's Input and the scene's colliders are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's own scene a frame a line and reads what that frame prints. What Update
// sets shows at the next frame's physics step.
public class JobTests {
	/// <summary>
	/// Start never clears this, so the scene's construction line stays readable through output
	/// until the first Frame.
	/// </summary>
	StringWriter output = new StringWriter();
	Scene scene;

	void Start(string car) {
		Console.SetOut(output);
		scene = new Scene(car);
	}

	string Frame(string line) {
		// Cleared first so the returned text holds only this frame's lines.
		output.GetStringBuilder().Clear();
		scene.Frame(line);
		return output.ToString();
	}

	// Grabs the steering wheel at its top and drags it a quarter turn clockwise, to -90.
	string TurnWheel() {
		Start("touch");
		// The wheel is drawn centred on (437.33, 927) in GUI space, which is y 153 on the touch
		// screen, since the screen is 1080 high. So this touch is 100 above the centre, and the
		// next is 100 to its right.
		Frame("0:Began:437.33:253");
		return Frame("0:Moved:537.33:153");
	}

	[Fact]
	public void KeyboardDrivesBrakesAndSteers() {
		Start("keyboard");
		Assert.Contains("centre of mass (0, -0.5, 0)", output.ToString());
		Frame("up");
		var frame = Frame("space");
		Assert.Contains("wheelRL motor 10 brake 0", frame);
		Assert.Contains("space key was pressed", frame);
		Assert.Contains("wheelRR motor 0 brake 50", Frame("down h=0.5"));
		frame = Frame("");
		Assert.Contains("wheelFR motor 0 brake 0 steer 5 wheelRL motor -10 brake 0", frame);
		Assert.Contains("wheelRR motor 0 brake 0", Frame(""));
	}

	[Fact]
	public void ReleasingEitherArrowZeroesTheTorque() {
		Start("keyboard");
		Frame("up");
		Frame("up down");
		// Down is released while up stays held; that Update shows at the next step, where the
		// torque is expected to be zero.
		Frame("up");
		Assert.Contains("wheelRL motor 0 brake 0", Frame("up"));
	}

	[Fact]
	public void WheelModelsSpinAndTurn() {
		Start("keyboard");
		Frame("rpm=60 h=1");
		// 14.4 equals two Updates of 7.2 degrees: 60 rpm is 360 degrees a second, and the stub's
		// deltaTime is 0.02.
		Assert.Contains("wheelFrL (14.4, 10, 0) wheelFrR (14.4, 10, 0) wheelReL (14.4, 0, 0)", Frame("rpm=60 h=1"));
		Start("touch");
		Frame("rpm=60");
		Assert.Contains("wheelReR (14.4, 0, 0)", Frame("rpm=60"));
	}

	[Fact]
	public void TouchPedalsDriveAndBrakeWhileHeld() {
		Start("touch");
		// (1700, 200) is the centre of the race button's 200 px box; (1450, 200) is brake's and
		// (1700, 500) is gare's.
		var frame = Frame("0:Began:1700:200");
		Assert.Contains("wheelRL motor 40 brake 0", frame);
		Assert.Contains("buttons race2 Break1", frame);
		frame = Frame("0:Stationary:1700:200 1:Began:1450:200");
		Assert.Contains("wheelRR motor 40 brake 70", frame);
		Assert.Contains("buttons race2 Break2", frame);
		frame = Frame("0:Ended:1700:200 1:Ended:1450:200");
		Assert.Contains("wheelRL motor 0 brake 0", frame);
		Assert.Contains("buttons race1 Break1", frame);
		Assert.Contains("wheelRR motor 0 brake 70", Frame(""));
	}

	[Fact]
	public void RaceDrivesBackwardsInReverse() {
		Start("touch");
		Frame("0:Began:1700:500");
		Assert.Contains("wheelRL motor -40 brake 0 steer 0 wheelRR motor -40 brake 0", Frame("1:Began:1700:200"));
	}

	[Fact]
	public void AnyTouchThatEndsReleasesThePedals() {
		Start("touch");
		Frame("0:Began:1700:200");
		// This touch hits no button, yet its ending still releases the held pedal.
		var frame = Frame("0:Stationary:1700:200 1:Ended:1000:800");
		Assert.Contains("wheelRL motor 0 brake 0", frame);
		Assert.Contains("buttons race1", frame);
		Frame("0:Stationary:1700:200");
		// Nostep skips FixedUpdate and the wheels line, but Update and OnGUI still run.
		Assert.Contains("buttons race1", Frame("nostep 0:Ended:1700:200"));
	}

	[Fact]
	public void GareTapFlipsReverse() {
		Start("touch");
		Assert.Contains("Gare2 rvs True", Frame("0:Began:1700:500"));
		Assert.Contains("Gare2 rvs True", Frame("0:Ended:1700:500"));
		Assert.Contains("Gare1 rvs False", Frame("0:Began:1700:500"));
	}

	[Fact]
	public void SteeringWheelSteersTheFrontWheels() {
		Assert.Contains("angle -90", TurnWheel());
		Frame("0:Stationary:537.33:153");
		var frame = Frame("0:Stationary:537.33:153");
		Assert.Contains("wheelFL motor 0 brake 0 steer 3 wheelFR motor 0 brake 0 steer 3", frame);
		Assert.Contains("wheelFrL (0, 3, 0)", frame);
		Frame("0:Ended:537.33:153");
		frame = Frame("");
		Assert.Contains("wheelFL motor 0 brake 0 steer 0", frame);
		Assert.Contains("angle -86", frame);
	}

	[Fact]
	public void SteeringWheelIsDrawnTurnedAboutItsCentre() {
		Assert.Contains("GUI draws wheel in (x:309.33, y:799, width:256, height:256) turned 90 about (437.33, 927)", TurnWheel());
		Assert.Contains("turned 90 about", Frame("0:Stationary:537.33:153"));
	}

	[Fact]
	public void SteeringWheelIgnoresTouchesOutsideItAndNearItsCentre() {
		Start("touch");
		// This touch is 247 from the centre, beyond the 128 radius of the 256 px wheel. The second
		// begins on it but moves to 10 from the centre.
		Frame("0:Began:437.33:400");
		Assert.Contains("angle 0", Frame("0:Moved:537.33:153"));
		Frame("1:Began:437.33:253");
		Assert.Contains("angle 0", Frame("1:Moved:447.33:153"));
	}

	[Fact]
	public void SteeringWheelStopsAtMaximumAngle() {
		TurnWheel();
		// Bottom, left, top and right again bring the turn to -450. The last move would reach -540
		// and is held at -500.
		foreach (var point in new[] { "437.34:53", "337.33:153", "437.33:253", "537.33:153" })
			Frame("0:Moved:" + point);
		Assert.Contains("angle -500", Frame("0:Moved:437.34:53"));
	}

	[Fact]
	public void ReleasedWheelReturnsToCentreWithoutOvershooting() {
		TurnWheel();
		Frame("0:Ended:537.33:153");
		for (var i = 0; i < 22; i++)
			Frame("");
		Assert.Contains("angle 0", Frame(""));
	}
}
