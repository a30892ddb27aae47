/*
 * Runs the player car's nitro sequence. StartN2o, on start_n2o, makes the body a trigger and
 * starts a camera zoom-in in FixedUpdate. Once both values reach the n2o targets, the zoom-in sets
 * the animator flag and schedules PlayReverN2o one second later. PlayReverN2o eases the camera
 * back, sets GlobalVariable.isN2o and turns on the fire effects. It then either starts the
 * progress bar or opens the wing and widens the collider. StopN2o, on stop_n2o, reverses these and
 * starts a 2-second cooldown in Update, which makes the body solid again.
 */
using UnityEngine;

public class SuperN2o : MonoBehaviour {
    private Animator anim;
	private float defaultHeight;
	private float defaultDistance;

	public float n2oHeight;
	public float n2oDistance;
	public SmoothFollow cameraFollow;
	private bool isForward = false;
    private bool isRever = false;
	private float tempHeight;
	private float tempDistance;
    private GameObject normalFire;
    private GameObject n2pFire;
    private GameObject n2pSpeedUp;

    private Vector3 defaultSize;                //默认碰撞盒尺寸
    private float n2oCacheTime = 0f;            //N2O使用冷却时间

    void Awake() {
        // Both handlers use references set in Start, so no event may arrive before Start has run.
        GameEventHelper.dispatcher.addEventListener("start_n2o", StartN2o);
        GameEventHelper.dispatcher.addEventListener("stop_n2o", StopN2o);
    }

    void Start() {
        anim = GetComponent<Animator>();

		cameraFollow = (SmoothFollow)Camera.main.gameObject.GetComponent<SmoothFollow>();
		cameraFollow.target = transform;
		// The default height and distance are captured once here. Each StartN2o starts from them,
		// and the return ease stops at them.
		defaultHeight = cameraFollow.height;
		defaultDistance = cameraFollow.distance;
		
        normalFire = transform.FindChild("NomalFire").gameObject;
        n2pFire = transform.FindChild("SuperFire").gameObject;
        n2pSpeedUp = transform.FindChild("SpeedUp").gameObject;

        defaultSize = transform.FindChild("Body").GetComponent<BoxCollider>().size;
    }

    void Update() {
        //No cd time, open it or add time
        if(!GlobalVariable.isSuperN2oCacheStatus) {
            // Unscaled time keeps the cooldown running even when Time.timeScale is slowed or zero.
            n2oCacheTime -= Time.unscaledDeltaTime;

            //Close it
            if(n2oCacheTime <= 0) {
                GlobalVariable.isSuperN2oCacheStatus = true;
                transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = false;
                n2oCacheTime = 0;
            }
        }
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("start_n2o", StartN2o);
        GameEventHelper.dispatcher.removeEventListener("stop_n2o", StopN2o);
    }

    void FixedUpdate() {
		if(isForward) {
			// The camera closes in at 5 units per second. For example, going from height 5 to an
			// n2oHeight of 3 takes 0.4 seconds.
			tempHeight -= Time.deltaTime * 5.0f;
			tempDistance -= Time.deltaTime * 5.0f;
			if(tempHeight <= n2oHeight) {
				tempHeight = n2oHeight;
			} 
			
			if(tempDistance <= n2oDistance) {
				tempDistance = n2oDistance;
			} 
			
			// Clamping makes exact equality reachable. Clearing isForward makes StartSuper and the
			// Invoke run once per StartN2o.
			if(tempHeight == n2oHeight && tempDistance == n2oDistance) {
				isForward = false;
				StartSuper();
				Invoke("PlayReverN2o", 1f);
			}
			
			cameraFollow.height = tempHeight;
			cameraFollow.distance = tempDistance;
            
		}
		
		if(isRever) {
			// The return is slower, at 2 units per second.
			tempHeight += Time.deltaTime * 2.0f;
			tempDistance += Time.deltaTime * 2.0f;

			if(tempHeight >= defaultHeight) {
				tempHeight = defaultHeight;
			} 
			
			if(tempDistance >= defaultDistance) {
				tempDistance = defaultDistance;
			} 
			
			if(tempHeight == defaultHeight && tempDistance == defaultDistance) {
				isRever = false;
			}
			
			cameraFollow.height = tempHeight;
			cameraFollow.distance = tempDistance;
		}
    }
	
    void StartN2o(GameEvent gameEvent) {
		isForward = true;

        normalFire.SetActive(false);
        
        tempHeight = defaultHeight;
        tempDistance = defaultDistance;

		//改变碰撞体为trigger
        transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = true;

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NOSChange"), this);
    }
	
	//播放N2O反向
	void PlayReverN2o() {
		isRever = true;
		GlobalVariable.isN2o = true;

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NOSLaunch"), this);

        if (!GlobalVariable.isItemN2o) {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("n2o_progress", null), this);
        } else {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("open_wing", null), this);

            // Only the width changes, to 8; the height and depth keep the default size captured in
            // Start.
            transform.FindChild("Body").GetComponent<BoxCollider>().size = new Vector3(8f, defaultSize.y, defaultSize.z);
        }

        n2pFire.SetActive(true);
        n2pSpeedUp.SetActive(true);
	}
	
	//播放N2O
	void StartSuper() {
        anim.SetBool("IsN2o", true);
	}


    //停止N2o加速
    void StopN2o(GameEvent gameEvent) {
        anim.SetBool("IsN2o", false);

		GlobalVariable.isN2o = false;
        GlobalVariable.isSuperN2oCacheStatus = false;
        // Update counts these 2 seconds down.
        n2oCacheTime = 2f;

        transform.FindChild("Body").GetComponent<BoxCollider>().size = defaultSize;

        n2pFire.SetActive(false);
        n2pSpeedUp.SetActive(false);
    }
}
