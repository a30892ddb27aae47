/*
 * One car tile in the preview list. It loads or creates that car's saved CarModel and hides its
 * lock sprite once the car's status is 1. On a tap it makes this car the globally selected one and
 * broadcasts the events that redraw the rest of the car port.
 */
using UnityEngine;

public class PreviewCarItemUI : MonoBehaviour {

    public int carIndex = 0;

    private CarModel car;

    UISprite lockSprite;

    // Use this for initialization
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_unlock", Unlock);
        // Init runs in Awake so car is set before Start's InitView reads it.
        Init();
    }

    void Start () {
        lockSprite = transform.FindChild("Lock").GetComponent<UISprite>();
        UIEventListener.Get(gameObject).onClick = this.TouchCar;

        transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get(CarConfig.carPropertys[carIndex].name);
        InitView();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_unlock", Unlock);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init() {
        if (GameData.HasKey(GameKey.CarStatus + carIndex.ToString())) {
            car = GameData.Get<CarModel>(GameKey.CarStatus + carIndex.ToString());
        }
        else {
            // A car without a saved entry gets a default that is stored and saved at once; car 0
            // and the others differ only in the first constructor argument.
            car = carIndex == 0 ? new CarModel(1, 1, 0, 0, 0, 0, 0) : new CarModel(0, 1, 0, 0, 0, 0, 0);
            GameData.Set<CarModel>(GameKey.CarStatus + carIndex.ToString(), car);
            GameData.Save();
        }
    }

    void InitView() {
        if (car.status == 1) {
            lockSprite.enabled = false;
        }
    }

    // 解锁
    void Unlock(GameEvent gameEvent) {
        // Checks the CarModel loaded in Awake without reloading it, and only ever hides the lock,
        // never shows it again.
        if (car.status == 1) {
            lockSprite.enabled = false;
        }
    }

    void TouchCar(GameObject obj) {
        // Tapping the already selected car does nothing, not even the sound.
        if (GlobalVariable.carIndex != carIndex) {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
            GlobalVariable.carIndex = carIndex;
            GlobalVariable.currentCarModel = GameDataManger.GetCurrentCarModel(GlobalVariable.carIndex);

            // lastCarIndex only follows cars whose status is non-zero.
            if(GlobalVariable.currentCarModel.status != 0){
                GlobalVariable.lastCarIndex = GlobalVariable.carIndex;
            }
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("pitch_car", carIndex.ToString()), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_preview", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_choose", null), this);
        }
    }
}
