// Stand-in for the Unity engine's player loop: not part of Unity's API, but the few controls with
// which a host (the example, the tests) drives the game's scripts: run a frame, press a key, set
// the Android device's mode type, and empty the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		const float FrameTime = 0.02f;

		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// What Android's UiModeManager answers for the current mode type: 1 is normal, 4 television.
		public static int UiModeType = 1;

		static readonly List<Routine> routines = new List<Routine>();

		static int frame;

		public static void PressKey(string key)
		{
			Input.keysDown.Add(key);
		}

		// One frame: Awake, then Start, for each new component of an active object; Update on every
		// started one; one step of the scene loads; then the coroutines that may go on; then time moves.
		public static void RunFrame()
		{
			MonoBehaviour[] fresh = Behaviours().Where(b => !b.awoken).ToArray();

			foreach (MonoBehaviour behaviour in fresh)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}

			foreach (MonoBehaviour behaviour in fresh)
			{
				behaviour.started = true;

				if (Send(behaviour, "Start") is IEnumerator routine)
				{
					behaviour.StartCoroutine(routine);
				}
			}

			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
			{
				Send(behaviour, "Update");
			}

			SceneManager.Advance();

			foreach (Routine routine in routines.ToArray())
			{
				if (routine.Ready())
				{
					Step(routine);
				}
			}

			Input.keysDown.Clear();
			frame++;
			Time.time += FrameTime;
		}

		public static void Reset()
		{
			GameObject.scene.Clear();
			routines.Clear();
			SceneManager.Clear();
			Input.keysDown.Clear();
			frame = 0;
			Time.time = 0f;
			UiModeType = 1;
			SystemInfo.deviceType = DeviceType.Desktop;
			Application.backgroundLoadingPriority = ThreadPriority.Normal;
			Application.targetFrameRate = -1;
			Screen.sleepTimeout = 0;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.fullScreen = false;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		internal static void StartCoroutine(IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			routines.Add(routine);
			Step(routine);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static object Send(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, Methods, null, System.Type.EmptyTypes, null);

			return method == null ? null : method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}

			routine.frame = frame;

			if (routine.body.Current is WaitForSeconds wait)
			{
				routine.until = Time.time + wait.seconds;
			}
		}

		class Routine
		{
			public IEnumerator body;
			public int frame;
			public float until;

			// After null the next frame, after WaitForSeconds once the time has passed, after an
			// AsyncOperation once it is done.
			public bool Ready()
			{
				if (body.Current is WaitForSeconds)
				{
					return Time.time >= until;
				}

				if (body.Current is AsyncOperation operation)
				{
					return operation.isDone;
				}

				return Host.frame > frame;
			}
		}
	}
}
