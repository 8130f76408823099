// Stand-in for the Unity engine: only the members the scripts and the
// example call, and the frame that runs the scripts. It renders nothing: cameras are orthographic and look
// along +z, and rotations are kept but not drawn. Colliders are boxes that don't turn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute
	{
	}

	public class Object
	{
		public string name;

		// The objects of the loaded level
		internal static List<GameObject> scene = new List<GameObject>();

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		// The object and its children leave the level
		public static void Destroy (Object obj)
		{
			// Objects leave the scene list at once in this stub, unlike Unity, which destroys them
			// after the current frame's updates. The argument is cast to GameObject here, whereas
			// Unity also accepts a component.
			scene.RemoveAll(g => IsUnder(g.transform, ((GameObject)obj).transform));
		}

		static bool IsUnder (Transform child, Transform parent)
		{
			return child != null && (child == parent || IsUnder(child.parent, parent));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print (object message)
		{
			Console.WriteLine(message);
		}

		// Start and Update are found by name, as Unity does; an error is logged and the frame goes on
		internal void Call (string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (m != null)
					m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		// Kept as set: rotation is not drawn
		public Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 position
		{
			// The world position only adds up the parents' local positions in this stub, unlike
			// Unity, which also applies their rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate (Vector3 axis, float angle)
		{
			// Angles simply add up here and can go negative or past 360, unlike Unity, which
			// composes the rotation and reports Euler angles from 0 to 360.
			localEulerAngles += axis * angle;
		}
	}

	public class Camera : Component
	{
		// World units from the screen's centre to its top
		public float orthographicSize = 5;

		float unit
		{
			get { return orthographicSize * 2 / Screen.height; }
		}

		public Ray ScreenPointToRay (Vector3 point)
		{
			return new Ray(transform.position + new Vector3((point.x - Screen.width / 2f) * unit, (point.y - Screen.height / 2f) * unit, 0), new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToViewportPoint (Vector3 point)
		{
			return new Vector3(point.x / Screen.width, point.y / Screen.height, point.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 d = point - transform.position;
			return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest box along the ray within the distance
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				float enter = 0;
				float exit = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i] - box.transform.position[i];
					float d = ray.direction[i];
					float h = box.size[i] / 2;
					if (d == 0)
					{
						if (Math.Abs(o) > h)
							exit = -1;
						continue;
					}
					enter = Math.Max(enter, Math.Min((-h - o) / d, (h - o) / d));
					exit = Math.Min(exit, Math.Max((-h - o) / d, (h - o) / d));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		// Playing
		public bool enabled;
	}

	public class Animation : Component, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();

		public IEnumerator GetEnumerator ()
		{
			return states.GetEnumerator();
		}

		public void Play (string animation)
		{
			foreach (AnimationState state in states)
				state.enabled = state.name == animation;
		}
	}

	public enum KeyCode { Escape }

	// The example sets what the mouse and keys do for each frame
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		public static bool mouseDown;
		public static bool mouseUp;
		public static bool escapeDown;

		public static bool GetMouseButtonDown (int button)
		{
			// Only button 0 can read as pressed in this stub, unlike Unity, where every mouse
			// button reports its real state.
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return key == KeyCode.Escape && escapeDown;
		}
	}

	public static class Time
	{
		// Seconds from the start of the program, counted in frames
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Application
	{
		// How each level is built: the example registers them
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool isPlaying = true;
		static string levelToLoad;

		public static void LoadLevel (string name)
		{
			levelToLoad = name;
		}

		public static void Quit ()
		{
			isPlaying = false;
		}

		// The engine's frame: Start once for each behaviour active in the hierarchy, then Update;
		// a level asked for is loaded at its end
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (behaviour.gameObject.activeInHierarchy)
					behaviour.Call("Update");
			}
			if (levelToLoad != null)
			{
				Object.scene.Clear();
				levels[levelToLoad]();
				levelToLoad = null;
			}
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// max excluded
		public static int Range (int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float Clamp (float value, float min, float max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos(f);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index]
		{
			// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
			// index outside 0 to 2.
			get { return index == 0 ? x : index == 1 ? y : z; }
		}

		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length == 0 ? this : this * (1 / length);
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		public static readonly Color green = new Color(0, 1, 0, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public override string ToString ()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}

namespace UnityEngine.UI
{
}
