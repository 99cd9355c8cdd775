/*
 * Lets a finished dish be dragged to a customer, the trash or a plate. A press on the dish (mask
 * 1024) stops every entry in cookingStateChanges, so cooking pauses while it is held. On release
 * it is checked against a customer (mask 512), an unlocked trash (mask 256) and a plate (mask
 * 2048), in that order. If a plate accepts it, the dish stays there. If no plate accepts it, it
 * tweens back to its start, and the state changes restart when the tween ends.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DCG_FoodCooked : MonoBehaviour
{
    public DCG_StateChange[] cookingStateChanges;

    GameObject currentDragObj;

    Vector3 initPutDownPosition;
    int initChildCount;

    [Header("Put to other food")]
    [SerializeField]
    int putOtherFoodChildIndex = -1;

    [SerializeField]
    bool isCanToCustomer = true;

    void Start()
    {
        initPutDownPosition = gameObject.transform.position;
        initChildCount = gameObject.transform.childCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 1024);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                DRADELIX_AudioManager.instance.PlaySound("sound_choose");

                currentDragObj = gameObject;
                for (int i = 0; i < cookingStateChanges.Length; i++)
                {
                    cookingStateChanges[i].StopChange();
                }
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
                // A delivered dish is passed to the customer's CheckFood and then destroyed.
                // Destroy is deferred to the end of the frame, so the trash and plate checks below
                // still run in this frame.
                if (isCanToCustomer && hit.collider != null && hit.collider.tag == "Customer")
                {
                    hit.collider.transform.GetComponent<DCG_Customer>().CheckFood(transform);
                    Destroy(gameObject);
                }

                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 256);
                if (hit.collider != null && hit.collider.tag == "Trash" && hit.collider.gameObject.GetComponent<DCG_Trash>().IsTrashUnlock())
                {
                    DRADELIX_AudioManager.instance.PlaySound("sound_delete");
                    Destroy(gameObject);
                }

                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 2048);
                if (hit.collider != null && hit.collider.tag == "Plate")
                {
                    if (hit.collider.GetComponent<DCG_Plate>().PutFoodToPlate(gameObject, putOtherFoodChildIndex))
                    {
                        DRADELIX_AudioManager.instance.PlaySound("sound_putdown");

                        // Once plated, the dish's own state change and collider are turned off, so
                        // it stops changing state and no longer answers the press raycast. The
                        // early return skips the snap-back.
                        gameObject.GetComponent<DCG_StateChange>().enabled = false;
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        currentDragObj = null;

                        return;
                    }
                }
            }
            if (currentDragObj != null)
            {
                // State changes resume only after the return tween completes, so cooking does not
                // progress during the half-second flight back.
                transform.DOMove(initPutDownPosition, 0.5f).OnComplete(() =>
                {
                    for (int i = 0; i < cookingStateChanges.Length; i++)
                    {
                        cookingStateChanges[i].StartChange();
                    }
                });
                currentDragObj = null;
            }
        }
    }
}
