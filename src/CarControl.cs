/*
 * Drives the player car every frame. It reads keyboard, touch or tilt input and turns it into a
 * forward speed and a smoothed steering value. FixedUpdate then writes both into the Rigidbody
 * velocity and the car's rotation. Start derives the speed limits from the car's base properties
 * plus its upgrade levels, and RankRrfresh can raise them by a random share depending on race
 * rank. Global flags set elsewhere (crash, brake, N2O, speed-up, game-over cause) choose the speed
 * branch each frame. Position, minimum speed and current speed are static, so all instances share
 * them and other code can read them directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarControl : MonoBehaviour
{
    public static Vector3 currentPostion;//记录当前坐标
    private float limitSpeed = 35.0f;//赛车极限速度 
    public static float minSpeed = 12.25f;//赛车最低速度
    public static float currentSpeed;//当前速度
    private float rotationSpeed = 0.1f;//当前方向盘数值
    private float n2oSpeed;//n2o加速值
    private float deceleration;//减速值
    private float acceleration;//加速值
    /// <summary>
    /// Extra speed added to both the normal cap and the N2O cap. It stays zero until RankRrfresh
    /// sets it.
    /// </summary>
    private float alwaysSpeed;//多人模式随机速度
    CarProperty carModel;
    CarModel carAttr;
    GameObject carCollision;//撞击特效
    GameObject normalFire;//组合式喷火短（惯性喷火）；
    GameObject arrow;
    GameObject name;
    bool isGameOver = false;//是否游戏已经结束
    bool isSuperN2o = false;//超级喷火
    /// <summary>
    /// Last rank handled by RankRrfresh, so repeated calls with an unchanged rank do nothing.
    /// </summary>
    int tempRank;
    public int rank;

    void Awake()
    {
        // Pauses the game clock. FixedUpdate skips driving while timeScale is zero, so the car
        // stays still until something raises it.
        Time.timeScale = 0;
        GameEventHelper.dispatcher.addEventListener("start_n2o", StartN2o);
        GameEventHelper.dispatcher.addEventListener("stop_n2o", StopN2o);
    }

    void OnDestroy()
    {
        // Removes the same handlers added in Awake so the dispatcher holds no references to a
        // destroyed car.
        GameEventHelper.dispatcher.removeEventListener("start_n2o", StartN2o);
        GameEventHelper.dispatcher.removeEventListener("stop_n2o", StopN2o);
    }

    // Use this for initialization
    void Start()
    {
        // Each stat is the base value plus level times the per-level gain. For example, maxSpeed
        // 30 with engineLevel 2 and upGradeSpeed 2.5 gives limitSpeed 35. Engine level feeds
        // acceleration, top speed and N2O speed; tyre level feeds only deceleration.
        carModel = CarConfig.carPropertys[GlobalVariable.carIndex];
        carAttr = GlobalVariable.currentCarModel;
        minSpeed = carModel.minSpeed;
        acceleration = carModel.acceleration + carAttr.engineLevel * carModel.upGradeAcceleration;
        deceleration = carModel.deceleration + carAttr.tyreLevel * carModel.upGradedeceleration;
        limitSpeed = carModel.maxSpeed + carAttr.engineLevel * carModel.upGradeSpeed;
        n2oSpeed = carModel.n2oSpeed + carAttr.engineLevel * carModel.upGradeN2oSpeed;
        // A race starts at minimum speed.
        currentSpeed = minSpeed;
        carCollision = transform.FindChild("CarCollision").gameObject;
        normalFire = this.transform.FindChild("NomalFire").gameObject;
        arrow = transform.FindChild("green").gameObject;
        name = transform.FindChild("Name").gameObject;
        isGameOver = false;

        if (GlobalVariable.currentModel == GameModel.Multiplayer)
        {
            arrow.SetActive(true);
            name.SetActive(true);
            // Car index 5 is placed 0.05 higher than the others. In multiplayer the x position
            // comes from entry 3 of multiplayerInitPostionX.
            transform.position = GlobalVariable.carIndex == 5 ? new Vector3(GlobalVariable.multiplayerInitPostionX[3], 0.05f, 0) : new Vector3(GlobalVariable.multiplayerInitPostionX[3], 0f, 0);
        }
        else
        {
            transform.position = GlobalVariable.carIndex == 5 ? new Vector3(0, 0.05f, 0) : Vector3.zero;
        }
    }

    void Update()
    {
        // Refreshes the shared static position before input, so readers see this frame's place.
        currentPostion = this.transform.position;
        GetInput();
    }

    void GetInput()
    {
        var vertical = Input.GetAxis("Vertical");
        var horizontal = Input.GetAxis("Horizontal");
        var gyroData = 0.0f;
        // Touch mode takes steering from GlobalVariable.leftAndRight; otherwise steering comes
        // from the accelerometer's x axis.
        if (GlobalVariable.isTouch)
            gyroData = GlobalVariable.leftAndRight;
        else
            gyroData = Input.acceleration.x;
        // The Horizontal axis wins. The touch or tilt value is used only when that axis reads
        // exactly zero.
        if (horizontal == 0 && gyroData != 0)
            horizontal = gyroData;
        SpeedControl(vertical);
        DirectionControl(horizontal);
    }

    void StartN2o(GameEvent gameEvent)
    {
        ChangeN2oStatus();
    }

    void StopN2o(GameEvent gameEvent)
    {
        // The flag flips back after a 1.5 second delay, so the normal flame stays hidden briefly
        // after N2O stops.
        Invoke("ChangeN2oStatus", 1.5f);
    }

    void ChangeN2oStatus()
    {
        // Toggles rather than sets, so start and stop must arrive in pairs. Two starts in a row
        // would leave the flag where it began.
        isSuperN2o = !isSuperN2o;
    }

    public void RankRrfresh()
    {
        if (rank == tempRank)
        {
            return;
        }
        tempRank = rank;
        // Rank 1 removes the bonus; ranks 2 to 4 pick a larger random share of limitSpeed the
        // further behind the car is. For example, limitSpeed 35 at rank 3 drawing 0.2 gives
        // alwaysSpeed 7, so the normal cap becomes 42. Any other rank keeps the previous bonus but
        // is still remembered in tempRank.
        switch (rank)
        {
            case 1:
                SpeedUp(0);
                break;
            case 2:
                SpeedUp(Random.Range(0.05f, 0.15f));
                break;
            case 3:
                SpeedUp(Random.Range(0.15f, 0.3f));
                break;
            case 4:
                SpeedUp(Random.Range(0.3f, 0.5f));
                break;
        }
    }

    void SpeedUp(float value)
    {
        alwaysSpeed = limitSpeed * value;
    }

    void SpeedControl(float throttle)
    {
        // There are three regimes: crashed (slow to a stop and end the game), driving forward
        // (throttle or speed-up flag with no brake), and coasting or braking.
        if (!GlobalVariable.isCrash)
        {
            if (!GlobalVariable.isBrake && (GlobalVariable.isSpeedUp || throttle != 0))
            {
                if (GlobalVariable.isN2o)
                {
                    if (this.normalFire.activeInHierarchy)
                        this.normalFire.SetActive(false);
                    // N2O climbs at four times normal acceleration and is clamped to n2oSpeed plus
                    // the rank bonus.
                    if (currentSpeed < n2oSpeed + alwaysSpeed)
                    {
                        currentSpeed += acceleration * Time.deltaTime * 4;
                    }
                    else
                    {
                        currentSpeed = n2oSpeed + alwaysSpeed;
                    }
                }
                else
                {
                    // The normal flame shows while accelerating unless the super-N2O flag is on.
                    if (!isSuperN2o)
                    {
                        if (!this.normalFire.activeInHierarchy)
                            this.normalFire.SetActive(true);
                    }
                    else if (this.normalFire.activeInHierarchy)
                        this.normalFire.SetActive(false);
                    // This is an exact comparison: once the overshoot step snaps speed to the cap,
                    // this branch stops adjusting it.
                    if (currentSpeed != limitSpeed + alwaysSpeed)
                    {
                        // Acceleration fades as speed fills the range from minSpeed to the cap: 4x
                        // in the first quarter, 1.5x up to half, 0.5x up to three quarters and
                        // 0.2x above. For example, min 12 and cap 36 give a range of 24, so speed
                        // 16 gets 4x, 20 gets 1.5x and 25 gets 0.5x.
                        if (currentSpeed - minSpeed <= (limitSpeed + alwaysSpeed - minSpeed) / 4)
                            currentSpeed += acceleration * Time.deltaTime * 4;
                        else if (currentSpeed - minSpeed <= (limitSpeed + alwaysSpeed - minSpeed) / 2)
                            currentSpeed += acceleration * Time.deltaTime * 1.5f;
                        else if (currentSpeed - minSpeed <= (limitSpeed + alwaysSpeed - minSpeed) * 3 / 4)
                            currentSpeed += acceleration * Time.deltaTime * 0.5f;
                        else
                            currentSpeed += acceleration * Time.deltaTime * 0.2f;
                        // Speed above the cap, such as leftover N2O speed, bleeds off at
                        // deceleration times (5 - engineLevel) times 0.3, so higher engine levels
                        // lose it more slowly. Within 0.2 of the cap it snaps to the cap.
                        if (currentSpeed > limitSpeed + alwaysSpeed)
                        {
                            if ((currentSpeed - (limitSpeed + alwaysSpeed)) > 0.2f)
                                currentSpeed -= deceleration * Time.deltaTime * (5 - carAttr.engineLevel) * 0.3f;
                            else
                                currentSpeed = limitSpeed + alwaysSpeed;
                        }
                    }
                }
            }
            else
            {
                if (this.normalFire.activeInHierarchy)
                    this.normalFire.SetActive(false);
                // Even without throttle, active N2O keeps pushing toward the N2O cap.
                if (GlobalVariable.isN2o)
                {
                    if (currentSpeed < n2oSpeed + alwaysSpeed)
                    {
                        currentSpeed += acceleration * Time.deltaTime * 4;
                    }
                    else
                    {
                        currentSpeed = n2oSpeed + alwaysSpeed;
                    }
                }
                else
                {
                    if (currentSpeed != minSpeed)
                    {
                        // Braking sheds speed three times faster than coasting; both stop at
                        // minSpeed.
                        if (GlobalVariable.isBrake)
                            currentSpeed -= deceleration * Time.deltaTime * 3;
                        else
                            currentSpeed -= deceleration * Time.deltaTime;
                        if (currentSpeed < minSpeed)
                        {
                            currentSpeed = minSpeed;
                        }
                    }
                }
            }
        }
        else
        {
            if (this.normalFire.activeInHierarchy)
                this.normalFire.SetActive(false);
            // A multiplayer ending (cause 3) slows the car at 40 per second, other endings at 10.
            if (currentSpeed > 0)
            {
                if (GlobalVariable.gameoverValue == 3)
                {
                    currentSpeed -= 40 * Time.deltaTime;
                }
                else
                {
                    currentSpeed -= 10 * Time.deltaTime;
                }
            }
            else
            {
                // Clears any negative overshoot left by the last subtraction.
                currentSpeed = 0;
                // In multiplayer the stopped car waits until the match is marked over before
                // showing anything.
                if (GlobalVariable.gameoverValue == 3 && !GlobalVariable.isMatchOver)
                {
                    return;
                }
                // isGameOver makes the tip and the UI call happen once per race.
                if (!isGameOver)
                {
                    string tips = string.Empty;
                    // Causes 0 to 3 map to localized reasons; any other value sends an empty tip.
                    switch (GlobalVariable.gameoverValue)
                    {
                        case 0:
                            tips = Localization.Get("GameOver_OilEmpty");
                            break;
                        case 1:
                            tips = Localization.Get("GameOver_HpEmpty");
                            break;
                        case 2:
                            tips = Localization.Get("GameOver_TimeUp");
                            break;
                        case 3:
                            tips = Localization.Get("GameOver_MultiplayerOver");
                            break;
                    }
                    // The game-over UI event follows the tip by one second.
                    if (GlobalVariable.gameoverValue == 3)
                        Invoke("ShowMultiplayerGameOverUI", 1f);
                    else
                        Invoke("ShowGameOverUI", 1f);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", tips), "GameOver");
                    isGameOver = true;
                }
            }
        }
    }

    void ShowGameOverUI()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("GameOver", null), this);
    }

    void ShowMultiplayerGameOverUI()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_gameover", null), this);
    }

    void DirectionControl(float steer)
    {
        // Steering is clamped to ±0.1, and rotationSpeed eases toward it by deltaTime times 10
        // each frame, so a held input of 1 still settles at 0.1.
        if (steer != 0)
        {
            if (steer < -0.1f)
            {
                steer = -0.1f;
            }
            else if (steer > 0.1f)
            {
                steer = 0.1f;
            }
        }
        rotationSpeed = Mathf.Lerp(rotationSpeed, steer, Time.deltaTime * 10);
    }

    void FixedUpdate()
    {
        if (Time.timeScale != 0)
        {
            MotoDriveManage();
        }
    }

    void MotoDriveManage()
    {
        // Sideways velocity is steering times forward speed, clamped to ±3. For example, 0.1 at
        // speed 35 would be 3.5 and is cut to 3.
        float value = rotationSpeed * currentSpeed;
        if (value > 3f)
        {
            value = 3f;
        }
        else if (value < -3f)
        {
            value = -3f;
        }
		// While N2O is active the car is also kept between x of -3 and 3.
		if (GlobalVariable.isN2o) {
			BoundaryCheck();
		}
        // Velocity is overwritten every physics step, so collision impulses do not carry over; z
        // is the forward speed.
        transform.GetComponent<Rigidbody>().velocity = new Vector3(value, 0, currentSpeed);
        // Rotation eases toward a quaternion built from rotationSpeed, so steering tilts the car,
        // and the easing rate grows with speed.
        transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(rotationSpeed / 4, 1.0f, 0.0f, -rotationSpeed / 2.5f), Time.deltaTime * currentSpeed / 4);
    }

    public void CarCollider()
    {
        // A hit halves speed but never below minSpeed. For example, 20 becomes 10 and is then
        // raised to a minSpeed of 12.25.
        currentSpeed = currentSpeed / 2;
        if (currentSpeed < minSpeed)
        {
            currentSpeed = minSpeed;
        }
        StartCoroutine(CarColliderParticle());
    }

    /// <summary>
    /// Shows the collision effect for 0.6 seconds. Overlapping hits start separate coroutines, and
    /// the first one to finish hides the effect.
    /// </summary>
    IEnumerator CarColliderParticle()
    {
        carCollision.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        carCollision.SetActive(false);
    }

    public void BoundaryCheck()
    {
        // Also stores the clamped x in the shared static position.
        currentPostion = this.transform.position;
        if (currentPostion.x > 3.0f)
        {
            currentPostion.x = 3.0f;
        }
        if (currentPostion.x < -3.0f)
        {
            currentPostion.x = -3.0f;
        }
        transform.position = new Vector3(currentPostion.x, currentPostion.y, currentPostion.z);
    }
}
