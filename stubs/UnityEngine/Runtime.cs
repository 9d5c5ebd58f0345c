// Stand-in for Unity's engine, which can't be had here: the input, screen, time and log that the
// Unity player keeps. The host sets them each frame.
using System;

namespace UnityEngine;

public static class Input
{
	private static int _buttonDown = -1, _buttonUp = -1;

	public static Vector3 mousePosition { get; set; }

	/// <summary>
	/// True only in the frame in which the button went down.
	/// </summary>
	public static bool GetMouseButtonDown(int button)
	{
		return button == _buttonDown;
	}

	public static bool GetMouseButtonUp(int button)
	{
		return button == _buttonUp;
	}

	/// <summary>
	/// For the host, before each frame: the button that goes down and the one that goes up in it,
	/// or -1 for none.
	/// </summary>
	public static void SetMouseButtons(int down, int up)
	{
		_buttonDown = down;
		_buttonUp = up;
	}
}

public static class Screen
{
	public static int width { get; set; }
	public static int height { get; set; }
}

public static class Time
{
	public static float deltaTime { get; set; }
}

public static class Debug
{
	public static void LogWarning(object message)
	{
		Console.WriteLine(message);
	}
}

/// <summary>
/// The inspector's slider ends for a number field.
/// </summary>
public class RangeAttribute : Attribute
{
	public readonly float min, max;

	public RangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
