/*
 * Puts a fish into the kitchenware on the same object and lets the player flip it between two
 * child sprites. Child 0 and child 1 of the fish each carry a DCG_StateChange. On every flip the
 * hidden side starts its change and the shown side stops, and the kitchenware is pointed at the
 * hidden side.
 */
using UnityEngine;

public class DCG_CookingRoastFish : DCG_Cooking
{

    private bool isFlip;

    void Update()
    {

    }

    public void FlipFood()
    {
        if (cookingObj != null)
        {
            DRADELIX_AudioManager.instance.PlaySound("sound_oven_open");
            Transform leftSprite = cookingObj.transform.GetChild(0);
            Transform rightSprite = cookingObj.transform.GetChild(1);
            // With isFlip false, left ends shown and stopped while right ends hidden and running;
            // this is the side Cooking points the kitchenware at first.
            if (isFlip)
            {
                leftSprite.GetComponent<SpriteRenderer>().enabled = true;
                leftSprite.GetComponent<DCG_StateChange>().StopChange();

                rightSprite.GetComponent<SpriteRenderer>().enabled = false;
                rightSprite.GetComponent<DCG_StateChange>().StartChange();

                cookingObj.transform.parent.GetComponent<DCG_Kitchenware>().SetCookingStateChange(rightSprite.GetComponent<DCG_StateChange>());

                isFlip = false;
            }
            else
            {
                leftSprite.GetComponent<SpriteRenderer>().enabled = false;
                leftSprite.GetComponent<DCG_StateChange>().StartChange();

                rightSprite.GetComponent<SpriteRenderer>().enabled = true;
                rightSprite.GetComponent<DCG_StateChange>().StopChange();

                cookingObj.transform.parent.GetComponent<DCG_Kitchenware>().SetCookingStateChange(leftSprite.GetComponent<DCG_StateChange>());
                isFlip = true;
            }

        }
    }

    public override bool Cooking(GameObject food)
    {
        if (isRepeatPut(food.name))
        {
            return false;
        }

        // cookingObj and isFlip change only when the kitchenware accepts the food; a refusal
        // returns false and keeps the previous fish.
        if (GetComponent<DCG_Kitchenware>().PutFoodToKitchenware(food.transform, Vector3.one))
        {
            cookingObj = food;
            isFlip = false;
            // A new fish starts unflipped, with child 1 as the tracked side, so the first FlipFood
            // call takes the else branch.
            GetComponent<DCG_Kitchenware>().SetCookingStateChange(cookingObj.transform.GetChild(1).GetComponent<DCG_StateChange>());
            return true;
        }
        return false;
    }
}
