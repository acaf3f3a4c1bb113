// Stand-in for the Unity engine's player loop (not API): live objects, waking, frames, scenes, invokes, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();	// in creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();	// in order added
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int pendingLevel = -1;
		internal static int suspend;		// > 0 while a scene is built or a clone made: nothing wakes
		internal static int prefabDepth;	// > 0 inside Host.Prefab
		static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> destroys = new List<Object>();
		static HashSet<long> overlaps = new HashSet<long>();

		/// <summary>
		/// Each Step moves time on by a fixed 1/targetFrameRate seconds, or 1/30 s when the rate is
		/// unset or not positive; Unity measures the real time between frames instead.
		/// </summary>
		internal static float FrameLength { get { int rate = Application.targetFrameRate; return 1f / (rate > 0 ? rate : 30); } }

		/// <summary>One frame: pending level, starts, input, Update, triggers, coroutines, invokes, LateUpdate, destroys.</summary>
		internal static void Step()
		{
			float frame = FrameLength;
			Time.frames++;
			Time.real += frame;
			Time.delta = frame * Time.timeScale;
			Time.now += Time.delta;
			Input.NewFrame();
			LoadPending();
			RunStarts();
			RunMessage(Msg.Update);
			// Triggers are checked here, after Update; Unity sends trigger messages from its
			// physics step, before Update.
			RunTriggers();
			RunCoroutines();
			RunInvokes();
			RunMessage(Msg.LateUpdate);
			RunDestroys();
		}

		// Messages: found by name on the script's type or its bases, public or not.

		enum Msg { Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnTriggerEnter }

		static readonly string[] msgNames = Enum.GetNames(typeof(Msg));
		static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

		static MethodInfo Message(MonoBehaviour script, Msg msg)
		{
			var type = script.GetType();
			MethodInfo[] found;
			if (!messages.TryGetValue(type, out found))
			{
				found = new MethodInfo[msgNames.Length];
				for (int i = 0; i < found.Length; i++)
				{
					int count = i == (int)Msg.OnTriggerEnter ? 1 : 0;
					found[i] = FindMethod(type, msgNames[i], m => m.GetParameters().Length == count);
				}
				messages[type] = found;
			}
			return found[(int)msg];
		}

		internal static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> fits)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && fits(m)) return m;
			return null;
		}

		/// <summary>Calls a script's method; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(MethodInfo method, object target, object[] args)
		{
			if (method == null) return null;
			try { return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		static void Send(MonoBehaviour script, Msg msg) { Call(Message(script, msg), script, null); }

		internal static void SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			if (!go.destroyed && go.activeInHierarchy)
			{
				foreach (var c in go.components.ToArray())
				{
					var script = c as MonoBehaviour;
					if ((object)script == null || script.destroyed) continue;
					var method = FindMethod(script.GetType(), name, m => m.GetParameters().Length == (value == null ? 0 : 1))
						?? FindMethod(script.GetType(), name, m => m.GetParameters().Length <= 1);
					if (method == null) continue;
					received = true;
					var parameters = method.GetParameters();
					object arg = value;
					if (parameters.Length == 1 && arg == null && parameters[0].ParameterType.IsValueType) arg = Activator.CreateInstance(parameters[0].ParameterType);
					Call(method, script, parameters.Length == 0 ? null : new[] { arg });
				}
			}
			if (!received)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Waking and enabling.

		static bool Live(GameObject go) { return !go.isPrefab && !go.destroyed && go.activeInHierarchy; }

		internal static void Added(Component c)
		{
			var script = c as MonoBehaviour;
			if ((object)script != null)
			{
				behaviours.Add(script);
				if (suspend == 0 && Live(c.go)) Wake(script);
			}
			if (c is Collider) colliders.Add((Collider)c);
		}

		static void Wake(MonoBehaviour script)
		{
			if (!script.awoken && !script.destroyed)
			{
				script.awoken = true;
				Send(script, Msg.Awake);
			}
			Refresh(script);
		}

		/// <summary>OnEnable or OnDisable when the script's running state (awake, enabled, active) changed.</summary>
		internal static void Refresh(MonoBehaviour script)
		{
			bool run = script.awoken && script.enabledFlag && !script.destroyed && Live(script.go);
			if (run == script.running) return;
			script.running = run;
			if (run)
			{
				if (!script.started) starts.Add(script);
				Send(script, Msg.OnEnable);
			}
			else Send(script, Msg.OnDisable);
		}

		/// <summary>The object's active-in-hierarchy state changed: wake, enable or disable it and its children.</summary>
		internal static void ActivationChanged(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var script = c as MonoBehaviour;
				if ((object)script == null) continue;
				if (suspend == 0 && Live(go)) Wake(script);
				else Refresh(script);
			}
			if (!go.activeInHierarchy) StopRoutines(co => ReferenceEquals(co.owner.go, go));
			foreach (var child in go.tf.children.ToArray())
				if (child.go.activeSelfFlag) ActivationChanged(child.go);
		}

		/// <summary>Wakes, in creation order, every script on an active object that has not woken yet.</summary>
		static void WakeAll(IEnumerable<GameObject> made)
		{
			foreach (var go in made.ToArray())
				foreach (var c in go.components.ToArray())
				{
					var script = c as MonoBehaviour;
					if ((object)script != null && !script.awoken && suspend == 0 && Live(go)) Wake(script);
				}
		}

		static void Begin(MonoBehaviour script)
		{
			if (script.started || !script.running) return;
			script.started = true;
			// A Start declared as an IEnumerator only has its enumerator created and dropped here,
			// so its body never runs; Unity runs such a Start as a coroutine.
			Call(Message(script, Msg.Start), script, null);
		}

		static void RunStarts()
		{
			while (starts.Count > 0)
			{
				var batch = starts.ToArray();
				starts.Clear();
				foreach (var script in batch) Begin(script);
			}
		}

		static void RunMessage(Msg msg)
		{
			foreach (var script in behaviours.ToArray())
			{
				if (!script.running) continue;
				var method = Message(script, msg);
				if (method == null) continue;
				if (msg == Msg.LateUpdate && !script.started) continue;	// woken this frame: starts next frame
				Begin(script);
				if (script.running) Call(method, script, null);
			}
		}

		// Triggers: a collider with a rigidbody (its own or a parent's) that starts to overlap a trigger.

		static void RunTriggers()
		{
			var live = colliders.Where(c => c.enabled && !c.destroyed && Live(c.go)).ToArray();
			var now = new HashSet<long>();
			var entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (var other in live)
			{
				var body = other.attachedRigidbody;
				// Only the entering collider's side must have a rigidbody, so a trigger that has a
				// rigidbody meeting a collider without one raises nothing; Unity fires when either
				// side has one.
				if ((object)body == null) continue;
				var box = other.bounds;
				foreach (var trigger in live)
				{
					if (ReferenceEquals(trigger, other) || !trigger.isTrigger || ReferenceEquals(trigger.attachedRigidbody, body) || !box.Intersects(trigger.bounds)) continue;
					long key = ((long)other.GetInstanceID() << 32) | (uint)trigger.GetInstanceID();
					now.Add(key);
					if (!overlaps.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(other, trigger));
				}
			}
			overlaps = now;
			foreach (var pair in entered)
			{
				if (pair.Key.destroyed || pair.Value.destroyed) continue;
				foreach (var c in pair.Value.go.components.ToArray())
				{
					var script = c as MonoBehaviour;
					// Only scripts on the trigger's object get OnTriggerEnter, with the other
					// collider as the argument; Unity also notifies the other object and sends
					// OnTriggerStay and OnTriggerExit, which never come from here.
					if ((object)script != null && !script.destroyed) Call(Message(script, Msg.OnTriggerEnter), script, new object[] { pair.Key });
				}
			}
		}

		// Coroutines.

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine(owner, routine, name);
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			routines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.done) return;	// stopped while it ran
			if (!more)
			{
				co.done = true;
				routines.Remove(co);
				foreach (var waiting in routines.ToArray())
					if (!waiting.done && ReferenceEquals(waiting.wait, co)) Advance(waiting);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = Time.frameCount;
			var seconds = co.wait as WaitForSeconds;
			if (seconds != null) co.until = Time.time + seconds.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.frame) return false;
			if (co.wait is WaitForSeconds) return Time.time >= co.until;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (co.wait is AsyncOperation) return ((AsyncOperation)co.wait).isDone;
			// Any other yielded value, including null, WaitForEndOfFrame and WaitForFixedUpdate,
			// resumes on the next frame's coroutine pass; Unity resumes WaitForEndOfFrame at the
			// end of the same frame and WaitForFixedUpdate after the physics step.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (var co in routines.ToArray())
				if (!co.done && Ready(co)) Advance(co);
		}

		internal static void StopRoutines(Func<Coroutine, bool> which)
		{
			foreach (var co in routines.ToArray())
				if (which(co))
				{
					co.done = true;
					routines.Remove(co);
				}
		}

		// Invokes: by method name, on scaled time, whether the script is enabled or not.

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public MethodInfo method;
			public float time, rate;
			public bool cancelled;
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
		{
			var method = FindMethod(owner.GetType(), name, m => m.GetParameters().Length == 0);
			if (method == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (var inv in invokes.ToArray())
				if (ReferenceEquals(inv.owner, owner) && (name == null || inv.method.Name == name))
				{
					inv.cancelled = true;
					invokes.Remove(inv);
				}
		}

		static void RunInvokes()
		{
			float now = Time.time;
			foreach (var inv in invokes.OrderBy(i => i.time).ToArray())
			{
				for (int calls = 0; !inv.cancelled && inv.time <= now && calls < 100; calls++)
				{
					if (inv.rate < 0f)
					{
						inv.cancelled = true;
						invokes.Remove(inv);
					}
					else inv.time += inv.rate > 0f ? inv.rate : Time.deltaTime;
					Call(inv.method, inv.owner, null);
				}
			}
		}

		// Destroying: at the end of the frame, OnDisable then OnDestroy, children too.

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed) destroys.Add(obj);
		}

		static void RunDestroys()
		{
			while (destroys.Count > 0)
			{
				var obj = destroys[0];
				destroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject) DestroyObject((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		static void DestroyObject(GameObject root)
		{
			var tree = new List<GameObject>();
			Collect(root, tree);
			var scripts = tree.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var script in scripts)
				if (script.running)
				{
					script.running = false;
					Send(script, Msg.OnDisable);
				}
			foreach (var script in scripts)
				if (script.awoken) Send(script, Msg.OnDestroy);
			if ((object)root.tf.parentT != null) root.tf.parentT.children.Remove(root.tf);
			foreach (var go in tree)
			{
				go.destroyed = true;
				foreach (var c in go.components) Forget(c);
			}
			Compact();
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			if (go.destroyed) return;
			tree.Add(go);
			foreach (var child in go.tf.children) Collect(child.go, tree);
		}

		static void DestroyComponent(Component c)
		{
			var script = c as MonoBehaviour;
			if ((object)script != null)
			{
				if (script.running)
				{
					script.running = false;
					Send(script, Msg.OnDisable);
				}
				if (script.awoken) Send(script, Msg.OnDestroy);
			}
			c.go.components.Remove(c);
			Forget(c);
			Compact();
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			var script = c as MonoBehaviour;
			if ((object)script == null) return;
			script.running = false;
			StopRoutines(co => ReferenceEquals(co.owner, script));
			CancelInvokes(script, null);
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(script => script.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			starts.RemoveAll(script => script.destroyed);
		}

		// Instantiate: clone the hierarchy, copy the fields, point references inside it at the clones, wake it.

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).go;
			if ((object)source == null)
			{
				var copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			suspend++;
			try
			{
				var root = CloneTree(source, null, map, made);
				root.name = source.name + "(Clone)";
				root.tf.localPos = place ? position : source.tf.position;
				root.tf.localRot = place ? rotation : source.tf.rotation;
				foreach (var pair in map.ToArray())
				{
					var from = pair.Key as Component;
					if ((object)from == null || from is Transform) continue;
					var to = (Component)pair.Value;
					if (from is MonoBehaviour)
					{
						((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
						CopyFields(from, to, from.GetType(), typeof(MonoBehaviour), true, map, 0);
					}
					else
					{
						CopyFields(from, to, from.GetType(), typeof(Component), false, map, 0);
						to.Cloned();
					}
				}
			}
			finally { suspend--; }
			WakeAll(made);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			var go = new GameObject(source.name);
			made.Add(go);
			map[source] = go;
			map[source.tf] = go.tf;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			go.tf.localPos = source.tf.localPos;
			go.tf.localRot = source.tf.localRot;
			go.tf.localScl = source.tf.localScl;
			if ((object)parent != null)
			{
				go.tf.parentT = parent;
				parent.children.Add(go.tf);
			}
			foreach (var c in source.components.ToArray())
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
				Added(copy);
			}
			foreach (var child in source.tf.children.ToArray()) CloneTree(child.go, go.tf, map, made);
			return go;
		}

		/// <summary>Copies the fields declared from type down to (not including) stop: all of them, or only those Unity serializes.</summary>
		static void CopyFields(object from, object to, Type type, Type stop, bool serializedOnly, Dictionary<object, object> map, int depth)
		{
			for (var t = type; t != null && t != stop; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!serializedOnly || Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map, depth));
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			// Only public fields count; Unity also serializes private fields marked
			// SerializeField, which a clone here leaves at the values its constructor gave them.
			return f.IsPublic && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		/// <summary>An Object inside the cloned hierarchy becomes its clone; arrays, lists and serializable classes are copied.</summary>
		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			var type = value.GetType();
			if (type.IsValueType || value is string || depth > 7) return value;
			var array = value as Array;
			if (array != null)
			{
				var copy = (Array)array.Clone();
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Remap(item, map, depth + 1));
				return list;
			}
			if (!Serializable(type)) return value;
			var instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, instance, type, typeof(object), true, map, depth + 1);
			return instance;
		}

		// Scenes.

		internal static int LevelIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		static void LoadPending()
		{
			if (loads.Count > 0)
			{
				var op = loads[0];
				op.frames++;
				// A queued load finishes on its fifth LoadPending call, with progress at 0.2, 0.4,
				// 0.6, 0.8, then 1 once the level is built; in Unity the time a load takes follows
				// the scene's content, not a frame count.
				op.progressValue = Math.Min(0.9f, op.frames * 0.2f);
				if (op.frames >= 5)
				{
					loads.RemoveAt(0);
					LoadLevel(op.level);
					op.progressValue = 1f;
					op.isDoneValue = true;
				}
			}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>Destroys every root not kept (nor a prefab), builds the scene, then wakes what it made, in creation order.</summary>
		static void LoadLevel(int index)
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && (object)go.tf.parentT == null && !go.kept && !go.isPrefab) DestroyObject(go);
			Application.level = index;
			Application.levelName = scenes[index].Key;
			suspend++;
			try { scenes[index].Value(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { suspend--; }
			WakeAll(objects);
		}
	}
}
