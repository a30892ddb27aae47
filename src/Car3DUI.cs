/*
 * Keeps a row of car models laid out so the selected car sits in the center slot, lower indexes
 * sit in the left slot and higher ones in the right slot. It listens for "carport_choose" and
 * "carport_buy_copcar" on the shared dispatcher from Awake and removes both listeners in
 * OnDestroy. tempCar remembers which index is currently centered, so ChangeCar knows which car to
 * move out and in which direction.
 */
using UnityEngine;

public class Car3DUI : MonoBehaviour
{
    public GameObject[] car;
    int tempCar;
    /// <summary>
    /// Center slot. The left and right slots differ from it only by 1000 on x.
    /// </summary>
    Vector3 normal = new Vector3(5240, 85, -588);
    Vector3 left = new Vector3(4240, 85, -588);
    Vector3 right = new Vector3(6240, 85, -588);

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("carport_choose", ChangeCar);
        GameEventHelper.dispatcher.addEventListener("carport_buy_copcar", BuyCopCar);
    }
    void Start()
    {
        // Example: with carIndex 2 and four cars, cars 0 and 1 go left, car 2 goes to the center
        // and car 3 goes right.
        tempCar = GlobalVariable.carIndex;
        for (int i = 0; i < car.Length; i++)
        {
            if (i < GlobalVariable.carIndex)
            {
                car[i].transform.localPosition = left;
            }
            else if (i == GlobalVariable.carIndex)
            {
                car[i].transform.localPosition = normal;
            }
            else
            {
                car[i].transform.localPosition = right;
            }
        }
    }

    void BuyCopCar(GameEvent gameEvent)
    {
        // Snaps the layout at once, with no tween, just as Start does.
        tempCar = GlobalVariable.carIndex;
        for (int i = 0; i < car.Length; i++)
        {
            if (i < GlobalVariable.carIndex)
            {
                car[i].transform.localPosition = left;
            }
            else if (i == GlobalVariable.carIndex)
            {
                car[i].transform.localPosition = normal;
            }
            else
            {
                car[i].transform.localPosition = right;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("carport_choose", ChangeCar);
        GameEventHelper.dispatcher.removeEventListener("carport_buy_copcar", BuyCopCar);
    }

    void ChangeCar(GameEvent gameEvent)
    {
        // The new car tweens to the center over 0.3s. The old car leaves to the right when the
        // index went down and to the left when it went up. Cars between the two indexes are not
        // moved.
        TweenPosition.Begin(car[GlobalVariable.carIndex], 0.3f,normal);
        if (GlobalVariable.carIndex < tempCar)
        {
            TweenPosition.Begin(car[tempCar], 0.3f, right);
        }
        else if (GlobalVariable.carIndex > tempCar)
        {
            TweenPosition.Begin(car[tempCar], 0.3f, left);
        }

        // Records the centered car for the next ChangeCar call.
        tempCar = GlobalVariable.carIndex;
    }
}
