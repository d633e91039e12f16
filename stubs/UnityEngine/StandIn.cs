// Stand-in for the Unity player loop (Unity engine, not rebuilt): the host's side (scenes built in code, frames, touches, keys, pause) and the messages sent by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static float FrameTime = 1f / 30f;
		public static string PrefsFile = "PlayerPrefs.txt";
		public static SystemLanguage Language = SystemLanguage.English;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int building;
		static readonly List<GameObject> assets = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int frame;
		static bool quitSent;

		public static bool QuitCalled { get; internal set; }

		public static string SceneName { get; private set; }

		public static IReadOnlyDictionary<string, object> Prefs
		{
			get { return PlayerPrefs.Data; }
		}

		public static void RegisterScene(string name, Action build)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				scenes.Add((name, build));
			}
			else
			{
				scenes[index] = (name, build);
			}
		}

		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.Subtree())
			{
				t.go.asset = true;
				t.go.running = false;
				objects.Remove(t.go);
				assets.Add(t.go);
			}
			return go;
		}

		public static Touch MakeTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			return new Touch { id = fingerId, pos = position, delta = deltaPosition, ph = phase };
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.current = (Touch[])touches.Clone();
		}

		public static void KeyDown(KeyCode key)
		{
			Input.pending.Add(key);
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Live(false))
			{
				Send(b, "OnApplicationPause", paused);
			}
		}

		public static void Step()
		{
			frame++;
			// Every frame advances game time by exactly FrameTime scaled by timeScale, where
			// Unity's Time.deltaTime follows the real time each frame took.
			Time.frameDelta = FrameTime * Time.timeScale;
			Time.now += Time.frameDelta;
			Input.NextFrame();
			Starts();
			while (Time.fixedNow + Time.step <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.step;
				Time.inFixed = true;
				try
				{
					Call("FixedUpdate");
					Physics.Simulate(Time.step);
				}
				finally
				{
					Time.inFixed = false;
				}
			}
			Starts();
			Call("Update");
			Resume(false);
			Call("LateUpdate");
			Call("OnGUI");
			Resume(true);
			Purge();
			for (int n = loads.Count; n > 0; n--)
			{
				var load = loads[0];
				loads.RemoveAt(0);
				Load(load.name, load.additive);
				load.op.isDone = true;
			}
			Purge();
			if (QuitCalled && !quitSent)
			{
				quitSent = true;
				foreach (MonoBehaviour b in Live(false))
				{
					Send(b, "OnApplicationQuit");
				}
			}
		}

		static void Purge()
		{
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent_ == null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in assets)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			assets.Clear();
			coroutines.Clear();
			doomed.Clear();
			loads.Clear();
			scenes.Clear();
			OpenedUrls.Clear();
			Exceptions.Clear();
			PlayerPrefs.Forget();
			Input.current = new Touch[0];
			Input.down.Clear();
			Input.pending.Clear();
			Time.now = Time.fixedNow = 0;
			Time.frameDelta = 0f;
			Time.timeScale = 1f;
			frame = building = 0;
			QuitCalled = quitSent = false;
			SceneName = null;
		}

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			var op = new AsyncOperation();
			loads.Add((name, additive, op));
			return op;
		}

		static void Load(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Console.WriteLine("Loading level " + name + (additive ? " (additive)" : ""));
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (go.transform.parent_ == null && !go.keep)
					{
						DestroyNow(go);
					}
				}
				SceneName = name;
			}
			building++;
			try
			{
				scenes[index].build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				building--;
			}
			Refresh(objects.FindAll(go => go.transform.parent_ == null));
			if (!additive)
			{
				foreach (MonoBehaviour b in Live(false))
				{
					Send(b, "OnLevelWasLoaded", index);
				}
			}
		}

		internal static void Refresh(GameObject go)
		{
			Refresh(new List<GameObject> { go });
		}

		static void Refresh(List<GameObject> roots)
		{
			if (building > 0)
			{
				return;
			}
			var changed = new List<GameObject>();
			foreach (GameObject root in roots)
			{
				foreach (Transform t in root.transform.Subtree())
				{
					GameObject go = t.go;
					Transform p = t.parent_;
					bool now = !go.destroyed && !go.asset && go.isActive && (p == null || p.go.running);
					if (now != go.running)
					{
						go.running = now;
						changed.Add(go);
					}
				}
			}
			foreach (GameObject go in changed)
			{
				bool now = go.running;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || go.running != now)
					{
						continue;
					}
					if (now)
					{
						if (!b.awoken)
						{
							b.awoken = true;
							Send(b, "Awake");
						}
						if (b.enabled_ && go.running && !b.destroyed)
						{
							Send(b, "OnEnable");
						}
					}
					else if (b.awoken && b.enabled_)
					{
						Send(b, "OnDisable");
					}
				}
				if (!now)
				{
					coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner.go, go));
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj || obj.dying)
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component comp = obj as Component;
			GameObject root = obj as GameObject;
			if ((root ?? comp?.go)?.asset == true)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			var dead = new List<GameObject>();
			if (root != null)
			{
				foreach (Transform t in root.transform.Subtree())
				{
					dead.Add(t.go);
				}
			}
			else if (comp == null)
			{
				obj.destroyed = true;
				return;
			}
			var parts = new List<Component>();
			if (comp != null)
			{
				parts.Add(comp);
			}
			dead.ForEach(g => parts.AddRange(g.components));
			parts.ForEach(c => c.dying = true);
			dead.ForEach(g => g.dying = true);
			foreach (Component c in parts)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled_ && b.go.running)
				{
					Send(b, "OnDisable");
				}
			}
			dead.ForEach(g => g.running = false);
			foreach (Component c in parts)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken)
				{
					Send(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			if (comp != null)
			{
				comp.go.components.Remove(comp);
			}
			coroutines.ForEach(c => c.done |= c.owner.destroyed);
			if (root != null)
			{
				root.transform.Link(null);
				dead.ForEach(g => g.destroyed = true);
				objects.RemoveAll(g => g.destroyed);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c)))
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= frame || c.wait is WaitForEndOfFrame)
			{
				return false;
			}
			if (c.wait is WaitForSeconds)
			{
				return Time.now + 1e-6 >= c.until;
			}
			Coroutine inner = c.wait as Coroutine;
			AsyncOperation op = c.wait as AsyncOperation;
			return inner != null ? inner.done : op == null || op.isDone;
		}

		static void Advance(Coroutine c)
		{
			bool more = false;
			try
			{
				more = !c.owner.destroyed && c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more)
			{
				c.done = true;
				Coroutine waiter = c.waiter;
				if (waiter != null && !waiter.done && waiter.wait == c)
				{
					Advance(waiter);
				}
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
			if (c.wait is WaitForSeconds w)
			{
				c.until = Time.now + w.seconds;
			}
			else if (c.wait is Coroutine inner)
			{
				inner.waiter = c;
			}
		}

		static void Starts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in Live(true))
				{
					if (!b.started && Running(b))
					{
						b.started = again = true;
						Send(b, "Start");
					}
				}
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Live(true))
			{
				if (b.started && Running(b))
				{
					Send(b, message);
				}
			}
		}

		static bool Running(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled_ && b.go.running;
		}

		static List<MonoBehaviour> Live(bool enabledOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (go.running)
				{
					foreach (Component c in go.components)
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.awoken && (b.enabled_ || !enabledOnly))
						{
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		internal static bool Send(MonoBehaviour b, string message, object arg = null)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
						{
							list.Add(m);
						}
					}
					if (list.Count > 0)
					{
						break;
					}
				}
				methods[(type, message)] = found = list.ToArray();
			}
			if (found.Length == 0)
			{
				return false;
			}
			MethodInfo method = Array.Find(found, m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found[0];
			try
			{
				// Whatever message returns an IEnumerator is started as a coroutine here, Update
				// included; Unity runs only some messages, such as Start, as coroutines.
				IEnumerator routine = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null)
				{
					StartCoroutine(b, routine);
				}
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}
	}
}
