// Stand-in for the Unity engine (not Unity's code): the base of every engine object, with Unity's
// rule that a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool keepOnLoad;

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Destruction happens at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			Engine.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			(c != null ? c.gameObject : (GameObject)target).keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				Component c = go.activeInHierarchy ? go.GetComponent(type) : null;
				if (c != null) {
					return c;
				}
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>
		/// Copies the object's GameObject with its children and components; fields that point into
		/// the original tree point into the copy. Awake runs on the copy at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c == null) {
					continue;
				}
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(c) as Object;
						if (!ReferenceEquals(v, null) && map.ContainsKey(v)) {
							f.SetValue(c, map[v]);
						}
					}
				}
			}
			copy.transform.position = position;
			Engine.AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.components.Clear();
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			foreach (Component c in source.components) {
				Component cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) {
					mb.awoken = mb.started = false;
				}
			}
			copy.transform = (Transform)map[source.transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentT = null;
			copy.transform.parent = parent;
			if (parent != null) {
				copy.transform.localPosition = source.transform.localPosition;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}
}
