// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): just the members the game's scripts and the example call,
// written from those callers. The engine itself is not here; Engine.cs runs the scene plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		/// <summary>Removes an object (with its children) or one component at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform transformRef;
		internal bool inScene;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Created(this);
		}

		internal GameObject() { }

		public Transform transform { get { return transformRef; } }
		public GameObject gameObject { get { return this; } }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			if (c is Transform t) transformRef = t;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (inScene && !Engine.loading) c.Awaken();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transformRef.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>First object in the scene with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.scene) if (go.name == name) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(go => go.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transformRef; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

		/// <summary>The engine's wake-up when the object enters the scene.</summary>
		internal virtual void Awaken() { }

		/// <summary>Clears run-time state on a fresh copy made by Instantiate.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		internal override void Awaken()
		{
			if (awoken) return;
			awoken = true;
			Engine.Send(this, "Awake");
		}

		internal override void OnCloned() { awoken = false; started = false; }
	}

	public sealed class Transform : Component
	{
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>World position: the parents' positions plus this local one (no rotation or scale).</summary>
		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
			set { localPosition = parentRef == null ? value : value - parentRef.position; }
		}

		/// <summary>Setting the parent keeps the local position.</summary>
		public Transform parent
		{
			get { return parentRef; }
			set
			{
				if (parentRef != null) parentRef.children.Remove(this);
				parentRef = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void Translate(Vector3 translation) { localPosition += translation; }

		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
	}
}
