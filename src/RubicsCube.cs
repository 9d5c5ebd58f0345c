/*
 * Builds an N×N×N grid of cube objects cloned from a child template. If all six face images are
 * set, it tiles them across the cubes. The player turns the whole cube, or one lane, by dragging
 * with the right mouse button. Each requested turn becomes an SRotationData entry in a queue.
 * Update takes one entry at a time, parents the affected cubes to the RotationHolder child and
 * spins it to 90 degrees, then permutes the _cubes array to match and checks for a solved state.
 * Cube names encode current indices and input parsing reads them back, so names, _cubes and the
 * holder's children must stay in step; Start also queues random shuffle turns and input waits
 * until that queue drains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RubicsCube : MonoBehaviour
{
	/// <summary>
	/// Face images. GenerateCubeTextures only runs when all six are assigned, and it crops any
	/// non-square one first.
	/// </summary>
	public Texture2D FrontImage, BackImage, TopImage, BottomImage, LeftImage, RightImage;

	/// <summary>
	/// Current layout, indexed [layer, depth, column], which map to world y, z and x. Every
	/// finished turn permutes it, so an index always names a slot, not a particular cube.
	/// </summary>
	private GameObject[,,] _cubes;
	private GameObject _cubeTemplate;
	/// <summary>
	/// Scripts in their starting slots. This array is never permuted, so CubesSolved can read the
	/// original layout from it.
	/// </summary>
	private CubesScript[,,] _cubeScripts;
	/// <summary>
	/// World-space centre of the grid; the holder is moved here before each turn.
	/// </summary>
	private Vector3 _rotationHolderPosition = new Vector3();
	private Transform _rotationHolder;
	/// <summary>
	/// Pending turns. Only one is animated at a time, and the next is dequeued once the current one
	/// reports complete.
	/// </summary>
	private Queue<SRotationData> _rotationQueue = new Queue<SRotationData>();
	/// <summary>
	/// Starts complete, so the first queued turn is picked up on the first Update.
	/// </summary>
	private SRotationData _currentRotation = new SRotationData() { IsRotationComplete = true, AxisOfRotation = Vector3.zero, DirectionOfRotation = ERotationDirection.None, TypeOfRotation = ERotationType.CubeRotation, RotationPieceLocation = Vector3.zero };
	/// <summary>
	/// Degrees the holder has turned in the current move, from 0 up to 90.
	/// </summary>
	private float _currentAngle = 0.0f;
	/// <summary>
	/// Counts player drags that produced a turn; shuffle moves call Rotate directly and are not
	/// counted.
	/// </summary>
	private int _moveCount = 0;
	/// <summary>
	/// Name of the cube under the cursor when the right button went down; empty means the drag
	/// turns the whole cube.
	/// </summary>
	private string _selectedCubeName = string.Empty;
	private Vector2 _mouseDownPosition = Vector3.zero, _mouseUpPosition = Vector3.zero;
	/// <summary>
	/// True while shuffle moves are queued; right-button input is ignored meanwhile.
	/// </summary>
	private bool _isShuffling = false;
	/// <summary>
	/// Whole-cube turns swap its components: Left and Right exchange x and z, while Up and Down
	/// exchange y and z.
	/// </summary>
	private Vector3 _cubeOrientation = new Vector3(1, 2, 3);
	public EDifficulty ShufflingDifficulty = EDifficulty.Easy;

	/// <summary>
	/// The Range attribute only limits the Inspector slider; CubesSolved reads index 1, so the size
	/// must be at least 2.
	/// </summary>
	[Range(3, 10)]
	public int RubicsCubeSize = 3;
	[Range(0.1f, 2)]
	public float RubicsCubeScale = 1.0f;
	/// <summary>
	/// Update multiplies this by 10, so the holder turns 150 to 1000 degrees per second.
	/// </summary>
	[Range(15.0f, 100.0f)]
	public float RotationSpeed = 15.0f;

	#region Unity Methods

	public void Start()
	{
		// Getting the components and setting up the positions and scales for the cubes
		_cubeTemplate = transform.FindChild("Cubes").gameObject;
		_cubeTemplate.transform.localScale = new Vector3(RubicsCubeScale, RubicsCubeScale, RubicsCubeScale);
		Vector3 cubeSize, gapSize;

		// Renderer bounds are in world space, so the size already includes the RubicsCubeScale set
		// just above; the gap between cubes is 3% of it.
		cubeSize = _cubeTemplate.renderer.bounds.size;
		gapSize = new Vector3(cubeSize.x * 0.03f, cubeSize.y * 0.03f, cubeSize.z * 0.03f);

		_cubes = new GameObject[RubicsCubeSize, RubicsCubeSize, RubicsCubeSize];
		_cubeScripts = new CubesScript[RubicsCubeSize, RubicsCubeSize, RubicsCubeSize];

		for (int i = 0; i < RubicsCubeSize; i++)
			for (int j = 0; j < RubicsCubeSize; j++)
				for (int k = 0; k < RubicsCubeSize; k++)
				{
					_cubes[i, j, k] = Instantiate(_cubeTemplate) as GameObject;
					_cubes[i, j, k].name = "Cube_" + (i + 1) + "_" + (j + 1) + "_" + (k + 1);
					// Column k moves along world x, layer i along y and depth j along z. With a
					// cube size of 1 the step is 1.03, so [1, 2, 0] lands at (0, 1.03, 2.06).
					_cubes[i, j, k].transform.position = new Vector3(gapSize.x * k + cubeSize.x * k, gapSize.y * i + cubeSize.y * i, gapSize.z * j + cubeSize.z * j);
					_cubeScripts[i, j, k] = _cubes[i, j, k].GetComponent<CubesScript>();
					// Starting index stored on the cube's script; CubesSolved compares against it
					// after the cube has moved.
					_cubeScripts[i, j, k]._thisCubeLocation = new Vector3(i, j, k);
				}

		// Removes the template so only the clones remain.
		Destroy(_cubeTemplate);

		// Setting up the position for the RotationHolder
		_rotationHolderPosition.x = (_cubes[0, 0, 0].transform.position.x + (_cubes[0, 0, RubicsCubeSize - 1].transform.position.x - _cubes[0, 0, 0].transform.position.x)) / 2.0f;
		_rotationHolderPosition.y = (_cubes[0, 0, 0].transform.position.y + (_cubes[RubicsCubeSize - 1, 0, 0].transform.position.y - _cubes[0, 0, 0].transform.position.y)) / 2.0f;
		_rotationHolderPosition.z = (_cubes[0, 0, 0].transform.position.z + (_cubes[0, RubicsCubeSize - 1, 0].transform.position.z - _cubes[0, 0, 0].transform.position.z)) / 2.0f;
		_rotationHolder = gameObject.transform.FindChild("RotationHolder");

		// Setting up the rubics cube images and randomly shuffling them
		GenerateCubeTextures();
		// Shuffling after texturing lays the images out on the starting arrangement, and the
		// queued turns then scramble them.
		ShuffleRubicsCube(ShufflingDifficulty);
	}

	/// <summary>
	/// Each frame has three stages: read a right-button drag, start the next queued turn if the
	/// current one is done, and advance the holder's spin.
	/// </summary>
	public void Update()
	{
		// Input detection andstoring the selected cube name
		if (Input.GetMouseButtonDown(1) && !_isShuffling)
		{
			// The press position is compared with the release position to classify the drag.
			_mouseDownPosition = Input.mousePosition;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only hits within 100 units count. A miss or a non-cube hit leaves the name empty,
			// which gives a whole-cube turn.
			if (Physics.Raycast(ray, out hit, 100))
				if (hit.collider.transform.name.Contains("Cube_"))
				{
					_selectedCubeName = hit.collider.transform.name;
				}
		}
		else if (Input.GetMouseButtonUp(1) && !_isShuffling)
		{
			ERotationDirection mouseDirectionOfRotation = ERotationDirection.None;

			_mouseUpPosition = Input.mousePosition;

			// A drag counts as horizontal when vertical drift stays under 10% of screen height and
			// horizontal travel exceeds 20% of width; vertical drags use the same test with the
			// axes exchanged. On a 1000×800 screen, moving 250 px right and 50 px down gives
			// Right, and anything else leaves None with no turn.
			if (Mathf.Abs(_mouseDownPosition.y - _mouseUpPosition.y) < Screen.height * 0.1f)
			{
				if (_mouseUpPosition.x - _mouseDownPosition.x > Screen.width * 0.2f)
				{
					mouseDirectionOfRotation = ERotationDirection.Right;
				}
				else if (_mouseUpPosition.x - _mouseDownPosition.x < -Screen.width * 0.2f)
				{
					mouseDirectionOfRotation = ERotationDirection.Left;
				}
			}
			else if (Mathf.Abs(_mouseDownPosition.x - _mouseUpPosition.x) < Screen.width * 0.1f)
			{
				if (_mouseUpPosition.y - _mouseDownPosition.y > Screen.height * 0.2f)
				{
					mouseDirectionOfRotation = ERotationDirection.Up;
				}
				else if (_mouseUpPosition.y - _mouseDownPosition.y < -Screen.height * 0.2f)
				{
					mouseDirectionOfRotation = ERotationDirection.Down;
				}
			}

			if (mouseDirectionOfRotation != ERotationDirection.None)
			{
				if (_selectedCubeName == string.Empty)
				{
					Rotate(mouseDirectionOfRotation);
				}
				else
				{
					// Trim strips the characters C, u, b, e and underscore from both ends, so
					// "Cube_2_1_3" becomes "2_1_3".
					string _trimmedName = _selectedCubeName.Trim("Cube_".ToCharArray()).TrimStart('_');
					string[] name = _trimmedName.Split('_');
					// Reorders the parsed indices into world order (column, layer, depth): "2_1_3"
					// gives (2, 1, 0). ParentLane and RemapLane read x as the column and y as the
					// layer.
					Vector3 lineNoOfRotationCube = new Vector3(System.Convert.ToInt32(name[2]) - 1, System.Convert.ToInt32(name[0]) - 1, System.Convert.ToInt32(name[1]) - 1);
					Rotate(lineNoOfRotationCube, mouseDirectionOfRotation);
				}

				_moveCount++;
			}

			// Cleared on every release, because a press that misses never overwrites it and a
			// stale name would turn the wrong lane.
			_selectedCubeName = string.Empty;
		}

		// ------------------------------------- Rotation Scripts ------------------------------------- //

		// Checking for any new element in the queue and Reset Rotation data to continue
		if (_rotationQueue.Count > 0 && _currentRotation.IsRotationComplete)
		{
			_currentRotation.DirectionOfRotation = ERotationDirection.None;
			_currentRotation = _rotationQueue.Dequeue();
			_currentAngle = 0;
			// Setting Transform.parent keeps each cube's world pose, so unparenting first bakes
			// the finished turn into the cubes before the holder is reset to zero.
			UnparentCubes();

			if (_currentRotation.TypeOfRotation == ERotationType.CubeRotation)
			{
				ParentCubes();
			}
			else if (_currentRotation.TypeOfRotation == ERotationType.LaneRotation)
			{
				ParentLane(_currentRotation.RotationPieceLocation, _currentRotation.DirectionOfRotation);
			}
		}
		else if (_rotationQueue.Count == 0 && _isShuffling)
		{
			// The flag clears once the queue is empty, which can happen while the last shuffle
			// turn is still spinning; new input then only adds to the queue.
			_isShuffling = false;
		}

		// Rotating the cubes
		if (!_currentRotation.IsRotationComplete && _currentRotation.DirectionOfRotation != ERotationDirection.None)
		{
			// RotationSpeed 15 at 60 fps adds 2.5 degrees per frame, so one turn takes 36 frames.
			_currentAngle += RotationSpeed * 10 * Time.deltaTime;
			_rotationHolder.transform.Rotate(_currentRotation.AxisOfRotation, RotationSpeed * 10 * Time.deltaTime);

			if (_currentAngle >= 90.0f)
			{
				// Turns back by the overshoot, which is zero or negative, so the holder ends at
				// exactly 90 degrees.
				_rotationHolder.transform.Rotate(_currentRotation.AxisOfRotation, 90.0f - _currentAngle);

				if (_currentRotation.TypeOfRotation == ERotationType.CubeRotation)
				{
					// The array is remapped only after the visual turn ends, which keeps indices
					// in step with what is on screen.
					RemapCubes(_currentRotation.DirectionOfRotation);
				}
				else if (_currentRotation.TypeOfRotation == ERotationType.LaneRotation)
				{
					RemapLane(_currentRotation.RotationPieceLocation, _currentRotation.DirectionOfRotation);
				}

				if (CubesSolved())
				{
					OnRubicsCubeSolved();
				}

				_currentAngle = 0;
				_currentRotation.IsRotationComplete = true;
				_currentRotation.DirectionOfRotation = ERotationDirection.None;
			}
		}
	}

	public void OnGUI()
	{
	}

	#endregion

	#region Rotation Methods

	// Parents all the cubes to the rotation holder
	private void ParentCubes()
	{
		// The holder's pose is reset before parenting, so each turn starts from a known
		// orientation around the grid centre.
		_rotationHolder.transform.eulerAngles = Vector3.zero;
		_rotationHolder.transform.position = _rotationHolderPosition;

		for (int i = 0; i < RubicsCubeSize; i++)
			for (int j = 0; j < RubicsCubeSize; j++)
				for (int k = 0; k < RubicsCubeSize; k++)
					_cubes[i, j, k].transform.parent = _rotationHolder;
	}

	// Resets the parent of all the cubes to null
	private void UnparentCubes()
	{
		for (int i = 0; i < RubicsCubeSize; i++)
			for (int j = 0; j < RubicsCubeSize; j++)
				for (int k = 0; k < RubicsCubeSize; k++)
					_cubes[i, j, k].transform.parent = null;

		_rotationHolder.transform.eulerAngles = Vector3.zero;
	}

	// Parents a particular lane of cubes to the rotation holder
	private void ParentLane(Vector3 _lineNoOfRotationCube, ERotationDirection _mouseDirectionOfRotation)
	{
		// A location with any component outside 0..N-1 parents nothing.
		if (_lineNoOfRotationCube.x < 0 || _lineNoOfRotationCube.x > RubicsCubeSize - 1 || _lineNoOfRotationCube.y < 0 || _lineNoOfRotationCube.y > RubicsCubeSize - 1 || _lineNoOfRotationCube.z < 0 || _lineNoOfRotationCube.z > RubicsCubeSize - 1)
		{
			return;
		}

		_rotationHolder.transform.eulerAngles = Vector3.zero;
		_rotationHolder.transform.position = _rotationHolderPosition;

		if (_mouseDirectionOfRotation == ERotationDirection.Down || _mouseDirectionOfRotation == ERotationDirection.Up)
		{
			// Up and Down spin around x, so they take the column whose third index equals
			// location.x: all N×N cubes across layers and depths.
			for (int k = 0; k < RubicsCubeSize; k++)
				for (int j = 0; j < RubicsCubeSize; j++)
					_cubes[k, j, (int)_lineNoOfRotationCube.x].transform.parent = _rotationHolder;
		}
		else if (_mouseDirectionOfRotation == ERotationDirection.Left || _mouseDirectionOfRotation == ERotationDirection.Right)
		{
			// Left and Right spin around y, so they take the layer whose first index equals
			// location.y.
			for (int i = 0; i < RubicsCubeSize; i++)
				for (int j = 0; j < RubicsCubeSize; j++)
					_cubes[(int)_lineNoOfRotationCube.y, j, i].transform.parent = _rotationHolder;
		}
	}

	// Rotates the whole cube
	private void Rotate(ERotationDirection _mouseDirectionOfRotation)
	{
		// The axis sign sets the spin direction: Left +y, Right -y, Up +x, Down -x. None leaves
		// the axis at zero.
		SRotationData tempData = new SRotationData()
		{
			DirectionOfRotation = _mouseDirectionOfRotation,
			IsRotationComplete = false,
			RotationPieceLocation = Vector3.zero,
			TypeOfRotation = ERotationType.CubeRotation,
			AxisOfRotation = Vector3.zero
		};

		float temp = 0;
		switch (_mouseDirectionOfRotation)
		{
			case ERotationDirection.Left:
				temp = _cubeOrientation.x;
				_cubeOrientation.x = _cubeOrientation.z;
				_cubeOrientation.z = temp;

				tempData.AxisOfRotation.y = 1.0f;
				break;
			case ERotationDirection.Right:
				temp = _cubeOrientation.x;
				_cubeOrientation.x = _cubeOrientation.z;
				_cubeOrientation.z = temp;

				tempData.AxisOfRotation.y = -1.0f;
				break;
			case ERotationDirection.Up:
				temp = _cubeOrientation.y;
				_cubeOrientation.y = _cubeOrientation.z;
				_cubeOrientation.z = temp;

				tempData.AxisOfRotation.x = 1.0f;
				break;
			case ERotationDirection.Down:
				temp = _cubeOrientation.y;
				_cubeOrientation.y = _cubeOrientation.z;
				_cubeOrientation.z = temp;

				tempData.AxisOfRotation.x = -1.0f;
				break;
			case ERotationDirection.None:
			default:
				break;
		}

		_rotationQueue.Enqueue(tempData);
	}

	// Rotates a lane of the cubes
	private void Rotate(Vector3 _rotationPieceLocation, ERotationDirection _mouseDirectionOfRotation)
	{
		// A location whose x lies outside 0..N-1 is dropped without being queued.
		if (_rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1 || _rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1 || _rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1)
		{
			return;
		}

		// Uses the same axis mapping as the whole-cube overload; RotationPieceLocation carries the
		// lane to ParentLane and RemapLane.
		SRotationData tempData = new SRotationData()
		{
			DirectionOfRotation = _mouseDirectionOfRotation,
			IsRotationComplete = false,
			RotationPieceLocation = _rotationPieceLocation,
			TypeOfRotation = ERotationType.LaneRotation,
			AxisOfRotation = Vector3.zero
		};

		switch (_mouseDirectionOfRotation)
		{
			case ERotationDirection.Left:
				tempData.AxisOfRotation.y = 1.0f;
				break;
			case ERotationDirection.Right:
				tempData.AxisOfRotation.y = -1.0f;
				break;
			case ERotationDirection.Up:
				tempData.AxisOfRotation.x = 1.0f;
				break;
			case ERotationDirection.Down:
				tempData.AxisOfRotation.x = -1.0f;
				break;
			case ERotationDirection.None:
			default:
				break;
		}

		_rotationQueue.Enqueue(tempData);
	}

	// Does the backend rotation of the cubes
	private void RemapCubes(ERotationDirection _mouseDirectionOfRotation)
	{
		// None leaves the array untouched.
		if (_mouseDirectionOfRotation == ERotationDirection.None)
		{
			return;
		}

		// A full copy comes first, because each slot is filled from another slot's old occupant
		// and writing in place would overwrite sources still needed.
		GameObject[,,] temp = new GameObject[RubicsCubeSize, RubicsCubeSize, RubicsCubeSize];

		lock (_cubes)
		{
			for (int i = 0; i < RubicsCubeSize; i++)
				for (int j = 0; j < RubicsCubeSize; j++)
					for (int k = 0; k < RubicsCubeSize; k++)
						temp[i, j, k] = _cubes[i, j, k];

			for (int i = 0; i < RubicsCubeSize; i++)
				for (int j = 0; j < RubicsCubeSize; j++)
					for (int k = 0; k < RubicsCubeSize; k++)
					{
						switch (_mouseDirectionOfRotation)
						{
							case ERotationDirection.Left:
								// For N = 3, slot [0, 0, 0] receives the old [0, 0, 2]. The layer
								// index i never changes, which matches a spin about y. Right is
								// the inverse mapping, so applying Left and then Right returns
								// every cube to its slot.
								_cubes[i, j, k] = temp[i, k, RubicsCubeSize - j - 1]; break;
							case ERotationDirection.Right:
								_cubes[i, j, k] = temp[i, RubicsCubeSize - k - 1, j]; break;
							case ERotationDirection.Up:
								// Up and Down keep the column k and mix layer and depth, which
								// matches a spin about x; Down undoes Up.
								_cubes[i, j, k] = temp[j, RubicsCubeSize - i - 1, k]; break;
							case ERotationDirection.Down:
								_cubes[i, j, k] = temp[RubicsCubeSize - j - 1, i, k]; break;
						}

						// Renaming keeps each name equal to the cube's current slot, and Update
						// parses that name on the next drag.
						_cubes[i, j, k].name = "Cube_" + (i + 1) + "_" + (j + 1) + "_" + (k + 1);
					}
		}
	}

	// Does the backend rotation of a lane of the Rubics Cube
	private void RemapLane(Vector3 _rotationPieceLocation, ERotationDirection _mouseDirectionOfRotation)
	{
		if (_rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1 || _rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1 || _rotationPieceLocation.x < 0 || _rotationPieceLocation.x > RubicsCubeSize - 1)
		{
			return;
		}

		int x, y, z;
		GameObject[,] temp;

		lock (_cubes)
		{
			// Left and Right permute one layer with the same per-slot mapping RemapCubes uses,
			// limited to first index location.y.
			if (_mouseDirectionOfRotation == ERotationDirection.Left || _mouseDirectionOfRotation == ERotationDirection.Right)
			{
				temp = new GameObject[RubicsCubeSize, RubicsCubeSize];
				for (y = 0; y < RubicsCubeSize; y++)
					for (z = 0; z < RubicsCubeSize; z++)
						temp[y, z] = _cubes[(int)_rotationPieceLocation.y, y, z];

				for (y = 0; y < RubicsCubeSize; y++)
					for (z = 0; z < RubicsCubeSize; z++)
					{
						switch (_mouseDirectionOfRotation)
						{
							case ERotationDirection.Left:
								_cubes[(int)_rotationPieceLocation.y, y, z] = temp[z, RubicsCubeSize - y - 1]; break;
							case ERotationDirection.Right:
								_cubes[(int)_rotationPieceLocation.y, y, z] = temp[RubicsCubeSize - z - 1, y]; break;
						}

						_cubes[(int)_rotationPieceLocation.y, y, z].name = "Cube_" + ((int)_rotationPieceLocation.y + 1) + "_" + (y + 1) + "_" + (z + 1);
					}
			}
			else if (_mouseDirectionOfRotation == ERotationDirection.Up || _mouseDirectionOfRotation == ERotationDirection.Down)
			{
				// Up and Down permute the column location.x; here x and y loop over layer and
				// depth, not over world axes.
				temp = new GameObject[RubicsCubeSize, RubicsCubeSize];
				for (x = 0; x < RubicsCubeSize; x++)
					for (y = 0; y < RubicsCubeSize; y++)
						temp[x, y] = _cubes[x, y, (int)_rotationPieceLocation.x];

				for (x = 0; x < RubicsCubeSize; x++)
					for (y = 0; y < RubicsCubeSize; y++)
					{
						switch (_mouseDirectionOfRotation)
						{
							case ERotationDirection.Up:
								_cubes[x, y, (int)_rotationPieceLocation.x] = temp[y, RubicsCubeSize - x - 1]; break;
							case ERotationDirection.Down:
								_cubes[x, y, (int)_rotationPieceLocation.x] = temp[RubicsCubeSize - y - 1, x]; break;
						}

						_cubes[x, y, (int)_rotationPieceLocation.x].name = "Cube_" + (x + 1) + "_" + (y + 1) + "_" + ((int)_rotationPieceLocation.x + 1);
					}
			}
		}
	}

	// Specifies random Rubics Cube cell rotation for difficulities
	private void ShuffleRubicsCube(EDifficulty _currentDifficulty)
	{
		int i = 0;

		// The seed is the current second, so there are at most 60 distinct move sequences per
		// difficulty.
		Random.seed = System.DateTime.Now.Second;

		switch (_currentDifficulty)
		{
			case EDifficulty.Easy:
				// Integer Random.Range excludes the maximum: Easy queues 6 to 14 turns, Medium 13
				// to 19 and Difficult 18 to 27. Any other difficulty queues none.
				i = Random.Range(6, 15);
				break;
			case EDifficulty.Medium:
				i = Random.Range(13, 20);
				break;
			case EDifficulty.Difficult:
				i = Random.Range(18, 28);
				break;
			default:
				break;
		}

		for (int j = 0; j < i; j++)
		{
			// Type and direction come from casting random integers, so which turns occur depends
			// on the enums' underlying values.
			ERotationType rotationType = (ERotationType)Random.Range(0, 2);
			ERotationDirection directionOfRotation = (ERotationDirection)Random.Range(0, 4);

			if (rotationType == ERotationType.CubeRotation)
			{
				Rotate(directionOfRotation);
			}
			else if (rotationType == ERotationType.LaneRotation)
			{
				// Lane shuffles always use location zero: column 0 for Up and Down, layer 0 for
				// Left and Right.
				Rotate(Vector3.zero, directionOfRotation);
			}
		}

		// Set after queuing; Update clears it once the queue is empty.
		_isShuffling = true;
	}

	// Checks whether the Rubics Cube is solved or not
	private bool CubesSolved()
	{
		int i, j, k;
		CubesScript _tempCubeScript;
		// A whole-cube turn moves every cube to another slot, so the layout may stand in any
		// orientation. The cubes now in the slots next to [0, 0, 0] show where each index of the
		// original layout points.
		Vector3 origin = _cubes[0, 0, 0].GetComponent<CubesScript>()._thisCubeLocation;
		Vector3 stepI = _cubes[1, 0, 0].GetComponent<CubesScript>()._thisCubeLocation - origin;
		Vector3 stepJ = _cubes[0, 1, 0].GetComponent<CubesScript>()._thisCubeLocation - origin;
		Vector3 stepK = _cubes[0, 0, 1].GetComponent<CubesScript>()._thisCubeLocation - origin;

		for (i = 0; i < RubicsCubeSize; i++)
			for (j = 0; j < RubicsCubeSize; j++)
				for (k = 0; k < RubicsCubeSize; k++)
				{
					// _cubeScripts keeps the original layout, while _cubes is remapped by every
					// turn. Each slot is solved when the script now in it started where the original
					// layout, turned to that orientation, has it.
					_tempCubeScript = _cubes[i, j, k].GetComponent<CubesScript>();
					Vector3 slot = _cubeScripts[i, j, k]._thisCubeLocation;
					// Worked case with N = 3 and a solved cube after one whole Left turn: origin
					// is (0, 0, 2), stepI (1, 0, 0), stepJ (0, 0, -1) and stepK (0, 1, 0). Slot
					// (i, j, k) then expects (i, k, 2 - j), which is exactly what RemapCubes
					// placed there. Locations are whole numbers stored in floats, so exact
					// comparison holds.
					Vector3 started = origin + stepI * slot.x + stepJ * slot.y + stepK * slot.z;

					if (started.x != _tempCubeScript._thisCubeLocation.x || started.y != _tempCubeScript._thisCubeLocation.y || started.z != _tempCubeScript._thisCubeLocation.z)
					{
						// Returns at the first mismatch.
						return false;
					}
				}

		return true;
	}

	#endregion

	#region Image Methods

	// Generating Textures for the cubes according to the given Texture for faces
	private void GenerateCubeTextures()
	{
		// Unity objects convert to false when unassigned, so one missing image skips texturing
		// entirely.
		if (!(FrontImage && BackImage && TopImage && BottomImage && LeftImage && RightImage))
		{
			return;
		}

		if (FrontImage.width != FrontImage.height)
		{
			FrontImage = CropToSquare(FrontImage);
		}

		if (BackImage.width != BackImage.height)
		{
			BackImage = CropToSquare(BackImage);
		}

		if (TopImage.width != TopImage.height)
		{
			TopImage = CropToSquare(TopImage);
		}

		if (BottomImage.width != BottomImage.height)
		{
			BottomImage = CropToSquare(BottomImage);
		}

		if (LeftImage.width != LeftImage.height)
		{
			LeftImage = CropToSquare(LeftImage);
		}

		if (RightImage.width != RightImage.height)
		{
			RightImage = CropToSquare(RightImage);
		}

		// Tiles from FrontImage fill MergeTextures' top slot, BackImage the bottom, TopImage the
		// front and BottomImage the back; left and right match their images.
		var topTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, FrontImage);
		var bottomTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, BackImage);
		var frontTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, TopImage);
		var backTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, BottomImage);
		var leftTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, LeftImage);
		var rightTemp = SplitTexture(RubicsCubeSize, RubicsCubeSize, RightImage);

		// Every cube, inner ones included, gets its own six-tile strip.
		for (int i = 0; i < RubicsCubeSize; i++)
		{
			for (int j = 0; j < RubicsCubeSize; j++)
			{
				for (int k = 0; k < RubicsCubeSize; k++)
				{
					int l = RubicsCubeSize - k - 1;

					// Layer j selects the tile row of FrontImage, BackImage, LeftImage and
					// RightImage. Depth i selects the reversed row of TopImage and BottomImage,
					// and the column of LeftImage (reversed for RightImage). l mirrors k, so for N
					// = 3 column k = 0 reads tile 2.
					_cubes[j, i, k].GetComponent<Renderer>().material.mainTexture = MergeTextures(topTemp[j][l], bottomTemp[j][l], frontTemp[RubicsCubeSize - i - 1][l], backTemp[RubicsCubeSize - i - 1][l], leftTemp[j][i], rightTemp[j][RubicsCubeSize - i - 1]);
				}
			}
		}
	}

	// Generating a straight Texture from Rectangle Texture
	private Texture2D CropToSquare(Texture2D t)
	{
		if (t.width == t.height)
		{
			return t;
		}

		// Both size expressions give the shorter side, so 512×300 becomes 300×300. Copying from
		// (0, 0) keeps the bottom-left square, since Unity pixel coordinates start at the
		// bottom-left.
		Texture2D tt = new Texture2D(t.width > t.height ? t.height : t.width, t.height > t.width ? t.width : t.height);

		// GetPixel needs the source texture to be readable.
		for (int x = 0; x < tt.width; x++)
			for (int y = 0; y < tt.height; y++)
				tt.SetPixel(x, y, t.GetPixel(x, y));

		// Apply uploads the SetPixel changes; the texture does not show them until then.
		tt.Apply();
		return tt;
	}

	// Generating Textures for seperate boxes
	private Texture2D[][] SplitTexture(int lineX, int lineY, Texture2D t)
	{
		// lineY splits the width and lineX the height. Integer division drops the remainder, so a
		// 256-pixel side split three ways gives 85-pixel tiles and one unused pixel.
		int xSize = t.width / lineY;
		int ySize = t.height / lineX;

		Texture2D[][] tt = new Texture2D[lineX][];

		for (int x = 0; x < lineX; x++)
		{
			tt[x] = new Texture2D[lineY];

			for (int y = 0; y < lineY; y++)
			{
				tt[x][y] = new Texture2D(xSize, ySize);

				for (int i = 0; i < xSize; i++)
					for (int j = 0; j < ySize; j++)
						tt[x][y].SetPixel(i, j, t.GetPixel(i + xSize * y, j + ySize * x));

				tt[x][y].Apply();
			}
		}

		return tt;
	}


	// Merging multiple textures into one
	private Texture2D MergeTextures(Texture2D top, Texture2D bottom, Texture2D front, Texture2D back, Texture2D left, Texture2D right)
	{
		int xSizeIndex = 0;
		// The strip is six tiles wide and one tile high.
		int xSize = top.width + bottom.width + front.width + back.width + left.width + right.width;
		int ySize = top.height;

		// From left to right, the strip holds bottom, front, top, back, right and left.
		Texture2D[] t = { bottom, front, top, back, right, left };
		Texture2D tt = new Texture2D(xSize, ySize);

		for (int i = 0; i < t.Length; i++)
		{
			// Every tile is copied over top's width and height, so the strip lines up when all six
			// tiles share that size.
			for (int x = 0; x < top.width; x++)
				for (int y = 0; y < top.height; y++)
					tt.SetPixel(x + xSizeIndex, y, t[i].GetPixel(x, y));

			xSizeIndex += t[i].width;
		}

		tt.Apply();
		return tt;
	}
	#endregion

	#region Events

	/// <summary>
	/// Update calls this when a finished turn leaves the cube solved; it only logs a message.
	/// </summary>
	public void OnRubicsCubeSolved()
	{
		Debug.LogWarning("Rubics Cube Solved");
	}
	#endregion
}
