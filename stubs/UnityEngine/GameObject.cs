// Stand-in for the Unity engine (not Unity's code): game objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
		/// affected scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building) {
				Engine.AwakeTree(this);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>Calls the named method on every script of this object, public or not.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call((MonoBehaviour)c, methodName);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Positions are world positions made of the parents' offsets; no rotation or scale.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 world = position;
				if (parentT != null) {
					parentT.children.Remove(this);
				}
				parentT = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			foreach (Transform t in children) {
				if (t.gameObject.name == name) {
					return t;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
