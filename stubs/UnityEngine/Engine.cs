// Stand-in for the Unity engine: the frame loop, the life cycle of scripts, coroutines and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float waitUntil;
		internal int yieldFrame;
		internal bool done;
	}

	/// <summary>The frame loop that Unity runs: Step runs one frame of Time.deltaTime.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool building;

		/// <summary>Live objects without a parent, in creation order.</summary>
		public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null && !o.destroyed).ToList(); } }

		public static void Step()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours().ToList())
			{
				if (b.awoken && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, null);
				}
			}
			// FixedUpdate is never called in this stub, unlike Unity, which calls it on a fixed
			// timestep before Update.
			foreach (var b in Behaviours().ToList()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			foreach (var go in objects.ToList())
			{
				var body = go.GetComponent<Rigidbody>();
				// Rigidbody moves here only by velocity times deltaTime once per frame, with no
				// gravity, forces or collisions, unlike Unity's physics step.
				if (body != null && go.activeInHierarchy) go.transform.position += body.velocity * Time.deltaTime;
			}
			RunCoroutines();
			foreach (var b in Behaviours().ToList()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			GUILayout.BeginFrame();
			foreach (var b in Behaviours().ToList()) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI", null);
			GUILayout.EndFrame();
			destroyQueue.AddRange(timedDestroy.Where(d => d.Value <= Time.time).Select(d => d.Key));
			timedDestroy.RemoveAll(d => d.Value <= Time.time);
			FlushDestroyed();
		}

		/// <summary>Runs frames until the given seconds have passed.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Clears the scene, time, input and caches for the next test.</summary>
		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			timedDestroy.Clear();
			Time.Reset();
			Input.Reset();
			GUILayout.Reset();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
		}

		// Input, as the Player or a test gives it.
		public static void PressMouse(bool down) { Input.Press(down); }
		public static void MoveMouse(Vector2 delta) { Input.mousePosition += (Vector3)delta; }
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.destroyed);
		}

		/// <summary>Awake for the scripts of an active, live tree that have not woken yet.</summary>
		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToList())
			{
				var b = c as MonoBehaviour;
				if (b != null && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake", null);
					if (b.enabled) Call(b, "OnEnable", null);
				}
			}
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		internal static void MakeLive(GameObject go, bool live)
		{
			go.live = live;
			if (live && !objects.Contains(go)) objects.Add(go);
			if (!live) objects.Remove(go);
			foreach (Transform child in go.transform) MakeLive(child.gameObject, live);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		/// <summary>The most derived method of that name with no parameter, or one when withArg.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
				found = all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
			}
			methods[key] = found;
			return found;
		}

		static object Call(MonoBehaviour b, string name, object arg) { object r; Invoke(b, name, arg, false, out r); return r; }
		internal static bool Invoke(Component c, string name, object arg, bool withArg)
		{
			object r;
			return Invoke(c, name, arg, withArg, out r);
		}
		static bool Invoke(Component c, string name, object arg, bool withArg, out object result)
		{
			result = null;
			var m = FindMethod(c.GetType(), name, withArg);
			if (m == null) return false;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
				if (ThrowErrors) throw e.InnerException;
			}
			return true;
		}

		/// <summary>Tests set this so that an exception in a script fails the test instead of being logged.</summary>
		public static bool ThrowErrors;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
					co.done = true; coroutines.Remove(co);
					if (ThrowErrors) throw;
					return;
				}
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { co.stack.Push((IEnumerator)y); continue; }
				co.waitFor = y;
				co.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (!coroutines.Contains(co)) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.yieldFrame >= Time.frameCount) continue;
				object w = co.waitFor;
				if (w is WaitForSeconds && Time.time < co.waitUntil - 1e-4f) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				if (w is CustomYieldInstruction && ((CustomYieldInstruction)w).keepWaiting) continue;
				Advance(co);
			}
		}

		static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			var comp = o as Component;
			if (comp != null)
			{
				var b = comp as MonoBehaviour;
				// Only OnDestroy is called here; Unity calls OnDisable first on an enabled
				// behaviour of an active object.
				if (b != null && b.awoken) Call(b, "OnDestroy", null);
				coroutines.RemoveAll(co => co.owner == comp);
				if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
			}
			o.destroyed = true;
		}

		/// <summary>Unity's Instantiate: the whole tree is copied, serialized fields with it, and
		/// references that point inside the tree are pointed at the copies.</summary>
		internal static Object Clone(Object original)
		{
			var comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			building = true;
			GameObject copy;
			try { copy = CloneTree(source, map); }
			finally { building = false; }
			foreach (var pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			MakeLive(copy, true);
			Awaken(copy);
			return comp != null ? map[comp] : copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.SetActive(source.activeSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			foreach (var c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>Unity's rule: public or [SerializeField] fields, not static, readonly or [NonSerialized].</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (Serializable(f.FieldType)) yield return f;
				}
			}
		}

		static bool Serializable(Type t)
		{
			// Arrays of arrays and lists of lists pass here and get copied, unlike Unity, which
			// does not serialize nested arrays or lists.
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType) return false;
			// Every value type passes here, while Unity serializes a custom struct only when it is
			// marked Serializable.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			var o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var array = v as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			var list = v as IList;
			if (list != null)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(Remap(e, map));
				return copy;
			}
			var obj = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, obj, map);
			return obj;
		}
	}
}
