using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drags at the default size 3 and scale 1, once the shuffle has played out. On the 800 × 600
/// screen the front face's lower-left cube is under (300, 200), and (50, 550) is off the cube.
/// </summary>
public class TurnTests
{
	private const float Step = 1.03f, Centre = Step;
	private readonly RubicsCube _cube = Host.Build(new string[0]);

	private void Turn(bool onCube, ERotationDirection direction)
	{
		float x = onCube ? 300 : 50, y = onCube ? 200 : 550;
		float dx = direction == ERotationDirection.Right ? 200 : direction == ERotationDirection.Left ? -200 : 0;
		float dy = direction == ERotationDirection.Up ? 200 : direction == ERotationDirection.Down ? -200 : 0;
		Host.Drag(_cube, x, y, x + dx, y + dy);
		Host.Settle(_cube);
	}

	/// <summary>
	/// Starts the cube and plays out its shuffle, after which each name already names its place.
	/// </summary>
	private Dictionary<CubesScript, Vector3> Shuffled()
	{
		Host.Start(_cube);
		Host.Settle(_cube);
		Dictionary<CubesScript, Vector3> places = Host.Cubes().ToDictionary(c => c, c => c.transform.position);
		AssertMoved(places, p => p);
		return places;
	}

	/// <summary>
	/// Each cube is where move takes its place from before, and its name "Cube_i_j_k" names that
	/// place: i counts along y, j along z and k along x.
	/// </summary>
	private static void AssertMoved(Dictionary<CubesScript, Vector3> before, Func<Vector3, Vector3> move)
	{
		foreach (CubesScript c in Host.Cubes())
		{
			StartTests.AssertNear(move(before[c]), c.transform.position, c.name);
			int[] index = c.name.Split('_').Skip(1).Select(int.Parse).ToArray();
			StartTests.AssertNear(new Vector3((index[2] - 1) * Step, (index[0] - 1) * Step, (index[1] - 1) * Step), c.transform.position, c.name);
		}
	}

	[Fact]
	public void ADragOffTheCubeTurnsTheWholeCube()
	{
		Dictionary<CubesScript, Vector3> before = Shuffled();
		Turn(false, ERotationDirection.Right);
		AssertMoved(before, p => new Vector3(Centre - (p.z - Centre), p.y, p.x));
	}

	[Fact]
	public void ADragOnACubeTurnsOnlyItsLane()
	{
		Dictionary<CubesScript, Vector3> before = Shuffled();
		Turn(true, ERotationDirection.Up);
		AssertMoved(before, p => p.x > 0.5f ? p : new Vector3(p.x, Centre - (p.z - Centre), p.y));
	}

	[Fact]
	public void AShortOrSlantedDragChangesNothing()
	{
		Dictionary<CubesScript, Vector3> before = Shuffled();
		Host.Drag(_cube, 50, 550, 150, 550);
		Host.Settle(_cube);
		Host.Drag(_cube, 50, 550, 250, 450);
		Host.Settle(_cube);
		AssertMoved(before, p => p);
	}

	[Fact]
	public void UndoingTheShuffleByDragsLogsSolved()
	{
		Host.Start(_cube);
		SRotationData[] shuffle = StartTests.Queued(_cube).ToArray();
		Host.Settle(_cube);

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// Backwards through the shuffle, each turn the opposite way: Up and Down, Left and Right
			// differ in their lowest bit.
			for (int n = shuffle.Length - 1; n >= 0; n--)
			{
				log.GetStringBuilder().Clear();
				Turn(shuffle[n].TypeOfRotation == ERotationType.LaneRotation, (ERotationDirection)((int)shuffle[n].DirectionOfRotation ^ 1));
			}
			Assert.Equal("Rubics Cube Solved" + Environment.NewLine, log.ToString());

			// Turned as a whole, the solved cube is still solved.
			log.GetStringBuilder().Clear();
			Turn(false, ERotationDirection.Right);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("Rubics Cube Solved" + Environment.NewLine, log.ToString());
	}
}
