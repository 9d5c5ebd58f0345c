// Stand-in for Unity's engine, which can't be had here: renderers, materials and textures, with
// real pixels in memory and nothing drawn.
using StbImageSharp;

namespace UnityEngine;

public class Renderer : Component
{
	public Material material { get; private set; } = new Material();

	/// <summary>
	/// A unit cube under the transform: its size is the scale.
	/// </summary>
	public Bounds bounds { get { return new Bounds { size = transform.localScale }; } }

	/// <summary>
	/// A clone's renderer gets its own material.
	/// </summary>
	internal override Component CloneTo(GameObject clone)
	{
		Renderer copy = (Renderer)base.CloneTo(clone);
		copy.material = new Material { mainTexture = material.mainTexture };
		return copy;
	}
}

public class Material : Object
{
	public Texture mainTexture { get; set; }
}

public class Texture : Object
{
	public int width { get; protected set; }
	public int height { get; protected set; }
}

/// <summary>
/// Pixels run from the lower-left corner, row by row.
/// </summary>
public class Texture2D : Texture
{
	private Color[] _pixels;

	public Texture2D(int width, int height)
	{
		this.width = width;
		this.height = height;
		_pixels = new Color[width * height];
	}

	public Color GetPixel(int x, int y)
	{
		return _pixels[Index(x, y)];
	}

	public void SetPixel(int x, int y, Color color)
	{
		_pixels[Index(x, y)] = color;
	}

	/// <summary>
	/// The pixels already live in memory, so there is nothing to upload.
	/// </summary>
	public void Apply()
	{
	}

	/// <summary>
	/// Decodes a PNG or JPEG file's bytes into this texture, with the image's bottom row as row 0.
	/// </summary>
	public bool LoadImage(byte[] data)
	{
		ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
		width = image.Width;
		height = image.Height;
		_pixels = new Color[width * height];
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
			{
				int at = ((height - 1 - y) * width + x) * 4;
				_pixels[y * width + x] = new Color(image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f);
			}
		return true;
	}

	/// <summary>
	/// Outside the texture it repeats, as with Unity's default wrap mode.
	/// </summary>
	private int Index(int x, int y)
	{
		return (y % height + height) % height * width + (x % width + width) % width;
	}
}
