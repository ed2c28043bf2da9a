// Stand-in for the Unity 4 engine's scripting API, only what src/ and the example call: nothing is drawn, heard or simulated; values are kept to be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class ExecuteInEditMode : Attribute {}

	public class Object {
		public string name;

		/// <summary>
		/// Copies only the object's own components, each shallowly, so the copy shares reference
		/// fields such as the Transform's child list; Unity also clones the child hierarchy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject from = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = new GameObject(from.name);
			copy.components.Clear();
			foreach (Component c in from.components)
			{
				Component k = (Component) c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			return original is GameObject ? copy : copy.components[from.components.IndexOf((Component) original)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject) copy).transform : ((Component) copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only records a time; FindObjectsOfType drops the object once Time.time reaches it, where
		/// Unity removes it after the current frame's Update.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			GameObject go = obj as GameObject ?? ((Component) obj).gameObject;
			go.destroyTime = Math.Min(go.destroyTime, Time.time + t);
		}

		/// <summary>
		/// Components on inactive objects are returned too, unlike Unity, which leaves them out.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			GameObject.scene.RemoveAll(g => Time.time >= g.destroyTime);
			return GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public float destroyTime = float.MaxValue;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool active { set { gameObject.SetActive(value); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component {
		/// <summary>
		/// Stays as set when the parent moves, unlike Unity's world position, which follows the
		/// parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer {
		public Color color;
	}

	public class TextMesh : Component {
		public string text;
		public Color color;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// A settable field, null until assigned, where Unity finds the enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main;
	}

	public class Animator : Behaviour {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return values.ContainsKey(name) && (bool) values[name]; }
		public void SetInteger(string name, int value) { values[name] = value; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public bool enableEmission;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying never goes back to false here; Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-5f || lb < 1e-5f)
				return Lerp(a, b, t);
			Vector3 na = a * (1 / la), nb = b * (1 / lb);
			float dot = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1, 1);
			float angle = (float) Math.Acos(dot) * t;
			Vector3 side = nb - na * dot;
			Vector3 direction = side.magnitude < 1e-6f ? na : na * (float) Math.Cos(angle) + side * ((float) Math.Sin(angle) / side.magnitude);
			return direction * (la + (lb - la) * t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			float h = (float) Math.PI / 360;
			return new Quaternion(0, (float) Math.Sin(y * h), 0, (float) Math.Cos(y * h)) * new Quaternion((float) Math.Sin(x * h), 0, 0, (float) Math.Cos(x * h))
				* new Quaternion(0, 0, (float) Math.Sin(z * h), (float) Math.Cos(z * h));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float) Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public enum KeyCode { R }

	public static class Input {
		public static string pressed;
		public static int mouseButton = -1;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButtonDown(string buttonName) { return pressed == buttonName; }
		public static bool GetKey(KeyCode key) { return pressed == key.ToString(); }
		public static bool GetMouseButton(int button) { return mouseButton == button; }
		public static float GetAxis(string axisName) { return axes.ContainsKey(axisName) ? axes[axisName] : 0; }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 seconds, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float) generator.NextDouble(); }
	}

	public static class Application {
		public static int loadedLevel;
		/// <summary>
		/// Only records the index; the example's Frame builds the scene, where Unity replaces it
		/// itself.
		/// </summary>
		public static void LoadLevel(int index) { loadedLevel = index; }
	}
}
