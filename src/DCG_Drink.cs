/*
 * Makes a drink draggable with the mouse and hands it to a customer by name. A press on the
 * drink's own collider starts the drag if the drink is unlocked or has no DCG_Lock. Holding the
 * button moves it to the cursor at z -8. Release asks any Customer under the cursor to check the
 * drink's name, then tweens the drink back to where it started, so the drink itself is never
 * consumed.
 */
using DG.Tweening;
using UnityEngine;

public class DCG_Drink : MonoBehaviour
{
    GameObject currentDragObj;

    Vector3 initPutDownPosition;

    void Start()
    {
        initPutDownPosition = gameObject.transform.position;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                if (isDrinkUnlock())
                {
                    DRADELIX_AudioManager.instance.PlaySound("sound_choose");
                    currentDragObj = gameObject;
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
                // Mask 512 limits the hit to colliders on layer 9, and the tag check then picks
                // out customers.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 512);
                if (hit.collider != null)
                {
                    if (hit.collider.tag == "Customer")
                    {
                        hit.collider.transform.GetComponent<DCG_Customer>().CheckDrink(currentDragObj.name);
                    }
                }
            }
            // This runs on every release, whether or not a drag happened, so the drink always ends
            // up back at its start position after half a second.
            transform.DOMove(initPutDownPosition, 0.5f);
            currentDragObj = null;
        }
    }

    private bool isDrinkUnlock()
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
