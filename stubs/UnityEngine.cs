// Stand-in for the Unity engine (UnityEngine), which no registry serves: a plain scene of game
// objects and components, the maths and the platform settings that the game's scripts use, with
// only the members they call. Host.cs beside it plays the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		bool destroyed;

		/// <summary>
		/// Unity destroys at the end of the current frame; this stub removes the object and its
		/// children at once, so they leave tag searches and compare equal to null right after the
		/// call.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				obj.Remove();
			}
		}

		internal virtual void Remove()
		{
			destroyed = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed;
			bool bGone = (object)b == null || b.destroyed;

			return aGone || bGone ? aGone == bGone : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method on every MonoBehaviour of this object and of all its children.
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = behaviour.GetType().GetMethod(methodName, Host.Methods);

				if (method != null)
				{
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				}
			}

			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.BroadcastMessage(methodName, value, options);
			}
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		internal override void Remove()
		{
			base.Remove();
			scene.Remove(this);

			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}

			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public bool useGUILayout = true;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(routine);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Vector3 position;
		public Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Renderer : Component
	{
		public int lightmapIndex;
		public Vector4 lightmapScaleOffset;
	}

	public class Collider : Component
	{
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		readonly List<string> clips = new List<string>();

		string playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(newName);
		}

		// A name that has no clip here plays nothing.
		public void CrossFade(string animation)
		{
			playing = clips.Contains(animation) ? animation : null;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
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

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2}, {w:F2})");
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees, applied Z, then X, then Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Product(Product(Turn(0f, 1f, 0f, y), Turn(1f, 0f, 0f, x)), Turn(0f, 0f, 1f, z));
		}

		static Quaternion Turn(float axisX, float axisY, float axisZ, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float sin = (float)Math.Sin(half);

			return new Quaternion(axisX * sin, axisY * sin, axisZ * sin, (float)Math.Cos(half));
		}

		static Quaternion Product(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// The maximum is excluded.
		public static int Range(int minInclusive, int maxExclusive)
		{
			return generator.Next(minInclusive, maxExclusive);
		}

		// The maximum is included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * (float)(generator.Next() / (double)(int.MaxValue - 1));
		}
	}

	public static class Input
	{
		internal static readonly HashSet<string> keysDown = new HashSet<string>();

		// True during the one frame in which the host pressed the key.
		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(name);
		}
	}

	public enum ThreadPriority
	{
		Normal,
		High
	}

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority;
		public static int targetFrameRate = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool fullScreen;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum DeviceType
	{
		Handheld,
		Desktop
	}

	public static class SystemInfo
	{
		// Desktop unless the host sets another.
		public static DeviceType deviceType = DeviceType.Desktop;

		public static string deviceUniqueIdentifier
		{
			get { return Environment.MachineName; }
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked
	}

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		internal readonly string sceneName;

		public bool allowSceneActivation = true;

		internal AsyncOperation(string sceneName)
		{
			this.sceneName = sceneName;
		}

		public float progress { get; internal set; }

		public bool isDone { get; internal set; }
	}
}
