/*
 * Puts a hot dog into the kitchenware on the same object at putScale and, if it is accepted,
 * points the kitchenware at the food's own DCG_StateChange.
 */
using UnityEngine;

public class DCG_HotDogCooking : DCG_Cooking
{
    [SerializeField]
    private Vector3 putScale=Vector3.one;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public override bool Cooking(GameObject food)
    {
        if (isRepeatPut(food.name))
        {
            return false;
        }

        // A refusal returns false and leaves cookingObj unchanged.
        if (GetComponent<DCG_Kitchenware>().PutFoodToKitchenware(food.transform, putScale))
        {
            cookingObj = food;
            GetComponent<DCG_Kitchenware>().SetCookingStateChange(cookingObj.transform.GetComponent<DCG_StateChange>());
            return true;
        }
        return false;
    }
}
