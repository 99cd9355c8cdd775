/*
 * A packing bag that takes one cooked food from a kitchenware, plays its packing animation and can
 * then be dragged to a customer or the trash. PutFoodToPackingbag parents the food here. The bag
 * can be picked up only while it holds food, and every release tweens it back to its start
 * position.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Packingbag : MonoBehaviour
{
    [SerializeField]
    GameObject pointPackingbagObj;

    GameObject currentDragObj;
    GameObject putFoodObj;

    Vector3 initPutDownPosition;
    int initChildCount;

    void Start()
    {
        initPutDownPosition = gameObject.transform.position;
        initChildCount = gameObject.transform.childCount;
    }

    // Update is called once per frame
    void Update()
    {
        // Checking putFoodObj first means an empty bag ignores presses. Once the food is
        // destroyed, Unity's null comparison makes the bag count as empty again.
        if (putFoodObj != null && Input.GetMouseButtonDown(0))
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
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                currentDragObj.transform.position = new Vector3(mousePos.x, mousePos.y, -8);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (currentDragObj != null)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 512);
                if (hit.collider != null && hit.collider.tag == "Customer")
                {
                    if (putFoodObj != null)
                    {
                        hit.collider.transform.GetComponent<DCG_Customer>().CheckFood(putFoodObj.transform);
                        // Once the destroy completes at the end of the frame, the bag's child
                        // count is back at its starting value, so it can accept the next food.
                        Destroy(putFoodObj);
                    }
                }

                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 256);
                if (hit.collider != null && hit.collider.tag == "Trash" && hit.collider.gameObject.GetComponent<DCG_Trash>().IsTrashUnlock())
                {
                    DRADELIX_AudioManager.instance.PlaySound("sound_delete");

                    if (putFoodObj != null)
                    {
                        Destroy(putFoodObj);
                    }
                }
            }
            transform.DOMove(initPutDownPosition, 0.5f);
            currentDragObj = null;
        }
    }

    /// <summary>
    /// 食材放入包装袋
    /// </summary>
    public bool PutFoodToPackingbag(Transform food)
    {
        // Accepts food only when no child beyond those present at Start is attached, so the bag
        // holds one food at a time.
        if (transform.childCount == initChildCount)
        {
            putFoodObj = food.gameObject;

            food.SetParent(transform);
            // Every packed food gets this fixed scale. The move to the packing point is tweened
            // over 0.6 seconds while the animation plays.
            food.localScale = new Vector3(0.58f, 0.58f, 0.58f);
            food.DOMove(pointPackingbagObj.transform.position, 0.6f);

            transform.GetComponent<Animator>().Play("Pakcing");

            return true;
        }
        return false;
    }

    public void OnPakcingEventCall()
    {
        if (putFoodObj != null)
        {
            putFoodObj.SetActive(false);
        }

        // Assigns 5 rather than incrementing, so packing jumps the step to 5 from any earlier
        // value.
        DCG_CookingController.controller.currentStep = 5;
    }
}
