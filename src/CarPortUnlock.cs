using UnityEngine;

/// <summary>
/// Car port unlock.
/// </summary>
public class CarPortUnlock : MonoBehaviour
{
    public GameObject unlockLight;

    private void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("carport_unlock", Unlock);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("carport_unlock", Unlock);
    }

    /// <summary>
    /// This spawns a new light effect under this object on every unlock, at a fixed local offset
    /// and a downward tilt of 16 degrees.
    /// </summary>
    private void Unlock(GameEvent gameEvent)
    {
        GameObject light = Instantiate(unlockLight);
        light.transform.parent = transform;
        light.transform.localPosition = new Vector3(0, -0.2f, 2);
        light.transform.localRotation = Quaternion.Euler(new Vector3(-16, 0, 0));
    }
}
