// Stand-in for the Unity engine: what the scripts call, and the host's part (Host). Plain: a child's
// position adds its parent's; no scale, no rendering, no physics but Raycast on spheres.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// Holds its Euler angles, each in 0..360.
	public struct Quaternion
	{
		Vector3 angles;
		public Vector3 eulerAngles => angles;
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { angles = new Vector3(Mathf.Wrap(x), Mathf.Wrap(y), Mathf.Wrap(z)) };

		// Turns about z, then x, then y.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			(v.x, v.y) = Turn(v.x, v.y, q.angles.z);
			(v.y, v.z) = Turn(v.y, v.z, q.angles.x);
			(v.z, v.x) = Turn(v.z, v.x, q.angles.y);
			return v;
		}

		static (float, float) Turn(float a, float b, float degrees)
		{
			float r = degrees * MathF.PI / 180;
			return (a * MathF.Cos(r) - b * MathF.Sin(r), a * MathF.Sin(r) + b * MathF.Cos(r));
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;

		// A critically damped spring over Time.deltaTime, taking the short way round 360.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / smoothTime, x = omega * Time.deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = -(Wrap(target - current + 180) - 180);
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return current - change + (change + temp) * decay;
		}

		internal static float Wrap(float angle) => angle - MathF.Floor(angle / 360) * 360;
	}

	public static class Time { public static float time, deltaTime; }

	public enum KeyCode { None, C }

	// The host sets it; a key is down for one frame.
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new();
		public static KeyCode keyDown;
		public static Vector3 acceleration;
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		/// <summary>
		/// This only logs the name and records it in loadedLevelName. Unlike Unity, no scene is
		/// loaded and the current objects stay.
		/// </summary>
		public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); loadedLevelName = name; }
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public class SerializeField : Attribute { }

	public class Object
	{
		// Takes the object and its children out of the scene.
		public static void DestroyObject(Object obj)
		{
			bool Under(Transform t) => t != null && (t.gameObject == obj || Under(t.parent));
			// Removes the objects at once, not after the current frame as Unity does. Only a
			// GameObject can match, so passing a component removes nothing, where Unity would
			// destroy that component.
			Host.objects.RemoveAll(o => Under(o.transform));
		}
	}

	public class GUISkin : Object { }

	public class GameObject : Object
	{
		public readonly List<Component> components = new();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public int layer;
		public GameObject() { transform = AddComponent<Transform>(); Host.objects.Add(this); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation;
		/// <summary>
		/// Returns the world rotation, whereas Unity's localRotation is relative to the parent, so
		/// the two differ under a rotated parent.
		/// </summary>
		public Quaternion localRotation => rotation;
		public Vector3 position
		{
			// Adds only the parent's position, where Unity also applies the parent's rotation and
			// scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public T[] GetComponentsInParent<T>() =>
			gameObject.components.OfType<T>().Concat(parent?.GetComponentsInParent<T>() ?? new T[0]).ToArray();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<IEnumerator> coroutines = new();
		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)GetType().GetMethod(methodName, Host.Members).Invoke(this, null);
			// The yielded value is never read, so every yield waits one frame here, unlike Unity,
			// where WaitForSeconds waits its given time.
			if (routine.MoveNext()) coroutines.Add(routine);
		}
	}

	public class Camera : Component { public float fieldOfView = 60; }

	public class SphereCollider : Component { public float radius = 0.5f; }

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct RaycastHit { public float distance; }

	public static class Physics
	{
		// The nearest sphere within maxDistance whose object's layer is in layerMask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			bool hit = false;
			foreach (var c in Host.objects.Where(o => (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<SphereCollider>()))
			{
				Vector3 m = origin - c.transform.position;
				float b = Dot(m, direction) / MathF.Sqrt(Dot(direction, direction));
				float t = -b - MathF.Sqrt(b * b - Dot(m, m) + c.radius * c.radius);
				if (t >= 0 && t <= hitInfo.distance) { hitInfo.distance = t; hit = true; }
			}
			return hit;
		}

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	// Unity's part: the scene, the inspector's fields, the frames.
	public static class Host
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new();

		public static void Set(Component component, string field, object value) =>
			component.GetType().GetField(field, Members).SetValue(component, value);

		// On the objects active at its start: Start before the first Update, Update, then coroutines
		// that waited a frame.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			var waiting = scripts.SelectMany(s => s.coroutines.Select(c => (s, c))).ToList();
			foreach (var s in scripts.Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
			foreach (var s in scripts) Call(s, "Update");
			foreach (var (s, c) in waiting) if (!c.MoveNext()) s.coroutines.Remove(c);
			Input.keyDown = KeyCode.None;
		}

		static void Call(MonoBehaviour s, string method) => s.GetType().GetMethod(method, Members)?.Invoke(s, null);
	}
}
