// The short host that does the Unity player's part for RubicsCube: it builds the scene that a Unity
// user builds in the editor, sets the inspector fields, plays frames and turns drags into mouse
// input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// 50 frames a second, so that even at the top RotationSpeed a quarter turn takes several frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	/// <summary>
	/// Builds the scene from empty, and sets RubicsCube's public fields from Name=Value arguments as
	/// the inspector would: a face image from its file, a number kept within its [Range].
	/// </summary>
	public static RubicsCube Build(string[] args)
	{
		foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
			Object.Destroy(gameObject);
		Screen.width = 800;
		Screen.height = 600;
		Time.deltaTime = FrameTime;

		GameObject root = new GameObject("RubicsCube");
		GameObject template = new GameObject("Cubes");
		template.AddComponent<Renderer>();
		template.AddComponent<BoxCollider>();
		template.AddComponent<CubesScript>();
		template.transform.parent = root.transform;
		new GameObject("RotationHolder").transform.parent = root.transform;
		new GameObject("Main Camera").AddComponent<Camera>();
		RubicsCube cube = root.AddComponent<RubicsCube>();

		foreach (string arg in args)
		{
			string[] pair = arg.Split('=', 2);
			FieldInfo field = typeof(RubicsCube).GetField(pair[0]) ?? throw new ArgumentException("RubicsCube has no field " + pair[0]);
			field.SetValue(cube, Value(field, pair[1]));
		}
		return cube;
	}

	private static object Value(FieldInfo field, string text)
	{
		if (field.FieldType == typeof(Texture2D))
		{
			Texture2D image = new Texture2D(2, 2);
			image.LoadImage(File.ReadAllBytes(text));
			return image;
		}
		if (field.FieldType.IsEnum)
			return Enum.Parse(field.FieldType, text);

		float number = float.Parse(text, CultureInfo.InvariantCulture);
		RangeAttribute range = field.GetCustomAttribute<RangeAttribute>();
		return Convert.ChangeType(range == null ? number : Math.Clamp(number, range.min, range.max), field.FieldType);
	}

	/// <summary>
	/// Places the main camera in front of the grid, centred on it, with the grid's width as its
	/// orthographicSize, then starts the cube.
	/// </summary>
	public static void Start(RubicsCube cube)
	{
		float step = cube.RubicsCubeScale * 1.03f, centre = step * (cube.RubicsCubeSize - 1) / 2, width = 2 * centre + cube.RubicsCubeScale;
		Camera.main.transform.position = new Vector3(centre, centre, -width);
		Camera.main.orthographicSize = width;
		cube.Start();
	}

	/// <summary>
	/// A right-button drag in screen pixels: one frame with the button going down at (x1, y1), one
	/// with it going up at (x2, y2).
	/// </summary>
	public static void Drag(RubicsCube cube, float x1, float y1, float x2, float y2)
	{
		Frame(cube, 1, -1, new Vector3(x1, y1, 0));
		Frame(cube, -1, 1, new Vector3(x2, y2, 0));
	}

	/// <summary>
	/// Plays frames until one in which no cube moves, so that every queued turn has played out.
	/// </summary>
	public static void Settle(RubicsCube cube)
	{
		while (Frame(cube, -1, -1, Input.mousePosition))
		{
		}
	}

	/// <summary>
	/// Plays one frame with the given mouse buttons going down and up, or -1, and says whether any
	/// cube moved in it.
	/// </summary>
	private static bool Frame(RubicsCube cube, int down, int up, Vector3 mousePosition)
	{
		Vector3[] before = Cubes().Select(c => c.transform.position).ToArray();
		Input.SetMouseButtons(down, up);
		Input.mousePosition = mousePosition;
		cube.Update();
		return !Cubes().Select(c => c.transform.position).SequenceEqual(before);
	}

	public static CubesScript[] Cubes()
	{
		return Object.FindObjectsOfType<CubesScript>();
	}

	/// <summary>
	/// A line a cube, sorted by name: its name, its position, the slot it started in, and its
	/// texture's size where it has one.
	/// </summary>
	public static string[] Lines()
	{
		return Cubes().OrderBy(c => c.name, StringComparer.Ordinal).Select(c =>
		{
			Texture texture = c.gameObject.renderer.material.mainTexture;
			return c.name + " at " + c.transform.position + " started at " + c._thisCubeLocation + (texture ? " texture " + texture.width + "x" + texture.height : "");
		}).ToArray();
	}
}
