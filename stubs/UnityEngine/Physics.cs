// Stand-in for Unity's engine, which can't be had here: an orthographic main camera and rays cast
// against box colliders, with only the members that src/ and the host call.
using System;
using System.Linq;

namespace UnityEngine;

public class Camera : Component
{
	/// <summary>
	/// Half the height of the view, in world units: this camera is orthographic.
	/// </summary>
	public float orthographicSize { get; set; } = 5;

	/// <summary>
	/// The first camera in the scene.
	/// </summary>
	public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

	/// <summary>
	/// The ray along the camera's forward axis through the point under a screen pixel; pixels run
	/// from the lower-left corner.
	/// </summary>
	public Ray ScreenPointToRay(Vector3 position)
	{
		float unitsPerPixel = orthographicSize * 2 / Screen.height;
		Quaternion rotation = transform.rotation;
		Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
		return new Ray { origin = transform.position.Plus(rotation * offset), direction = rotation * new Vector3(0, 0, 1) };
	}
}

public struct Ray
{
	internal Vector3 origin, direction;
}

public struct RaycastHit
{
	public Collider collider { get; internal set; }
}

public class Collider : Component
{
}

/// <summary>
/// A unit box under its object's transform.
/// </summary>
public class BoxCollider : Collider
{
	/// <summary>
	/// How far along the ray it enters the box, or infinity where it misses. The ray is taken into
	/// the box's own space, where the box spans -0.5 to 0.5 on each axis.
	/// </summary>
	internal float Distance(Ray ray)
	{
		Quaternion inverse = Quaternion.Inverse(transform.rotation);
		Vector3 scale = transform.localScale, origin = inverse * ray.origin.Plus(transform.position, -1), direction = inverse * ray.direction;
		float[] start = { origin.x / scale.x, origin.y / scale.y, origin.z / scale.z }, step = { direction.x / scale.x, direction.y / scale.y, direction.z / scale.z };
		float enter = 0, exit = float.PositiveInfinity;
		for (int axis = 0; axis < 3; axis++)
		{
			float near = (-0.5f - start[axis]) / step[axis], far = (0.5f - start[axis]) / step[axis];
			enter = Math.Max(enter, Math.Min(near, far));
			exit = Math.Min(exit, Math.Max(near, far));
		}
		return enter <= exit ? enter : float.PositiveInfinity;
	}
}

public static class Physics
{
	/// <summary>
	/// The nearest box collider in the scene along the ray, within maxDistance.
	/// </summary>
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		float nearest = maxDistance;
		foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
		{
			float distance = box.Distance(ray);
			if (distance <= nearest)
			{
				nearest = distance;
				hitInfo.collider = box;
			}
		}
		return hitInfo.collider != null;
	}
}
