using UnityEngine;

public class ObjActiveAndUnActive : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 改变GameObject的激活状态
    /// </summary>
    public void ActiveStatus(bool status) 
    {
        gameObject.SetActive(status);
    }
}
