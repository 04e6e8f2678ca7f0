// Stand-in for the Unity engine (UnityEngine): a plain scene of objects and components with only
// the members that the game's code calls. Nothing is drawn and nothing is heard; `engine` runs the
// frames that Unity would run.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	//==========================================================
	//エンジン
	//==========================================================
	public static class engine
	{
		internal static List<GameObject> objects = new List<GameObject>();

		// One frame: Start once on each active behaviour before its first Update, then Update on
		// every active one, then the tweens advance.
		public static void frame(float delta)
		{
			Time.deltaTime = delta;
			List<MonoBehaviour> active = new List<MonoBehaviour>();
			foreach (GameObject obj in objects.ToArray())
			{
				if (!obj.activeInHierarchy) continue;
				foreach (Component c in obj.components)
				{
					if (c is MonoBehaviour b) active.Add(b);
				}
			}
			foreach (MonoBehaviour b in active)
			{
				if (b.started) continue;
				b.started = true;
				call(b, "Start");
			}
			foreach (MonoBehaviour b in active)
			{
				if (objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy) call(b, "Update");
			}
			DG.Tweening.DOTween.advance(delta);
		}

		// Loading a new scene: every object and tween is gone.
		public static void reset()
		{
			objects.Clear();
			DG.Tweening.DOTween.KillAll();
			Input.set_axis("Horizontal", 0.0f);
		}

		internal static void call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
		}
	}

	//==========================================================
	//オブジェクト
	//==========================================================
	public class Object
	{
		public string name = "";

		public static T Instantiate<T>(T original) where T : Object
		{
			// A prefab is an empty object, so its copy is one too.
			return new GameObject(original.name + "(Clone)") as T;
		}

		public static void Destroy(Object obj)
		{
			GameObject g = obj as GameObject;
			// Destroy acts at once and only on GameObjects. Unity defers destruction to the end of
			// the frame and also removes components passed to it.
			if (g == null || !engine.objects.Remove(g)) return;
			foreach (Component c in g.components)
			{
				if (c is MonoBehaviour b) engine.call(b, "OnDestroy");
			}
			foreach (Transform child in new List<Transform>(g.transform.children)) Destroy(child.gameObject);
			g.transform.SetParent(null);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject() : this("") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			return engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, unlike Unity, which calls Awake when a component is added.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t) return t;
			}
			return default(T);
		}

		public void SetActive(bool value) { activeSelf = value; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class SerializeField : System.Attribute { }

	//==========================================================
	//座標
	//==========================================================
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
		public Quaternion localRotation;
		public Transform parent { get; private set; }

		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	// Only the Euler angles are kept: nothing here turns a rotation into a matrix.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1.0f, 1.0f, 1.0f, 1.0f);
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	//==========================================================
	//描画と音
	//==========================================================
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;
		public Color backgroundColor;
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public bool interactable = true;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never returns to false, whereas Unity's does once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	// Every asset is a blank placeholder named by its path; a prefab is an empty object outside the scene.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			T asset = new T();
			asset.name = path;
			if (asset is GameObject prefab) engine.objects.Remove(prefab);
			return asset;
		}
	}

	//==========================================================
	//端末
	//==========================================================
	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum SystemLanguage { English, Japanese, ChineseTraditional, ChineseSimplified, Korean, French, German, Spanish, Italian }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void OpenURL(string url) { System.Console.WriteLine(url); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		public static string deviceModel
		{
			get
			{
				const string dmi = "/sys/class/dmi/id/product_name";
				return System.IO.File.Exists(dmi) ? System.IO.File.ReadAllText(dmi).Trim() : System.Environment.MachineName;
			}
		}
	}

	// The stick: the example holds an axis at a value; the raw axis is only -1, 0 or 1.
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static void set_axis(string name, float value) { axes[name] = value; }
		public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
		public static float GetAxisRaw(string name) { return System.Math.Sign(GetAxis(name)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
