/*
 * Spawns a random small road block ahead of the car at random intervals. Each block goes into one
 * of four lanes, 200 units beyond the car's current z position. Scene index 3 draws from its own
 * block set.
 */
using UnityEngine;

public class MultiplayerRoadBlockManger : MonoBehaviour {

    public GameObject[] blockSmall;
    public GameObject[] scene4BlockSmall;
    /// <summary>
    /// These are the lane x positions, and one is picked at random for each block.
    /// </summary>
    private float[] smallBlock = { -3.0f, -1.0f, 1.0f, 3.0f };
    /// <summary>
    /// The first block appears after 15 seconds, and later delays come from FixedUpdate.
    /// </summary>
    private float blockTime = 15.0f;
    private int refreshDistance = 200;


	// Use this for initialization
	void Awake () {
	
	}

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        blockTime -= Time.deltaTime;

        if (blockTime < 0)
        {
            CreateBlock();
            // The integer overload of Random.Range excludes its maximum, so the next delay is 8,
            // 9, 10 or 11 seconds.
            blockTime = Random.Range(8, 12);
        }
    }

    void OnDestroy()
    {

    }

    private void CreateBlock()
    {
        if (GlobalVariable.sceneIndex == 3)
        {
            GameObject.Instantiate(scene4BlockSmall[Random.Range(0, scene4BlockSmall.Length)], new Vector3(smallBlock[Random.Range(0, smallBlock.Length)], 0.0f, CarControl.currentPostion.z + refreshDistance), Quaternion.Euler(new Vector3(-90.0f, -180.0f, 0.0f)));
        }
        else 
        {
            GameObject.Instantiate(blockSmall[Random.Range(0, blockSmall.Length)], new Vector3(smallBlock[Random.Range(0, smallBlock.Length)], 0.0f, CarControl.currentPostion.z + refreshDistance), Quaternion.Euler(new Vector3(-90.0f, -180.0f, 0.0f)));
        }
        
    }
}
