// Stand-in for Unity 4's UnityEngine (engine not rebuilt): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// Unity's null: a destroyed object equals null
		public static bool operator ==(Object x, Object y) {
			if ((object)x == null) return (object)y == null || y.destroyed;
			if ((object)y == null) return x.destroyed;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => exists != null;
		public override bool Equals(object other) => this == other as Object;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// With no delay the object is marked destroyed at once, so it compares equal to null on
		/// the very next line. Unity destroys it only after the current Update loop, leaving it
		/// usable until then.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) {
			if (t > 0f) Engine.After(t, () => Destroy(obj));
			else obj?.Kill();
		}
		internal virtual void Kill() { destroyed = true; }

		/// <summary>
		/// Any object is marked, child or root; Unity applies this only to root objects and warns
		/// otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keep = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy && go.GetComponent(type) is Component c) return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Created(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; if (value) Engine.AwakeAll(); }

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Added(b);
			return c;
		}

		public Collider collider => GetComponent<Collider>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();

		// calls the method on every MonoBehaviour of an active object, public or not
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour b && Engine.Method(b.GetType(), methodName, value == null ? 0 : 1) is MethodInfo m) {
						received = true;
						Engine.Call(b, m, value);
					}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.Objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal override void Kill() {
			if (destroyed) return;
			destroyed = true;
			foreach (Transform child in transform) child.gameObject.Kill();
			foreach (Component c in components) c.destroyed = true;
			transform.parent = null;
			Engine.Forget(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Collider collider => gameObject.collider;
		public Collider2D collider2D => gameObject.collider2D;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		internal override void Kill() { destroyed = true; gameObject.components.Remove(this); }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) {
			MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, m, value), methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
		public void Invoke(string methodName, float time) => Engine.After(time, () => {
			if (this != null && Engine.Method(GetType(), methodName, 0) is MethodInfo m) Engine.Call(this, m, null);
		});
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		// no rotation or scale: world = parent's world + local
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		public Transform parent { get => parentTransform; set => SetParent(value); }
		public void SetParent(Transform parent, bool worldPositionStays = true) {
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only a direct child whose name matches exactly is found. Unity's Transform.Find also
		/// takes a slash-separated path such as "a/b" and follows it down, which this stub does
		/// not.
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
