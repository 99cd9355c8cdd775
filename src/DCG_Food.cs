/*
 * Turns a sprite into a source of ingredients. Pressing it spawns a drag copy from dragPrefab that
 * follows the cursor. Releasing destroys that copy, and if the cursor is over an object whose tag
 * matches putTag, it spawns a putDownPrefab instance for a kitchenware's DCG_Cooking or a
 * DCG_Plate to accept. A rejected instance is destroyed. When a DCG_CookingController exists, the
 * source reacts only during its own cooking step, and an accepted kitchenware drop advances the
 * controller's counters.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Food : MonoBehaviour
{
    [SerializeField]
    GameObject dragPrefab;
    [SerializeField]
    GameObject putDownPrefab;

    [Header("Step")]
    [SerializeField]
    int step;
    [SerializeField]
    bool isAddStep;

    [Header("Drag")]
    [SerializeField]
    [Tooltip("can null;drag state show image")]
    SpriteRenderer foodSpriteRenderer;
    [SerializeField]
    Sprite dragStateShowSprite;
    [SerializeField]
    Sprite showStateSprite;

    GameObject dragObj;

    [Header("Put")]
    [SerializeField]
    [Tooltip("default Kitchenware,can put to the obj tag")]
    string putTag = "Kitchenware";

    [Header("Put to other food")]
    [SerializeField]
    [Tooltip("default -1,don't put to other food")]
    int putOtherFoodChildIndex = -1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Without a controller there are no steps, so every source stays interactive.
        if (DCG_CookingController.controller != null && step != DCG_CookingController.controller.currentCookingStep)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // No layer mask is given, so the first collider the ray hits must be this object for
            // the press to count.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                if (isFoodUnlock())
                {
                    DRADELIX_AudioManager.instance.PlaySound("sound_choose");

                    // The source stays in place and only this spawned copy is dragged, so one
                    // source can supply any number of ingredients.
                    dragObj = Instantiate(dragPrefab);
                    dragObj.transform.position = transform.position;

                    if (foodSpriteRenderer != null)
                    {
                        foodSpriteRenderer.sprite = dragStateShowSprite;
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (dragObj != null)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                dragObj.transform.position = new Vector3(mousePos.x, mousePos.y, -8);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (dragObj != null)
            {
                // The drag copy is removed on every release. What lands is a fresh putDownPrefab
                // instance.
                Destroy(dragObj);

                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider != null)
                {
                    // Both comparisons must hold. A putTag other than Kitchenware or Plate
                    // therefore makes every drop do nothing apart from the sprite reset.
                    if (putTag == hit.collider.tag && hit.collider.tag == "Kitchenware")
                    {
                        // Kitchenware that has a DCG_Kitchenware component must be unlocked. A
                        // Kitchenware-tagged object without one skips the lock check and goes
                        // straight to Cooking in the else branch.
                        if (hit.collider.gameObject.GetComponent<DCG_Kitchenware>() != null)
                        {
                            if (hit.collider.gameObject.GetComponent<DCG_Kitchenware>().IsKitchenwareUnlock())
                            {
                                GameObject putDownObj = Instantiate(putDownPrefab);
                                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                                // The instance is placed where the cursor was released, at z 0,
                                // before Cooking is asked to take it.
                                putDownObj.transform.position = new Vector3(mousePos.x, mousePos.y, 0);

                                if (hit.collider.transform.GetComponent<DCG_Cooking>().Cooking(putDownObj))
                                {
                                    DRADELIX_AudioManager.instance.PlaySound("sound_putdown");

                                    // currentStep advances on every accepted drop,
                                    // currentCookingStep only when isAddStep is set, so several
                                    // ingredients can share one cooking step. With no controller
                                    // there are no steps to advance.
                                    if (DCG_CookingController.controller != null)
                                    {
                                        DCG_CookingController.controller.currentStep++;
                                        if (isAddStep)
                                        {
                                            DCG_CookingController.controller.currentCookingStep++;
                                        }
                                    }
                                }
                                else
                                {
                                    // A refused ingredient is destroyed so that no stray copy is
                                    // left in the scene.
                                    Destroy(putDownObj);
                                }
                            }
                        }
                        else
                        {
                            GameObject putDownObj = Instantiate(putDownPrefab);
                            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            putDownObj.transform.position = new Vector3(mousePos.x, mousePos.y, 0);

                            if (hit.collider.transform.GetComponent<DCG_Cooking>().Cooking(putDownObj))
                            {
                                DRADELIX_AudioManager.instance.PlaySound("sound_putdown");

                                if (DCG_CookingController.controller != null)
                                {
                                    DCG_CookingController.controller.currentStep++;
                                    if (isAddStep)
                                    {
                                        DCG_CookingController.controller.currentCookingStep++;
                                    }
                                }
                            }
                            else
                            {
                                Destroy(putDownObj);
                            }
                        }
                    }
                    else if (putTag == hit.collider.tag && hit.collider.tag == "Plate")
                    {
                        // Unlike the kitchenware case, no position is set here before the plate is
                        // asked to take the instance.
                        GameObject putDownObj = Instantiate(putDownPrefab);

                        if (hit.collider.transform.GetComponent<DCG_Plate>().PutFoodToPlate(putDownObj, putOtherFoodChildIndex))
                        {
                            DRADELIX_AudioManager.instance.PlaySound("sound_putdown");
                        }
                        else
                        {
                            Destroy(putDownObj);
                        }
                    }
                }
                // Restores the normal sprite after every release that ended a drag, whether or not
                // the drop was accepted.
                if (foodSpriteRenderer != null)
                {
                    foodSpriteRenderer.sprite = showStateSprite;
                }
            }
        }
    }

    /// <summary>
    /// An object without DCG_Lock counts as unlocked. With one, its IsUnlock result decides.
    /// </summary>
    private bool isFoodUnlock()
    {
        if (gameObject.GetComponent<DCG_Lock>() != null)
        {
            if (gameObject.GetComponent<DCG_Lock>().IsUnlock())
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }
}
