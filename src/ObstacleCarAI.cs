/*
 * Drives an obstacle car along the z axis, hides it once the player's car has passed it, and, when
 * told to, steers it one lane sideways with a blinking turn signal. Run sets the velocity, while
 * Update and FixedUpdate read shared flags each frame. A lane change starts only after the car
 * comes within startToTurnDistance ahead of CarControl.currentPostion. It ends by snapping x onto
 * the next lane and updating roadway.
 */
using UnityEngine;

public class ObstacleCarAI : MonoBehaviour
{
	public float speed;
	public bool isTurn ;
	/// <summary>
	/// 0 moves toward lower lane numbers and smaller x, 1 toward higher ones; any other value gives
	/// no lateral move.
	/// </summary>
	public int turnDirection;
	/// <summary>
	/// Lane number from 1 to 4, used as a 1-based index into carStandardPostionX.
	/// </summary>
	public int roadway;
	/// <summary>
	/// Set for cars driving toward negative z; it flips the velocity and mirrors every turning
	/// step.
	/// </summary>
	public bool isRever;
	public Renderer renderer;
	public bool isEnable;
	/// <summary>
	/// Stays true after a lane change, so FixedUpdate keeps easing the rotation back and can finish
	/// the signal.
	/// </summary>
	public bool turnCompleted;
	public bool changeMaterialsFinished;
	public bool startToRestore;
	public float startToTurnDistance;
	
	public Texture[] carTexture;
	public Texture[] carColor;
	public Renderer carMaterColor;
	
	private float turnDelay ;
	private float turnLightShift ;
	private float turnLightShiftDelay = 0.2f;
	
	//in this float,no reason just adjust turning smooth
	private float rotateOffset = 0.5f;
	
	//cars standard positon
	private float[] carStandardPostionX = {-2.9f, -1f, 0.8f, 2.8f};
	
	void Start ()
	{
	}
	
