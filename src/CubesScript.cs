using UnityEngine;

/// <summary>
/// Sits on every cube. RubicsCube writes the slot the cube started in, and compares against it to
/// detect a solve.
/// </summary>
public class CubesScript : MonoBehaviour
{
	public Vector3 _thisCubeLocation;
}
