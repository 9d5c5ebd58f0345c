// Stand-in for Unity's engine, which can't be had here: the scene's objects, their components and
// the transform hierarchy, with only the members that src/ and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	/// <summary>
	/// Every GameObject in the scene, in the order it was made.
	/// </summary>
	internal static readonly List<GameObject> Scene = new List<GameObject>();
	internal bool _destroyed;

	public virtual string name { get; set; }

	public static implicit operator bool(Object o)
	{
		return o != null && !o._destroyed;
	}

	/// <summary>
	/// Clones a GameObject with copies of its components, at the original's world pose and local
	/// scale, with no parent.
	/// </summary>
	public static Object Instantiate(Object original)
	{
		GameObject source = (GameObject)original;
		GameObject clone = new GameObject(source.name + "(Clone)");
		clone.transform.position = source.transform.position;
		clone.transform.rotation = source.transform.rotation;
		clone.transform.localScale = source.transform.localScale;
		foreach (Component component in source._components.Skip(1))
			clone._components.Add(component.CloneTo(clone));
		return clone;
	}

	/// <summary>
	/// Takes a GameObject and its children out of the scene and out of its parent's children.
	/// </summary>
	public static void Destroy(Object obj)
	{
		GameObject gameObject = (GameObject)obj;
		foreach (Transform child in gameObject.transform._children.ToArray())
			Destroy(child.gameObject);
		gameObject.transform.parent = null;
		Scene.Remove(gameObject);
		gameObject._destroyed = true;
		gameObject._components.ForEach(component => component._destroyed = true);
	}

	public static T[] FindObjectsOfType<T>() where T : Object
	{
		return Scene.SelectMany(gameObject => gameObject._components.Prepend<Object>(gameObject)).OfType<T>().ToArray();
	}
}

public sealed class GameObject : Object
{
	/// <summary>
	/// The Transform comes first.
	/// </summary>
	internal readonly List<Component> _components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		AddComponent<Transform>();
		Scene.Add(this);
	}

	public Transform transform { get { return (Transform)_components[0]; } }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public T AddComponent<T>() where T : Component
	{
		T component = (T)Activator.CreateInstance(typeof(T));
		component.gameObject = this;
		_components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : Component
	{
		return _components.OfType<T>().FirstOrDefault();
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }

	public Transform transform { get { return gameObject.transform; } }

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	public T GetComponent<T>() where T : Component
	{
		return gameObject.GetComponent<T>();
	}

	/// <summary>
	/// This component's copy for a clone of its GameObject, with its fields copied.
	/// </summary>
	internal virtual Component CloneTo(GameObject clone)
	{
		Component copy = (Component)MemberwiseClone();
		copy.gameObject = clone;
		return copy;
	}
}

public class MonoBehaviour : Component
{
}

/// <summary>
/// Position and rotation are kept relative to the parent, so children follow it. Scale is the
/// object's own and is not passed on: every parent in the scene has a scale of one.
/// </summary>
public sealed class Transform : Component
{
	internal readonly List<Transform> _children = new List<Transform>();
	private Transform _parent;
	private Vector3 _localPosition;
	private Quaternion _localRotation = Quaternion.identity;

	public Vector3 position
	{
		get { return _parent == null ? _localPosition : _parent.position.Plus(_parent.rotation * _localPosition); }
		set { _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value.Plus(_parent.position, -1); }
	}

	internal Quaternion rotation
	{
		get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
		set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
	}

	public Vector3 localScale { internal get; set; } = new Vector3(1, 1, 1);

	/// <summary>
	/// Unity's order: about z, then x, then y.
	/// </summary>
	public Vector3 eulerAngles
	{
		set { rotation = Quaternion.AngleAxis(value.y, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(value.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(value.z, new Vector3(0, 0, 1)); }
	}

	/// <summary>
	/// The child keeps its world position and rotation.
	/// </summary>
	public Transform parent
	{
		set
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = value;
			if (value != null)
				value._children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}
	}

	public Transform FindChild(string name)
	{
		return _children.FirstOrDefault(child => child.name == name);
	}

	/// <summary>
	/// Turns about an axis in local space, by degrees.
	/// </summary>
	public void Rotate(Vector3 axis, float angle)
	{
		_localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
	}
}
