using UnityEngine;
using Xunit;

public class TextureTests
{
	/// <summary>
	/// A face image whose every pixel tells its face and its place: (face, x, y, 1).
	/// </summary>
	private static Texture2D Face(int face, int width, int height)
	{
		Texture2D image = new Texture2D(width, height);
		for (int x = 0; x < width; x++)
			for (int y = 0; y < height; y++)
				image.SetPixel(x, y, new Color(face, x, y, 1));
		return image;
	}

	/// <summary>
	/// Front 0, Back 1, Top 2, Bottom 3, Left 4, Right 5; the front one is wider than it is high.
	/// </summary>
	private static RubicsCube WithFaces(bool all)
	{
		RubicsCube cube = Host.Build(new string[0]);
		cube.FrontImage = Face(0, 12, 9);
		cube.BackImage = Face(1, 9, 9);
		cube.TopImage = Face(2, 9, 9);
		cube.BottomImage = Face(3, 9, 9);
		cube.LeftImage = Face(4, 9, 9);
		cube.RightImage = all ? Face(5, 9, 9) : null;
		Host.Start(cube);
		return cube;
	}

	[Fact]
	public void EachCubeGetsAStripOfSixTilesFromTheFaceImages()
	{
		WithFaces(true);
		foreach (CubesScript c in Host.Cubes())
		{
			// The cube that starts in _cubes[j, i, k] gets, in strip order, tiles of the Back, Top,
			// Front, Bottom, Right and Left images, each as {face, row, column}: the front image is
			// cropped to its lower-left 9 × 9 and cut into 3 × 3 tiles.
			int j = (int)c._thisCubeLocation.x, i = (int)c._thisCubeLocation.y, l = 2 - (int)c._thisCubeLocation.z;
			int[][] tiles = { new[] { 1, j, l }, new[] { 2, 2 - i, l }, new[] { 0, j, l }, new[] { 3, 2 - i, l }, new[] { 5, j, 2 - i }, new[] { 4, j, i } };
			Texture2D strip = (Texture2D)c.gameObject.renderer.material.mainTexture;
			Assert.Equal(18, strip.width);
			Assert.Equal(3, strip.height);
			for (int n = 0; n < 6; n++)
				for (int x = 0; x < 3; x++)
					for (int y = 0; y < 3; y++)
						Assert.Equal(new Color(tiles[n][0], x + 3 * tiles[n][2], y + 3 * tiles[n][1], 1), strip.GetPixel(3 * n + x, y));
		}
	}

	[Fact]
	public void WithAFaceImageMissingNoCubeGetsATexture()
	{
		WithFaces(false);
		Assert.All(Host.Cubes(), c => Assert.Null(c.gameObject.renderer.material.mainTexture));
	}
}
