/*
 * Draws the level pips for one upgradable part of the current car, with the part chosen by type.
 * There is one slot per upgrade step defined in CarConfig, and each level already bought shows a
 * filled Value sprite. Init runs in Start and again on every "carport_upgrade" event, whose
 * listener lives from Awake to OnDestroy. This keeps the pips in step with car switches and
 * purchases dispatched from CarPortUI.
 */
using UnityEngine;

/// <summary>
/// Car port level UI.
/// </summary>
public class CarPortLevelUI : MonoBehaviour
{
    /// <summary>
    /// Selects which CarConfig increment array sets the slot count and which level field of
    /// currentCarModel decides how many slots are filled.
    /// </summary>
    public CarAttr type;
    /// <summary>
    /// Slot objects in display order. Each needs a child named Value holding a UISprite, and slots
    /// beyond the config's step count are hidden.
    /// </summary>
    public GameObject[] level;

    private void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpGrade);
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpGrade);
    }

    /// <summary>
    /// Ups the grade.
    /// </summary>
    /// <param name="gameEvent">Game event.</param>
    private void UpGrade(GameEvent gameEvent)
    {
        Init();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    private void Init()
    {
        int levelCount = 0;
        switch (type)
        {
            case CarAttr.N2o:
                // Nitro shows no slots at all while n2oStatus is 0, whatever its increment array
                // holds.
                if (GlobalVariable.currentCarModel.n2oStatus == 0)
                {
                    levelCount = 0;
                }
                else
                {
                    levelCount = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc.Length;
                }
                break;
            case CarAttr.Armor:
                levelCount = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc.Length;
                break;
            case CarAttr.Engine:
                levelCount = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc.Length;
                break;
            case CarAttr.Tyre:
                levelCount = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc.Length;
                break;
            case CarAttr.Tank:
                levelCount = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc.Length;
                break;
            // A type with no case leaves levelCount at 0, which hides every slot.
            default:
                break;
        }

        // Example: Engine with 5 increments, engineLevel 2 and 6 slots. Slots 0 and 1 are filled,
        // slots 2 to 4 are shown empty, and slot 5 is hidden.
        for (int i = 0; i < level.Length; i++)
        {
            // Init reruns for each car, so a slot hidden for one car has to be shown again when
            // the next car has more steps.
            if (i < levelCount)
            {
                level[i].SetActive(true);
                switch (type)
                {
                    case CarAttr.N2o:
                        // A level of n fills the first n slots, because slot i is filled only when
                        // the level is greater than i. The other parts below follow the same rule.
                        if (GlobalVariable.currentCarModel.n2oLevel > i)
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = false;
                        }
                        break;
                    case CarAttr.Armor:
                        if (GlobalVariable.currentCarModel.hpLevel > i)
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = false;
                        }
                        break;
                    case CarAttr.Engine:
                        if (GlobalVariable.currentCarModel.engineLevel > i)
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = false;
                        }
                        break;
                    case CarAttr.Tyre:
                        if (GlobalVariable.currentCarModel.tyreLevel > i)
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = false;
                        }
                        break;
                    case CarAttr.Tank:
                        if (GlobalVariable.currentCarModel.oilLevel > i)
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            level[i].transform.FindChild("Value").GetComponent<UISprite>().enabled = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                level[i].SetActive(false);
            }
        }
    }
}