	/// <summary>
	/// Velocity points along -z for reverse cars and along +z otherwise; within this class it is
	/// set only here.
	/// </summary>
	public void Run ()
	{
		if (isRever)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -speed);
		}
		else
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
		}
	}
	
	void Update ()
	{
		if (!isEnable)
			return;
		
		// A car more than 30 units behind the player in z is hidden and disabled: with the player
		// at z=100, a car at z=65 gives 35 and is switched off.
		if (CarControl.currentPostion.z - transform.position.z > 30f)
		{
			BoxCollider boxCollider = (BoxCollider)transform.GetComponent<BoxCollider>();
			boxCollider.enabled = false;
			renderer.enabled = false;
			isEnable = false;
			return;
		}
	}
	
	void FixedUpdate ()
	{
		//if not turning, reset transform
		if (!isTurn)
		{
			// Keeps the car centred on its lane while not turning; for example, roadway 3 reads
			// index 2 and pins x to 0.8.
			transform.position = new Vector3(carStandardPostionX[roadway-1], transform.position.y, transform.position.z);
			if (isRever)
			{
				transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
			}
			else
			{
				transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
			}
		}
		if (isTurn || turnCompleted)
		{
			// Lane change and blinking wait until the car is no more than startToTurnDistance
			// ahead of the player.
			if (transform.position.z - CarControl.currentPostion.z <= startToTurnDistance)
			{
				turnLightShift += Time.deltaTime;
				if (turnDirection == 0)
				{
					// Steers and slides sideways each step until the target lane is reached;
					// reverse cars use mirrored rotation and direction because they face the other
					// way.
					if (!turnCompleted && !startToRestore)
					{
						if (isRever)
						{
							transform.Rotate(0, rotateOffset * Time.deltaTime * 2f, 0);
							transform.Translate(Vector3.left * Time.deltaTime * 1.2f);
						}
						else
						{
							transform.Rotate(0, -rotateOffset * Time.deltaTime * 2f, 0);
							transform.Translate(Vector3.right * Time.deltaTime * 1.2f);
						}
					}
					// Once the lane is reached, the rotation eases back toward the straight
					// heading over several steps.
					if (startToRestore)
					{
						if (isRever)
						{
							transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0f, 0f, 0f, 0f), Time.deltaTime);
						}
						else
						{
							transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0f, 180f, 0f, 0f), Time.deltaTime);
						}
					}
					// Only roadways 2 to 4 have a lower lane to reach; from roadway 3 the target
					// is x = -1, after which roadway becomes 2.
					if (roadway == 2)
					{
						if (transform.position.x <= carStandardPostionX[0])
						{
							startToRestore = true;
						}
						if (transform.position.x <= carStandardPostionX[0])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[0], transform.position.y, transform.position.z);
							roadway = 1;
							isTurn = false;
						}
					}
					
					else if (roadway == 3)
					{
						if (transform.position.x <= carStandardPostionX[1])
						{
							startToRestore = true;
						}
						if (transform.position.x <= carStandardPostionX[1])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
							roadway = 2;
							isTurn = false;
						}
					}
					
					else if (roadway == 4)
					{
						if (transform.position.x <= carStandardPostionX[2])
						{
							startToRestore = true;
						}
						if (transform.position.x <= carStandardPostionX[2])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[2], transform.position.y, transform.position.z);
							roadway = 3;
							isTurn = false;
						}
					}
				}
				
				else if (turnDirection == 1)
				{
					// Moves toward higher lanes at a gentler rate than direction 0, with a turn
					// factor of 1.7 against 2 and a slide speed of 0.8 against 1.2.
					if (!turnCompleted && !startToRestore)
					{
						if (isRever)
						{
							transform.Rotate(0, -rotateOffset * Time.deltaTime * 1.7f, 0);
							transform.Translate(Vector3.right * Time.deltaTime * 0.8f);
						}
						else
						{
							transform.Rotate(0, rotateOffset * Time.deltaTime * 1.7f, 0);
							transform.Translate(Vector3.left * Time.deltaTime * 0.8f);
						}
					}
					if (startToRestore)
					{
						if (isRever)
						{
							transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0f, 0f, 0f, 0f), Time.deltaTime);
						}
						else
						{
							transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(0f, 180f, 0f, 0f), Time.deltaTime);
						}
					}
					// Only roadways 1 to 3 have a higher lane; from roadway 1 the car stops once x
					// reaches -1 and becomes roadway 2.
					if (roadway == 1)
					{
						if (transform.position.x >= carStandardPostionX[1])
						{
							startToRestore = true;
						}
						if (transform.position.x >= carStandardPostionX[1])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
							roadway = 2;
							isTurn = false;
						}
					}
					
					else if (roadway == 2)
					{
						if (transform.position.x >= carStandardPostionX[2])
						{
							startToRestore = true;
						}
						if (transform.position.x >= carStandardPostionX[2])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[2], transform.position.y, transform.position.z);
							roadway = 3;
							isTurn = false;
						}
					}
					
					else if (roadway == 3)
					{
						if (transform.position.x >= carStandardPostionX[3])
						{
							startToRestore = true;
						}
						if (transform.position.x >= carStandardPostionX[3])
						{
							turnCompleted = true;
							transform.position = new Vector3(carStandardPostionX[3], transform.position.y, transform.position.z);
							roadway = 4;
							isTurn = false;
						}
					}
				}
				
				// Blinks the signal texture until the turn finishes, using index 1 for direction 0
				// and index 2 for direction 1, with index 0 as the plain texture.
				if (!changeMaterialsFinished)
				{
					int index = 0;
					if (turnDirection == 0)
					{
						index = 1;
					}
					else if (turnDirection == 1)
					{
						index = 2;
					}
				
					if (turnCompleted)
					{
						renderer.materials[0].mainTexture = carTexture[0];
						changeMaterialsFinished = true;
						return;
					}
					// Toggles after every 0.2 s of accumulated time, so one on-off cycle takes
					// about 0.4 s.
					if (turnLightShift > turnLightShiftDelay)
					{
						turnLightShift = 0;
						if (renderer.materials[0].mainTexture == carTexture[index])
						{
							renderer.materials[0].mainTexture = carTexture[0];
						}
						else
						{
							renderer.materials[0].mainTexture = carTexture[index];
						}
					}
				}
			}
		}
	}
}
