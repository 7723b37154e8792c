// Stand-in for the Unity engine (not Unity): the host's side of it. The host registers scenes built
// in code, makes prefabs and runs frames; this file loads scenes and calls the scripts' Awake, Start,
// Update and LateUpdate, their coroutines and their Invoke calls, as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Pending
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public MethodInfo method;
			public WWW www;
			public double resumeAt;
			public int frame;
		}

		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> pending = new List<Pending>();
		internal static int frameCount;
		internal static double time;
		private static bool building;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// A prefab is kept out of the scene: no Awake, Start or Update, and FindObjectOfType passes it by.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.prefab = true;
			return prefab;
		}

		// Removes every object, kept ones too, and every coroutine and Invoke; time starts again.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.Remove();
			}
			pending.Clear();
			frameCount = 0;
			time = 0;
			Time.timeScale = 1f;
			Input.Clear();
			Application.loadedLevelName = null;
		}

		internal static void LoadScene(string name)
		{
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.root.kept)
				{
					go.Remove();
				}
			}
			building = true;
			try
			{
				Action build;
				if (scenes.TryGetValue(name, out build))
				{
					build();
				}
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				Awaken(go);
			}
		}

		// Awake comes once, when an object is first active in the scene, and never while a scene is built.
		internal static void Awaken(GameObject go)
		{
			if (building || !go.inScene)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				if (!component.awoken && component is MonoBehaviour)
				{
					component.awoken = true;
					Send(component, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Awaken(child.gameObject);
			}
		}

		public static void Run(float seconds, float frameLength)
		{
			for (int frame = (int)Math.Round(seconds / frameLength); frame > 0; frame--)
			{
				Frame(frameLength);
			}
		}

		public static void Frame(float frameLength)
		{
			frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.Where(go => go.inScene).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts)
			{
				if (Runs(script) && !script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (Runs(script))
				{
					Send(script, "Update");
				}
			}
			foreach (Pending next in pending.ToArray())
			{
				if (!next.owner.alive || (next.routine != null && !next.owner.gameObject.activeInHierarchy))
				{
					pending.Remove(next);
				}
				else if (pending.Contains(next) && next.frame < frameCount && time >= next.resumeAt - 1e-5 && (next.www == null || next.www.isDone))
				{
					if (next.routine != null)
					{
						Step(next);
					}
					else
					{
						pending.Remove(next);
						Call(next.owner, next.method);
					}
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (Runs(script))
				{
					Send(script, "LateUpdate");
				}
			}
		}

		private static bool Runs(MonoBehaviour script)
		{
			return script.alive && script.enabled && script.gameObject.inScene;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return;
			}
			Pending started = new Pending { owner = owner, routine = routine };
			pending.Add(started);
			Step(started);
		}

		// Runs a coroutine to its next yield and notes what it waits for.
		private static void Step(Pending next)
		{
			bool more;
			try
			{
				more = next.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				pending.Remove(next);
				return;
			}
			object current = next.routine.Current;
			next.frame = frameCount;
			next.resumeAt = current is WaitForSeconds wait ? time + wait.seconds : 0;
			next.www = current as WWW;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		private static void Send(Component target, string name)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method != null)
			{
				Call(target, method);
			}
		}

		// An exception thrown by a script is logged and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo method)
		{
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				LogException(e);
				return null;
			}
		}

		private static void LogException(Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}
	}
}
