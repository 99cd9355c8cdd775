/*
 * Lets the player drag a pizza plate with the mouse, drop it on kitchenware or the trash, and
 * stack ingredients on it. Update reacts only while this plate's step matches the shared cooking
 * step. A mouse press picks the plate up if the ray hits this object, and holding the button makes
 * the plate follow the cursor. Releasing casts a ray for a target and then tweens the plate back
 * to its rest position. Cooking parents the first ingredient to the plate and later ones under
 * that first ingredient. It then moves each one to a marker whose z shrinks as the stack grows.
 */
using UnityEngine;
using DG.Tweening;

public class DCG_CookingPizza : DCG_Cooking
{
    [SerializeField]
    private GameObject pointCookingObj;
    private GameObject currentDragObj;

    void Update()
    {
        // Input is ignored unless this plate's step equals the shared cooking step; with no
        // controller in the scene the plate always responds.
        if (DCG_CookingController.controller != null && step != DCG_CookingController.controller.currentCookingStep)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                DRADELIX_AudioManager.instance.PlaySound("sound_choose");
                currentDragObj = gameObject;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (currentDragObj != null)
            {
                Vector3 targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // z is pinned at -8 instead of the camera-derived value, so the plate keeps a
                // fixed depth while x and y follow the cursor.
                currentDragObj.transform.position = new Vector3(targetPosition.x, targetPosition.y, -8);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (currentDragObj != null)
            {
                // The drop ray reaches 10 units and uses layer mask 256 (1 << 8), so only
                // colliders on layer 8 can be targets.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 256);
                if (hit.collider != null)
                {
                    if (hit.collider.tag == "Kitchenware")
                    {
                        if (cookingObj != null && hit.collider.gameObject.GetComponent<DCG_Kitchenware>().IsKitchenwareUnlock())
                        {
                            // The pizza is handed over with a target scale of 0.38 on each axis; a
                            // false result leaves it on the plate and the step unchanged.
                            bool isPut = hit.collider.gameObject.GetComponent<DCG_Kitchenware>().PutFoodToKitchenware(cookingObj.transform, new Vector3(0.38f, 0.38f, 0.38f));
                            if (isPut)
                            {
                                // The pizza has left the plate. A successful put resets the cooking
                                // step and sets guide step 4, which DCG_GuideController turns into its
                                // animation.
                                cookingObj = null;
                                if (DCG_CookingController.controller != null)
                                {
                                    DCG_CookingController.controller.currentCookingStep = 0;
                                    DCG_CookingController.controller.currentStep = 4;
                                }
                            }
                        }
                    }
                    else if (hit.collider.tag == "Trash")
                    {
                        if (hit.collider.gameObject.GetComponent<DCG_Trash>().IsTrashUnlock())
                        {
                            DRADELIX_AudioManager.instance.PlaySound("sound_delete");
                            if (cookingObj != null)
                            {
                                // Destroying cookingObj also removes every later ingredient, since
                                // Cooking parents those under it.
                                Destroy(cookingObj);
                            }
                            if (DCG_CookingController.controller != null)
                            {
                                DCG_CookingController.controller.currentCookingStep = 0;
                            }
                        }
                    }
                }
                // Every release that began a drag tweens the plate back to initPutDownPosition
                // over 0.5 s, whether or not the drop hit a target.
                transform.DOMove(initPutDownPosition, 0.5f);
                currentDragObj = null;
            }
        }

        // After the level finishes, a return tween is started every frame, regardless of input.
        if (DCG_LevelController.controller != null && DCG_LevelController.controller.isLevelFinish)
        {
            transform.DOMove(initPutDownPosition, 0.5f);
        }
    }
    public override bool Cooking(GameObject food)
    {
        // The first ingredient is cookingObj itself, not one of its children.
        if (isRepeatPut(food.name) || (cookingObj != null && cookingObj.name == food.name))
        {
            return false;
        }

        // A child count equal to initChildCount means no ingredient has been parented to the plate
        // yet, so this food becomes the base.
        if (transform.childCount == initChildCount)
        {
            food.transform.SetParent(transform);
            cookingObj = food;
        }
        else
        {
            food.transform.SetParent(cookingObj.transform);
        }

        // Example: with two ingredients under the base, z = -0.1 * 2 - 0.1 = -0.3, so each new
        // topping sits 0.1 lower in z than the one before.
        pointCookingObj.transform.position = new Vector3(pointCookingObj.transform.position.x, pointCookingObj.transform.position.y, -0.1f * cookingObj.transform.childCount - 0.1f);
        food.transform.DOMove(pointCookingObj.transform.position, 0.2f);

        return true;
    }

}
