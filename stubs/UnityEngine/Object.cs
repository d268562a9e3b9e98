// Stand-in for the Unity engine (not Unity itself): objects, components and messages, with only
// the members that src/, the example and the tests call, keeping the Unity rules they rely on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		// A destroyed object compares equal to null and is false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { if (o) Player.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { if (o) o.Kill(); }
		/// <summary>
		/// An empty body here, whereas Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }
		/// <summary>
		/// Only a GameObject can be copied in this stub; any other Object throws
		/// InvalidCastException, whereas Unity also copies components and other assets.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(); }
		internal virtual void Kill() { destroyed = true; }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in GameObject.Live())
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			}
			var typed = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), typed, found.Count);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal static List<GameObject> Live() { return scene.FindAll(g => g.activeInHierarchy); }
		List<GameObject> Children() { return scene.FindAll(g => ReferenceEquals(g.transform.parent, transform)); }

		public static GameObject Find(string name) { return Live().Find(g => g.name == name); }

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		// Awake runs once, when a component's object is active in the scene.
		void Wake()
		{
			foreach (var c in components.ToArray())
				if (!asset && !c.awoken && c && activeInHierarchy)
				{
					c.awoken = true;
					Player.Call(c, "Awake");
				}
			foreach (var child in Children()) child.Wake();
		}

		public T AddComponent<T>() where T : Component
		{
			Screen.constructing = true;
			T c;
			try { c = (T)Activator.CreateInstance(typeof(T), true); }
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
			finally { Screen.constructing = false; }
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Wake();
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T && c) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.FindAll(c => c is T && c).ConvertAll(c => (T)(object)c).ToArray(); }

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray()) if (c is MonoBehaviour && c) received |= Player.Send(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			SendMessage(method, value, options);
			foreach (var child in Children()) if (child.activeInHierarchy) child.BroadcastMessage(method, value, options);
		}

		// Instantiate: a copy with its components' fields, woken when active.
		internal GameObject Clone()
		{
			var copy = new GameObject(name + "(Clone)") { activeSelf = false };
			foreach (var c in components) if (c) copy.Attach(c.Copy());
			copy.SetActive(activeSelf);
			return copy;
		}

		internal override void Kill()
		{
			foreach (var child in Children()) child.Kill();
			base.Kill();
			transform.destroyed = true;
			foreach (var c in components) c.destroyed = true;
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it sends no OnEnable or OnDisable, as Unity
		/// would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
