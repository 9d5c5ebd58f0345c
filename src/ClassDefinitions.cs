/*
 * Shared enums for difficulty and rotation, plus a value struct holding one rotation's axis, kind,
 * direction, piece location and completion flag, with a multi-line text dump.
 */
using UnityEngine;
using System;

public enum EDifficulty 
{
	Easy,
	Medium,
	Difficult
}
public enum ERotationDirection
{
	Up	   = 0,
	Down   = 1,
	Left   = 2,
	Right  = 3,
	/// <summary>
	/// None is 20, outside the 0–3 range of the four real directions.
	/// </summary>
	None   = 20
}

public enum ERotationType
{
	CubeRotation	= 0,
	LaneRotation	= 1
}

public struct SRotationData
{
	public bool				    IsRotationComplete;
	public Vector3			    AxisOfRotation;
	public ERotationType	    TypeOfRotation;
	public ERotationDirection   DirectionOfRotation;
	public Vector3			    RotationPieceLocation;

	public override string ToString ()
	{
		// The dump opens with a dashed separator line and has no trailing newline.
		string result = string.Empty;
		result += "------------------------------" + Environment.NewLine;
		result += "IsRotationComplete: " + IsRotationComplete + Environment.NewLine;
		result += "AxisOfRotation: " + AxisOfRotation + Environment.NewLine;
		result += "TypeOfRotation: " + TypeOfRotation + Environment.NewLine;
		result += "DirectionOfRotation: " + DirectionOfRotation + Environment.NewLine;
		result += "RotationPieceLocation: " + RotationPieceLocation;
		return result;
	}
}
