/*
 * Checks, through the host, what RubicsCube.Start sets up: the grid of cubes with their names and
 * places for a given size and scale, a shuffle queued by ShufflingDifficulty that plays out in
 * spite of drags, and the text of SRotationData's ToString. Each test rebuilds the shared static
 * scene with Host.Build, and Queued reads the private queue by its field name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	/// <summary>
	/// The turns that RubicsCube has queued and not yet begun.
	/// </summary>
	internal static Queue<SRotationData> Queued(RubicsCube cube)
	{
		return (Queue<SRotationData>)typeof(RubicsCube).GetField("_rotationQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cube);
	}

	internal static void AssertNear(Vector3 expected, Vector3 actual, string what)
	{
		// Each axis may be off by up to 0.001, which leaves room for float rounding.
		Assert.True(Math.Abs(expected.x - actual.x) < 1e-3 && Math.Abs(expected.y - actual.y) < 1e-3 && Math.Abs(expected.z - actual.z) < 1e-3, what + " is at " + actual + ", not " + expected);
	}

	[Fact]
	public void StartBuildsTheGridAtTheGivenSizeAndScale()
	{
		RubicsCube cube = Host.Build(new[] { "RubicsCubeSize=4", "RubicsCubeScale=0.5" });
		Host.Start(cube);

		CubesScript[] cubes = Host.Cubes();
		// 64 is 4 × 4 × 4, and comparing the count of distinct names with the total shows that no
		// two cubes share a name.
		Assert.Equal(64, cubes.Select(c => c.name).Distinct().Count());
		Assert.Equal(64, cubes.Length);
		foreach (CubesScript c in cubes)
		{
			Vector3 slot = c._thisCubeLocation;
			Assert.Equal("Cube_" + (slot.x + 1) + "_" + (slot.y + 1) + "_" + (slot.z + 1), c.name);
			// One step is 0.5 × 1.03 = 0.515, and slot (x, y, z) sits at world (z, x, y) steps, so
			// slot (3, 0, 1) sits at (0.515, 1.545, 0).
			AssertNear(new Vector3(slot.z * 0.515f, slot.x * 0.515f, slot.y * 0.515f), c.transform.position, c.name);
		}

		Host.Settle(cube);
		// Once settled, the holder sits at the grid's centre, which is 0.515 × 3 / 2 = 0.7725 on
		// each axis.
		AssertNear(new Vector3(0.7725f, 0.7725f, 0.7725f), cube.transform.FindChild("RotationHolder").position, "the rotation holder");
	}

	[Theory]
	[InlineData("Easy", 6, 14)]
	[InlineData("Medium", 13, 19)]
	[InlineData("Difficult", 18, 27)]
	public void StartQueuesAShuffleThatPlaysOutIgnoringDrags(string difficulty, int fewest, int most)
	{
		RubicsCube cube = Host.Build(new[] { "ShufflingDifficulty=" + difficulty });
		Host.Start(cube);
		int queued = Queued(cube).Count;
		Assert.InRange(queued, fewest, most);

		// The first frame begins one turn; the drag, off the cube and to the right, queues none.
		Host.Drag(cube, 50, 550, 250, 550);
		Assert.Equal(queued - 1, Queued(cube).Count);
		Host.Settle(cube);
		Assert.Empty(Queued(cube));
	}

	[Fact]
	public void RotationDataDumpsEveryFieldAfterADashedLine()
	{
		SRotationData turn = new SRotationData { IsRotationComplete = true, AxisOfRotation = new Vector3(0, -1, 0), TypeOfRotation = ERotationType.LaneRotation, DirectionOfRotation = ERotationDirection.Right, RotationPieceLocation = new Vector3(2, 0, 1) };
		Assert.Equal(string.Join(Environment.NewLine, "------------------------------", "IsRotationComplete: True", "AxisOfRotation: (0.0, -1.0, 0.0)", "TypeOfRotation: LaneRotation", "DirectionOfRotation: Right", "RotationPieceLocation: (2.0, 0.0, 1.0)"), turn.ToString());
	}
}
