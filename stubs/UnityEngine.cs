// Stand-in for the Unity engine: the members and rules the scripts rely on (positions are kept in
// world space), and the host part Engine that example/ and tests/ run frames with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<GameObject> destroyed = new List<GameObject>();

		public static void Frame(float seconds)
		{
			Time.time += seconds;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			live.Where(b => b.enabled && started.Add(b)).ToList().ForEach(b => b.Send("Start"));
			live.Where(b => b.enabled).ToList().ForEach(b => b.Send("Update"));
			// Coroutines of inactive objects are only skipped and resume when the object is active
			// again, unlike Unity, which stops them when the object is deactivated.
			coroutines.Where(c => live.Contains(c.owner) && Time.time >= c.resumeAt).ToList().ForEach(c => c.Step());
			destroyed.ForEach(o => o.Remove());
			destroyed.Clear();
		}

		public static void Clear()
		{
			objects.Clear();
			started.Clear();
			coroutines.Clear();
			destroyed.Clear();
			PlayerPrefs.values.Clear();
			Social.Active = null;
			Time.time = 0;
		}
	}

	public class Object
	{
		internal bool removed;

		public static implicit operator bool(Object exists) { return exists != null && !exists.removed; }

		/// <summary>
		/// Destroy queues only the object itself and its children stay in the scene, unlike Unity,
		/// which destroys them with it.
		/// </summary>
		public static void Destroy(GameObject obj) { Engine.destroyed.Add(obj); }

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			// Only the object's own components are copied, memberwise, and none of its children,
			// unlike Unity, which clones the whole hierarchy.
			foreach (Component component in original.components.Where(c => c is not Transform))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			transform.SetParent(parent?.transform, true);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) { activeSelf = value; }

		public void SendMessage(string methodName, object value)
		{
			components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(methodName, value));
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.activeInHierarchy && o.name == name); }

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag); }

		internal void Remove()
		{
			removed = true;
			transform.SetParent(null, true);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name) { return children.Find(c => c.name == name); }

		/// <summary>
		/// worldPositionStays is ignored and positions are plain world-space fields, so moving a
		/// parent never moves its children, unlike Unity.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			this.parent?.children.Remove(this);
			parent?.children.Add(this);
			this.parent = parent;
		}

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }

		internal void Send(string message, params object[] args)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				Engine.coroutines.Remove(this);
				return;
			}
			resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Equality here is exact, field by field, unlike Unity's Vector3 ==, which allows a small
	/// tolerance.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }

		public static float Magnitude(Vector3 v) { return MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			System.Numerics.Quaternion q = System.Numerics.Quaternion.Slerp(new(a.x, a.y, a.z, a.w), new(b.x, b.y, b.z, b.w), t);
			return new Quaternion(q.X, q.Y, q.Z, q.W);
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView;

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class Collider2D : Behaviour { }

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();

		/// <summary>
		/// Only records the name and no animation state changes, unlike Unity's Animator.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, unlike Unity, which saves them between runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			private Action listeners;

			public void AddListener(Action call) { listeners += call; }
			public void Invoke() { listeners?.Invoke(); }
		}
	}
}
