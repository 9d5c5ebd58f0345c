// Starts RubicsCube in the host. Name=Value arguments set its inspector fields; then each line on
// standard input, "x1 y1 x2 y2", is a right-button drag in screen pixels from the lower left.
using System;
using System.Globalization;
using System.Linq;

RubicsCube cube = Host.Build(args);
Host.Start(cube);
Host.Settle(cube);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	float[] points = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(text => float.Parse(text, CultureInfo.InvariantCulture)).ToArray();
	Host.Drag(cube, points[0], points[1], points[2], points[3]);
	Host.Settle(cube);
	Print();
}

void Print()
{
	foreach (string cubeLine in Host.Lines())
		Console.WriteLine(cubeLine);
	Console.WriteLine();
}
