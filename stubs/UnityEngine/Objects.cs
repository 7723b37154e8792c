// Stand-in for the Unity engine (not Unity): objects, components and transforms, with only what the
// game's scripts and the host's part use. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || !x.alive;
			bool yNull = y is null || !y.alive;
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other) { return other is Object o && this == o; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Here only a GameObject can be cloned, and the rotation argument is ignored. Unity also
		/// clones a component on its own and applies the given rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Clone(null, copies);
			foreach (Component component in copies.Values.OfType<Component>())
			{
				component.Remap(copies);
			}
			copy.transform.position = position;
			EngineHost.Awaken(copy);
			return copy;
		}

		/// <summary>
		/// Here destruction happens at once: the object is detached from its parent and removed
		/// along with its children. Unity delays the actual destruction until after the current
		/// update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				go.transform.parent = null;
				go.Remove();
			}
			else if (obj is Component component)
			{
				component.owner.components.Remove(component);
			}
		}

		/// <summary>
		/// This stub marks the root of the whole hierarchy as kept. Unity accepts only a root
		/// object, or a component on one.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).owner;
			go.root.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.inScene)
				{
					foreach (Component component in go.components)
					{
						if (type.IsInstanceOfType(component))
						{
							return component;
						}
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { owner = this });
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		internal GameObject root { get { return transform.parent is null ? this : transform.parent.gameObject.root; } }

		internal bool isPrefab { get { return prefab || (transform.parent is not null && transform.parent.gameObject.isPrefab); } }

		// Active, not a prefab and not destroyed: what scenes update and FindObjectOfType sees.
		internal bool inScene { get { return !destroyed && !isPrefab && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
			{
				EngineHost.Awaken(this);
			}
			else
			{
				EngineHost.pending.RemoveAll(p => p.routine != null && !p.owner.gameObject.activeInHierarchy);
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { owner = this };
			components.Add(component);
			EngineHost.Awaken(this);
			return component;
		}

		// Calls the named method on every script of this object, as Unity's messages and NGUI's clicks do.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = EngineHost.FindMethod(component.GetType(), methodName);
				if (method != null)
				{
					received = true;
					EngineHost.Call(component, method);
				}
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void Remove()
		{
			destroyed = true;
			EngineHost.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name);
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components.Skip(1))
			{
				copy.components.Add(component.CopyTo(copy));
				copies[component] = copy.components.Last();
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal override bool alive { get { return !destroyed && !owner.destroyed; } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		internal Component CopyTo(GameObject copy)
		{
			Component component = (Component)MemberwiseClone();
			component.owner = copy;
			component.awoken = component.started = false;
			return component;
		}

		// References into the copied hierarchy point at the copies, as with Unity's Instantiate.
		internal void Remap(Dictionary<Object, Object> copies)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object copy;
					if (field.GetValue(this) is Object value && copies.TryGetValue(value, out copy))
					{
						field.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartRoutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
			if (method == null || method.ReturnType != typeof(IEnumerator))
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return;
			}
			StartCoroutine((IEnumerator)EngineHost.Call(this, method));
		}

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			EngineHost.pending.Add(new EngineHost.Pending { owner = this, method = method, resumeAt = EngineHost.time + time, frame = EngineHost.frameCount });
		}
	}

	public enum Space { World, Self }

	// Positions add up along the parents; the parents' rotation and scale are left out.
	public sealed class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 eulerAngles { get; set; }

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }

		/// <summary>
		/// relativeTo is ignored here, and the angles are simply added to the stored Euler angles.
		/// Unity rotates about local or world axes depending on it.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}
	}
}
