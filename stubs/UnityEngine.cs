// Stand-in for the Unity engine (namespace UnityEngine): the scene, its objects and components,
// GUI elements, input, saved data and the little math the game's scripts call. It draws, plays and
// simulates nothing; the host program (example/) builds the scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// Only a GameObject can be cloned in this stub, and the clone takes just the name,
			// position and rotation, with no components or children. Unity's Instantiate copies
			// every component and child and accepts any Object.
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			return clone;
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		/// <summary>
		/// The loaded scene: every object made with new GameObject, in the order made.
		/// </summary>
		public static List<GameObject> scene = new List<GameObject>();

		public string tag = "Untagged";
		public Transform transform;
		private bool active = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject Find(string name)
		{
			// A name here matches only an object's own name. Unity's Find also accepts a path with
			// '/' through the hierarchy.
			return scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return scene.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour receiver in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = receiver.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
				{
					continue;
				}
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
				method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, args, null);
				received = true;
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public void Normalize()
		{
			float length = (float)Math.Sqrt(x * x + y * y);
			if (length > 1E-05f)
			{
				x /= length;
				y /= length;
			}
			else
			{
				x = 0f;
				y = 0f;
			}
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal N.Vector3 ToNumerics() { return new N.Vector3(x, y, z); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		private N.Quaternion q;

		private Quaternion(N.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		/// <summary>
		/// The rotation that turns the z axis to forward, keeping the y axis up; identity for a zero vector.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1E-05f)
			{
				return identity;
			}
			N.Vector3 f = N.Vector3.Normalize(forward.ToNumerics());
			N.Vector3 right = N.Vector3.Cross(N.Vector3.UnitY, f);
			right = right.Length() < 1E-05f ? N.Vector3.UnitX : N.Vector3.Normalize(right);
			N.Vector3 up = N.Vector3.Cross(f, right);
			N.Matrix4x4 m = new N.Matrix4x4(right.X, right.Y, right.Z, 0f, up.X, up.Y, up.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}

		/// <summary>
		/// Turns from towards to by at most maxDegreesDelta degrees.
		/// </summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float dot = Math.Min(Math.Abs(N.Quaternion.Dot(from.q, to.q)), 1f);
			float angle = (float)(Math.Acos(dot) * 2.0 * 180.0 / Math.PI);
			if (angle < 1E-03f)
			{
				return to;
			}
			return new Quaternion(N.Quaternion.Slerp(from.q, to.q, Math.Min(1f, maxDegreesDelta / angle)));
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			N.Vector3 v = N.Vector3.Transform(point.ToNumerics(), rotation.q);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>
		/// Where the texture stands on screen, in pixels with the origin bottom-left: its transform's
		/// x and y as fractions of the screen, moved and sized by pixelInset.
		/// </summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			// Width and height come only from pixelInset in this stub. Unity also adds the
			// transform's x and y scale times the screen size, so with the default scale of 1
			// Unity would report a rectangle the size of the whole screen.
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text)
		{
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// The clip last played.
		/// </summary>
		public string playing;

		public void Play(string animation)
		{
			playing = animation;
		}
	}

	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	/// <summary>
	/// A ray into a physics world that is not here; nothing reads it.
	/// </summary>
	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// There is no physics world here: a ray hits nothing.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here. In Unity it is the size of the real display or window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts the same 0.02 seconds here. Unity measures each frame's deltaTime.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public enum KeyCode
	{
		Mouse0 = 323
	}

	/// <summary>
	/// Answers from the mouse state that the host sets for each frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool mousePressed;
		public static bool mouseReleased;

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mousePressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseReleased; }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && mouseReleased; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>
		/// Only the name changes here, and it changes at once: the scene's objects stay and nothing
		/// is loaded. Unity's LoadLevel replaces the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The resource that the game ships in its Resources folder under that name, or null. The
		/// loaded prefab is not in the scene; Instantiate puts a clone there.
		/// </summary>
		public static Object Load(string path)
		{
			// Whatever kind of file is found, this stub returns an empty GameObject named by the
			// path. Unity returns the asset itself, of its own type.
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
			{
				return null;
			}
			GameObject prefab = new GameObject(path);
			GameObject.scene.Remove(prefab);
			return prefab;
		}
	}

	/// <summary>
	/// Saved data, kept as key=value lines in PlayerPrefs.txt in the working directory.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							int equals = line.IndexOf('=');
							if (equals > 0)
							{
								values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
							}
						}
					}
				}
				return values;
			}
		}

		private static void Save()
		{
			File.WriteAllLines(file, Values.Select(v => v.Key + "=" + v.Value));
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			// Each change is written to the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save is called or the application quits.
			Save();
		}

		public static float GetFloat(string key)
		{
			float value;
			return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}
