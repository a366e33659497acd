// A plain stand-in for the game engine's UnityEngine API, not the engine. It holds only the members that
// the scripts in src/ call and those that the example needs to do the engine's part. No physics solver:
// wheel values are plain numbers. No renderer: the GUI writes what it would draw.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(component => component is T);

		// Calls the method of that name, private ones too, on each component that has one.
		public void SendMessage(string methodName) {
			foreach (var component in components)
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();

		public static void print(object message) => Debug.Log(message);
	}

	public class Rigidbody : Component {
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component {
		public float rpm, steerAngle, motorTorque, brakeTorque;
	}

	// Rotate adds to the local Euler angles as they are; there are no quaternions here.
	public class Transform : Component {
		public Vector3 localEulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localEulerAngles = new Vector3(localEulerAngles.x + xAngle, localEulerAngles.y + yAngle, localEulerAngles.z + zAngle);
		}
	}

	public class Texture2D : Object {}
	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Collider : Component {}

	// A box in world space; each one made is in the scene that Physics.Raycast searches.
	public class BoxCollider : Collider {
		public Vector3 center, size;

		public BoxCollider() {
			Physics.colliders.Add(this);
		}
	}

	// Every ray here runs along +z from its origin.
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// Looks along +z from the screen's plane at z 0, one world unit a screen pixel.
	public class Camera : Component {
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, position.y, 0) };
	}

	public static class Physics {
		public static List<BoxCollider> colliders = new List<BoxCollider>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { collider = colliders.Find(box => Math.Abs(ray.origin.x - box.center.x) <= box.size.x / 2
				&& Math.Abs(ray.origin.y - box.center.y) <= box.size.y / 2) };
			return hitInfo.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host fills it once a frame with NextFrame.
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		static float horizontal;
		static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
		public static bool GetKeyUp(string name) => heldBefore.Contains(name) && !held.Contains(name);
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
		public static bool GetMouseButtonDown(int button) => mouseDown;

		// Pressed and released follow from the keys held the frame before; a touch that begins is also
		// a press of mouse button 0 at its position.
		public static void NextFrame(IEnumerable<string> keys, float horizontalAxis, Touch[] frameTouches) {
			heldBefore = held;
			held = new HashSet<string>(keys);
			horizontal = horizontalAxis;
			touches = frameTouches;
			mouseDown = false;
			foreach (var touch in touches)
				if (touch.phase == TouchPhase.Began) {
					mouseDown = true;
					mousePosition = touch.position;
				}
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}

	// The screen that the example runs on.
	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static bool Approximately(float a, float b) => Math.Abs(a - b) <= 1e-6f * Math.Max(Math.Abs(a), Math.Abs(b));
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		// The unsigned angle between the two, in degrees.
		public static float Angle(Vector2 from, Vector2 to) => Math.Abs(MathF.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y)) * 180 / MathF.PI;

		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})";
	}

	// Holds only a turn about a pivot, the one transform that GUIUtility makes here: turns add up, and
	// the pivot is the last one given.
	public struct Matrix4x4 {
		public float angle;
		public Vector2 pivot;
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint };
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix;

		public static void DrawTexture(Rect position, Texture2D image) {
			Console.WriteLine($"GUI draws {image.name} in {position} turned {matrix.angle:0.##} about {matrix.pivot}");
		}
	}
}
