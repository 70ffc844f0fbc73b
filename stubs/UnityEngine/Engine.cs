// Stand-in for the Unity engine (not the engine itself): the frame loop, messages, coroutines, scene loads, the plain
// trigger and contact rules, and the host's side (register and load scenes, step frames, click) for play/ and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static bool Quit;

		internal class Invoke { internal MonoBehaviour owner; internal string method; internal float next, rate; }
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static int pendingLevel = -1;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frame;

		// A new run of the game: every object is gone, time, input, the random seed and the prefs file start over.
		public static void Reset(string prefsPath)
		{
			foreach (GameObject g in Objects.ToArray())
				DestroyNow(g);
			destroys.Clear(); invokes.Clear(); coroutines.Clear(); touching.Clear();
			pendingLevel = -1;
			Quit = false;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.SetButton(false);
			Input.EndFrame();
			Random.rng = new System.Random(1);
			PlayerPrefs.path = prefsPath;
			PlayerPrefs.values = null;
		}

		// Removes what is not kept, builds the level's scene, wakes it and tells every object.
		public static void LoadLevel(int level)
		{
			foreach (GameObject g in Objects.ToArray())
				if (!g.transform.root.gameObject.kept)
					DestroyNow(g);
			Application.loadedLevel = level;
			building = true;
			Scenes[level]();
			building = false;
			foreach (GameObject g in Objects.ToArray())
				Wake(g);
			Send("OnLevelWasLoaded", level);
			FlushDestroys();
		}

		public static void Frame()
		{
			float dt = Time.fixedDeltaTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			StartAll();
			if (dt > 0)
			{
				Send("FixedUpdate");
				Step(dt);
			}
			Send("Update");
			foreach (Invoke inv in invokes.ToArray())
				if (inv.owner.destroyed)
					invokes.Remove(inv);
				else if (Time.time >= inv.next)
				{
					inv.next += inv.rate;
					Call(inv.owner, inv.method);
				}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.destroyed)
					coroutines.Remove(co);
				else if (co.frame < frame && Time.time >= co.resumeAt)
					Advance(co);
			Send("OnGUI");
			Input.EndFrame();
			FlushDestroys();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
			frame++;
		}

		static void StartAll()
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.awoken && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		// What the engine's input does when an object is clicked (input comes after Start).
		public static void Click(GameObject go)
		{
			StartAll();
			SendTo(go, "OnMouseDown");
			SendTo(go, "OnMouseUp");
			Button button = go.GetComponent<Button>();
			if (!(button is null) && button.enabled)
				Guard(button.onClick.Invoke);
		}

		public static T Prefab<T>(T obj) where T : Object
		{
			foreach (GameObject g in Tree(GameObjectOf(obj)))
			{
				g.prefab = true;
				Objects.Remove(g);
			}
			return obj;
		}

		internal static GameObject GameObjectOf(Object obj)
		{
			return obj as GameObject ?? ((Component)obj).gameObject;
		}

		static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			foreach (Transform child in root.transform)
				all.AddRange(Tree(child.gameObject));
			return all;
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (GameObject g in Tree(go))
				Wake(g);
		}

		internal static void Wake(GameObject g)
		{
			if (building || g.prefab || g.destroyed || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
		}

		// Copies the whole hierarchy with its components; script fields that point into it point into the copy.
		internal static T Clone<T>(T original, Vector3? position) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(GameObjectOf(original), null, map);
			copy.name += "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is MonoBehaviour from))
					continue;
				MonoBehaviour to = (MonoBehaviour)pair.Value;
				to.enabled = from.enabled;
				foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
					{
						object value = f.GetValue(from);
						if (value is Object o && map.TryGetValue(o, out Object mapped))
							value = mapped;
						f.SetValue(to, value);
					}
			}
			AwakeAll(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, active = src.active };
			g.transform.parent = parent;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localScale = src.transform.localScale;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform))
				{
					Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in src.transform)
				CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static void FlushDestroys()
		{
			foreach ((Object obj, float at) d in destroys.ToArray())
				if (d.at <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject g)
			{
				foreach (GameObject part in Tree(g))
				{
					part.destroyed = true;
					foreach (Component c in part.components)
						c.destroyed = true;
					Objects.Remove(part);
				}
				g.transform.parent = null;
			}
			else
			{
				obj.destroyed = true;
				if (obj is Component c)
					c.gameObject.components.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			return co;
		}

		// Runs the routine to its next yield: null or a number waits a frame, WaitForSeconds waits scaled time.
		static void Advance(Coroutine co)
		{
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			coroutines.Remove(co);
			if (!more)
				return;
			co.frame = frame;
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			coroutines.Add(co);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour mb && mb.enabled)
							all.Add(mb);
			return all;
		}

		internal static void Send(string message, params object[] args)
		{
			foreach (GameObject g in Objects.ToArray())
				SendTo(g, message, args);
		}

		static void SendTo(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && go.activeInHierarchy)
					Call(mb, message, args);
		}

		// Calls a script's method by name, private ones included; an exception is logged and the frame goes on.
		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m is null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				methods[(type, name)] = m;
			}
			object result = null;
			if (!(m is null))
				Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args));
			return result;
		}

		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Console.Error.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split('\n')[0]);
			}
		}

		// Bodies move by their velocity; gravity and forces change only bodies that are not kinematic.
		static void Step(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject g in Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D col && col.enabled && col.HasBox)
							colliders.Add(col);
						else if (c is Rigidbody2D body)
							bodies.Add(body);
			foreach (Rigidbody2D body in bodies)
			{
				if (!body.isKinematic)
				{
					body.velocity += (new Vector2(0, -9.81f * body.gravityScale) + body.force / body.mass) * dt;
					body.angularVelocity += body.torque / body.mass * dt;
				}
				body.force = Vector2.zero;
				body.torque = 0;
				Collider2D own = body.GetComponent<Collider2D>();
				bool solid = !(own is null) && own.enabled && !own.isTrigger && own.HasBox;
				float oldBottom = solid ? own.bounds.min.y : 0;
				body.transform.position += (Vector3)(body.velocity * dt);
				if (solid)
					Land(body, own.bounds, oldBottom, colliders);
			}
			Triggers(colliders);
		}

		// The one contact rule: a body is set on the top (at its x) of a solid collider that has no body when its new
		// bottom is below that top and the top is no higher than its old bottom plus a step of half its height.
		static void Land(Rigidbody2D body, Bounds box, float oldBottom, List<Collider2D> colliders)
		{
			float top = float.MinValue;
			foreach (Collider2D c in colliders)
			{
				if (c.isTrigger || !(c.attachedRigidbody is null))
					continue;
				float t = c.TopAt(box);
				if (box.min.y < t && t <= oldBottom + box.size.y / 2)
					top = Math.Max(top, t);
			}
			if (top > float.MinValue)
			{
				body.transform.position += new Vector3(0, top - box.min.y, 0);
				body.velocity = new Vector2(body.velocity.x, 0);
			}
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		// A pair hears of it when the boxes overlap, one is a trigger and one has a body (on its object or a parent).
		static void Triggers(List<Collider2D> colliders)
		{
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i].bounds, colliders[j].bounds)
						&& !(colliders[i].attachedRigidbody is null && colliders[j].attachedRigidbody is null))
						now.Add((colliders[i], colliders[j]));
			foreach ((Collider2D a, Collider2D b) pair in now)
				if (Live(pair.a) && Live(pair.b))
					Touch(touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair.a, pair.b);
			foreach ((Collider2D a, Collider2D b) pair in touching)
				if (!now.Contains(pair) && !pair.a.destroyed && !pair.b.destroyed)
					Touch("OnTriggerExit2D", pair.a, pair.b);
			touching = now;
		}

		static bool Live(Collider2D c)
		{
			return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		}

		// Both objects hear of it, and so does the object of the body a collider belongs to.
		static void Touch(string message, Collider2D a, Collider2D b)
		{
			foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
			{
				SendTo(self.gameObject, message, other);
				Rigidbody2D body = self.attachedRigidbody;
				if (!(body is null) && body.gameObject != self.gameObject)
					SendTo(body.gameObject, message, other);
			}
		}

		// The ray with no x/y direction picks the first collider under its origin (a polygon only inside its outline).
		internal static Collider2D Pick(Vector2 point)
		{
			foreach (GameObject g in Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D col && col.enabled && col.HasBox && col.Contains(point))
							return col;
			return null;
		}
	}
}
