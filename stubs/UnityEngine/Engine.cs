// Stand-in for the Unity engine's player loop (UnityEngine). Not in Unity: Engine is the added entry through which the
// host and tests run frames, build a scene's objects when the code loads a level, and reset the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int buildingAssets;
		static int deferLifecycle;
		static bool inFrame;

		/// Scene names in build order (index = level number).
		public static List<string> SceneNames = new List<string>();
		/// Builds a scene's objects when the code loads a level: (level index, level name).
		public static Action<int, string> SceneBuilder;
		/// Exceptions thrown by scripts; Unity logs them and goes on, so does this loop.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static int pendingLevel = -1;

		class InvokeEntry { public MonoBehaviour owner; public string name; public float due, repeat; }

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

		/// Builds objects as assets (prefabs): outside the scene, never updated; Instantiate makes scene copies.
		public static T BuildAsset<T>(Func<T> build)
		{
			buildingAssets++;
			try { return build(); } finally { buildingAssets--; }
		}

		/// Builds scene objects the way a scene load does: fields set first, then Awake and OnEnable for all.
		public static void BuildScene(Action build)
		{
			deferLifecycle++;
			try { build(); }
			finally
			{
				deferLifecycle--;
				if (deferLifecycle == 0) foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null).ToArray()) Reconcile(go);
			}
		}

		internal static void MakeAsset(GameObject go)
		{
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true)) { t.gameObject.isAsset = true; scene.Remove(t.gameObject); }
		}
		internal static void MakeScene(GameObject go)
		{
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
				if (t.gameObject.isAsset) { t.gameObject.isAsset = false; scene.Add(t.gameObject); }
		}

		internal static void ComponentAdded(Component c)
		{
			if (deferLifecycle == 0 && c.go.activeInHierarchy) Reconcile(c.go);
		}
		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (deferLifecycle == 0) Reconcile(go);
		}
		internal static void EnabledChanged(Behaviour b, bool value)
		{
			if (deferLifecycle > 0 || b.go == null || b.go.isAsset) return;
			if (value && b.go.activeInHierarchy)
			{
				if (!b.awoken) { Reconcile(b.go); return; }
				if (!b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable"); }
			}
			else if (!value && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
		}

		// Brings Awake/OnEnable/OnDisable of a subtree in line with its active state.
		static void Reconcile(GameObject root)
		{
			if (root.isAsset || root.destroyed) return;
			foreach (GameObject go in new[] { root }.Concat(root.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Skip(1)).ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || go.destroyed) continue;
					if (go.activeInHierarchy)
					{
						if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Call(c, "Awake"); }
						Behaviour b = c as Behaviour;
						if (b != null && b.enabled && !b.enabledCalled && go.activeInHierarchy && !c.destroyed) { b.enabledCalled = true; Call(b, "OnEnable"); }
					}
					else if (c.enabledCalled)
					{
						c.enabledCalled = false;
						Call(c, "OnDisable");
						StopCoroutines(c as MonoBehaviour, x => true);
					}
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		// Calls a message on one component, the way Unity does: by name, private too; an IEnumerator result runs as a coroutine.
		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return false;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)c, routine, name);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
			return true;
		}

		static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void SendMessage(GameObject go, string method, object value, bool require)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled | true) found |= Call(c, method, value);
			if (!found && require) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// Sends a message to every behaviour of every active scene object (OnApplicationQuit, OnApplicationPause...).
		public static void Broadcast(string method, object arg = null)
		{
			foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy).ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call(c, method, arg);
		}

		// ---- Coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			if (owner == null) return;
			foreach (Coroutine c in coroutines.Where(x => ReferenceEquals(x.owner, owner) && match(x)).ToArray()) c.Finish();
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time, repeat = repeat });
		}

		// ---- Destroy ----

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				// Unity disables the whole hierarchy before it destroys any of it, so OnDisable still finds the children.
				foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
					foreach (Component c in t.gameObject.components.ToArray())
						if (c.enabledCalled && !c.destroyed) { c.enabledCalled = false; Call(c, "OnDisable"); }
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				scene.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform here destroys its whole object; Unity refuses to destroy
				// a Transform, logs an error and leaves the object in place.
				if (comp is Transform) { DestroyNow(comp.go); return; }
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
			if (c.awoken) Call(c, "OnDestroy");
			StopCoroutines(c as MonoBehaviour, x => true);
			invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
			c.destroyed = true;
		}

		// ---- Frames ----

		/// Runs one frame of the player loop: Start, physics, Update, coroutines, Invoke, LateUpdate, end of frame.
		public static void RunFrame(float deltaTime)
		{
			inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				foreach (MonoBehaviour b in Behaviours().Where(x => !x.started).ToArray())
					if (b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
				// FixedUpdate runs exactly once per frame here, right after Physics.Step, whatever
				// deltaTime is; Unity runs it zero or more times per frame on its fixed timestep,
				// each time ahead of a physics step.
				Physics.Step();
				foreach (MonoBehaviour b in Behaviours().Where(x => x.started).ToArray())
					if (b.isActiveAndEnabled && !b.destroyed) Call(b, "FixedUpdate");
				MouseDown();
				foreach (Component c in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray())
				{
					IEngineUpdate u = c as IEngineUpdate;
					if (u != null && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) u.EngineUpdate();
				}
				foreach (MonoBehaviour b in Behaviours().Where(x => x.started).ToArray())
					if (b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
				foreach (InvokeEntry i in invokes.Where(x => x.due <= Time.time).ToArray())
				{
					if (!invokes.Contains(i)) continue;
					if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
					if (!i.owner.destroyed) Call(i.owner, i.name);
				}
				StepCoroutines(false);
				foreach (MonoBehaviour b in Behaviours().Where(x => x.started).ToArray())
					if (b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
				Renderer.UpdateVisibility();
				StepCoroutines(true);
				DestroyDue();
				AsyncOperation.StepAll();
				if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevelNow(level); }
			}
			finally { inFrame = false; }
		}

		// OnMouseDown goes to the collider under the pointer (a ray from the main camera) when the mouse button goes down.
		static void MouseDown()
		{
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				SendMessage(hit.collider.gameObject, "OnMouseDown", null, false);
		}

		static void DestroyDue()
		{
			foreach (var d in destroyQueue.Where(x => x.Value <= Time.time).ToArray())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
		}

		/// Runs frames of the given delta time.
		public static void RunFrames(int count, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < count; i++) RunFrame(deltaTime);
		}

		/// Runs frames until the condition holds or maxFrames have run; returns whether it holds.
		public static bool RunUntil(Func<bool> condition, int maxFrames = 1000, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				RunFrame(deltaTime);
			}
			return condition();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>();
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) { coroutines.Remove(c); continue; }
				if (c.owner.destroyed) { c.Finish(); coroutines.Remove(c); continue; }
				if (c.Ready(endOfFrame)) c.Step();
				if (c.done) coroutines.Remove(c);
			}
		}

		// ---- Levels ----

		internal static int LevelIndex(string name)
		{
			int i = SceneNames.IndexOf(name);
			if (i < 0) { SceneNames.Add(name); i = SceneNames.Count - 1; }
			return i;
		}

		internal static void RequestLoad(int level) { pendingLevel = level; }

		static void LoadLevelNow(int level)
		{
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
			foreach (Coroutine c in coroutines.Where(c => c.owner.destroyed).ToArray()) c.Finish();
			Application.loadedLevel = level;
			Application.loadedLevelName = level < SceneNames.Count ? SceneNames[level] : "";
			Time.timeSinceLevelLoad = 0;
			BuildScene(() => { if (SceneBuilder != null) SceneBuilder(level, Application.loadedLevelName); });
			Broadcast("OnLevelWasLoaded", level);
			// What the load destroyed at once (a singleton's second copy) is gone before the scene's first frame, as in Unity.
			DestroyDue();
		}

		/// Opens the app: builds the first scene (level 0) the way Unity does at launch, with no OnLevelWasLoaded.
		public static void LoadFirstScene()
		{
			Application.loadedLevel = 0;
			Application.loadedLevelName = SceneNames.Count > 0 ? SceneNames[0] : "";
			BuildScene(() => { if (SceneBuilder != null) SceneBuilder(0, Application.loadedLevelName); });
		}

		/// Quits the way the player does: OnApplicationQuit to every behaviour.
		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
		}

		/// Clears the world: every object, coroutine, invoke, time, input and level state (for tests).
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			Exceptions.Clear();
			pendingLevel = -1;
			AsyncOperation.all.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.Reset();
			Physics.Reset();
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			deferLifecycle++;
			try
			{
				copy = CloneTree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { deferLifecycle--; }
			if (deferLifecycle == 0) Reconcile(copy);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name, false, false);
			map[src] = copy;
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.activeSelfValue = src.activeSelfValue;
			foreach (Component c in src.components)
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.go = copy;
				copy.components.Add(cc);
				if (c is Transform) copy.transformValue = (Transform)cc;
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentValue = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
					if (!engineType && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engineType));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engineType)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			// A listener on a method of the original's own object calls the copy's, as a persistent call does in Unity.
			Delegate d = v as Delegate;
			if (d != null && d.Target is Object && map.TryGetValue(d.Target, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
			Type t = v.GetType();
			// Every struct value is copied whole here; Unity copies only what it serializes, so in
			// Unity a script field of a struct type without [Serializable] keeps, in the clone,
			// the value the clone's own initializer gave it.
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array)
			{
				Array a = (Array)v, c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map, engineType), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)v, c = (IList)Activator.CreateInstance(t);
				foreach (object o in list) c.Add(CopyValue(o, map, engineType));
				return c;
			}
			if (t.IsSerializable && !(v is Delegate) && t.GetConstructor(Type.EmptyTypes) != null && !(v is IDictionary))
			{
				object c = Activator.CreateInstance(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) f.SetValue(c, CopyValue(f.GetValue(v), map, engineType));
				return c;
			}
			// In a script, a field holding a value that Unity does not serialize (a dictionary, or
			// an object of a class without [Serializable]) is set to null in the copy here, while
			// Unity leaves such a field as the clone's own initializer made it; engine components
			// keep the same reference.
			return engineType ? v : null;
		}
	}

	/// Not in Unity: an engine component that the loop updates each frame (NavMeshAgent, AudioSource...).
	internal interface IEngineUpdate { void EngineUpdate(); }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object waitFor;
		int resumeFrame;

		internal void Finish() { done = true; stack.Clear(); }

		internal bool Ready(bool endOfFrame)
		{
			if (waitFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (Time.frameCount < resumeFrame) return false;
			WaitForSeconds ws = waitFor as WaitForSeconds;
			if (ws != null) return Time.time >= ws.until;
			WaitForSecondsRealtime wr = waitFor as WaitForSecondsRealtime;
			if (wr != null) return Time.unscaledTime >= wr.until;
			Coroutine co = waitFor as Coroutine;
			if (co != null) return co.done;
			AsyncOperation ao = waitFor as AsyncOperation;
			if (ao != null) return ao.isDone;
			WWW www = waitFor as WWW;
			if (www != null) return www.isDone;
			return true;
		}

		internal void Step()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Exceptions.Add(e); Debug.LogException(e); Finish(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object cur = top.Current;
				IEnumerator nested = cur as IEnumerator;
				if (nested != null) { stack.Push(nested); continue; }
				waitFor = cur;
				resumeFrame = Time.frameCount + 1;
				WaitForSeconds ws = cur as WaitForSeconds;
				if (ws != null) ws.until = Time.time + ws.seconds;
				WaitForSecondsRealtime wr = cur as WaitForSecondsRealtime;
				if (wr != null) wr.until = Time.unscaledTime + wr.seconds;
				if (cur is WaitForEndOfFrame) resumeFrame = Time.frameCount;
				return;
			}
			done = true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
