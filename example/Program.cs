// The start: does the engine's part for the scripts in src/. It builds the car's scene in code, as a player
// would in the editor, calls Start, then runs one frame a line of standard input and prints what the
// scripts drive. The first word picks the car: keyboard (the default) or touch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

var scene = new Scene(args.Length > 0 ? args[0] : "keyboard");
for (string line; (line = Console.ReadLine()) != null;)
	scene.Frame(line);

public class Scene {
	GameObject car = new GameObject("car");
	Dictionary<string, object> fields = new Dictionary<string, object>();
	WheelCollider[] wheels;
	Transform[] models;
	SpriteRenderer[] buttons;
	TouchCarController touch;
	stayring steering;

	public Scene(string word) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Input.NextFrame(new string[0], 0, new Touch[0]);
		Physics.colliders.Clear();
		var body = car.AddComponent<Rigidbody>();
		fields["centerofmass"] = new Vector3(0, -0.5f, 0);
		wheels = new[] { "FL", "FR", "RL", "RR" }.Select(end => (WheelCollider)(fields["wheel" + end] = new GameObject("wheel" + end).AddComponent<WheelCollider>())).ToArray();
		models = new[] { "FrL", "FrR", "ReL", "ReR" }.Select(end => (Transform)(fields["wheel" + end] = new GameObject("wheel" + end).transform)).ToArray();
		if (word == "touch") {
			fields["cam"] = new GameObject("camera").AddComponent<Camera>();
			fields["wheelTexture"] = new Texture2D { name = "wheel" };
			buttons = new[] { Button("race", "RaceBtn", "race", 1700, 200), Button("brake", "BreakBtn", "Break", 1450, 200), Button("gare", "GareBtn", "Gare", 1700, 500) };
			Join(touch = car.AddComponent<TouchCarController>());
			Join(steering = car.AddComponent<stayring>());
		} else {
			Join(car.AddComponent<KeyboardCarController>());
		}
		car.SendMessage("Start");
		Console.WriteLine("centre of mass " + body.centerOfMass);
	}

	// A button 200 px square about (x, y) on the screen, showing the first of its two sprites.
	SpriteRenderer Button(string name, string field, string sprites, float x, float y) {
		var button = new GameObject(name);
		var collider = button.AddComponent<BoxCollider>();
		collider.center = new Vector3(x, y, 0);
		collider.size = new Vector3(200, 200, 1);
		fields[field] = button;
		fields[sprites + 2] = new Sprite { name = sprites + 2 };
		var renderer = button.AddComponent<SpriteRenderer>();
		renderer.sprite = (Sprite)(fields[sprites + 1] = new Sprite { name = sprites + 1 });
		return renderer;
	}

	// Joins each public field of the script to the scene's object of that name, as the editor does.
	void Join(MonoBehaviour script) {
		foreach (var field in script.GetType().GetFields())
			if (fields.TryGetValue(field.Name, out var value))
				field.SetValue(script, value);
	}

	// A line holds the keys held, h=axis, rpm=the wheels' rpm, each touch as id:phase:x:y, and nostep.
	public void Frame(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Input.NextFrame(words, Value(words, "h="), words.Where(word => word.Contains(':')).Select(word => word.Split(':')).Select(parts => new Touch {
			fingerId = int.Parse(parts[0]), phase = Enum.Parse<TouchPhase>(parts[1]), position = new Vector2(float.Parse(parts[2]), float.Parse(parts[3]))
		}).ToArray());
		var rpm = Value(words, "rpm=");
		foreach (var wheel in wheels)
			wheel.rpm = rpm;
		if (!words.Contains("nostep")) {
			car.SendMessage("FixedUpdate");
			Console.WriteLine("wheels" + string.Concat(wheels.Select(wheel => $" {wheel.name} motor {wheel.motorTorque} brake {wheel.brakeTorque} steer {wheel.steerAngle:0.##}")));
		}
		car.SendMessage("Update");
		car.SendMessage("OnGUI");
		Console.WriteLine("models" + string.Concat(models.Select(model => $" {model.name} {model.localEulerAngles}")));
		if (touch != null)
			Console.WriteLine($"buttons {string.Join(" ", buttons.Select(button => button.sprite.name))} rvs {touch.rvs} angle {steering.GetAngle():0.##}");
	}

	static float Value(string[] words, string key) {
		var word = words.FirstOrDefault(word => word.StartsWith(key));
		return word == null ? 0 : float.Parse(word.Substring(key.Length));
	}
}
