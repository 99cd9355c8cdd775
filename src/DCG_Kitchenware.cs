/*
 * Holds at most one food on a piece of cookware and shows its cooking progress.
 * PutFoodToKitchenware places food by parenting it here at the cooking point and showing the
 * countdown clock, and PutAddObjToFood puts add-ons under that food. Occupancy is judged by child
 * count alone. Each frame the progress image mirrors the registered DCG_StateChange. Once the
 * clock is hidden, a click hands the food to the packing bag.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Kitchenware : MonoBehaviour
{
    [Header("Point")]
    [SerializeField]
    [Tooltip("cooking point position")]
    GameObject pointCookingObj;

    [SerializeField]
    [Tooltip("additive point position")]
    GameObject pointAdditiveObj;

    [Header("Cound down clock")]
    [SerializeField]
    [Tooltip("can null;only the clock hide can be removed food")]
    GameObject clockObj;

    [Header("Cooking progress")]
    [SerializeField]
    [Tooltip("can null;show food cooked progress")]
    Image cookingProgressImage;
    /// <summary>
    /// Set from outside through SetCookingStateChange. While it is null or disabled, the progress
    /// image shows 0.
    /// </summary>
    DCG_StateChange cookingStateChange;

    [Header("Packingbag")]
    [SerializeField]
    [Tooltip("can null;click on the kitchenware to move the food into the packingbag")]
    DCG_Packingbag packingbag;

    int initChildCount;

    GameObject putFoodObj;

    // Use this for initialization
    void Start()
    {
        initChildCount = transform.childCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (cookingProgressImage != null)
        {
            if (cookingStateChange != null && cookingStateChange.enabled)
            {
                cookingProgressImage.fillAmount = cookingStateChange.GetCookedProgress();
            }
            else
            {
                cookingProgressImage.fillAmount = 0;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 256);
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                // Packing needs a clock object that is inactive, a held food and a bag that
                // accepts it. With no clockObj assigned, a click never packs.
                if (clockObj != null && !clockObj.activeSelf && putFoodObj != null && packingbag != null && packingbag.PutFoodToPackingbag(putFoodObj.transform))
                {
                    DRADELIX_AudioManager.instance.PlaySound("sound_oven_open");

                    // The bag reparents the food, so the child count drops back and
                    // IsKitchenwareNull becomes true again.
                    putFoodObj = null;
                }
            }
        }
    }

    /// <summary>
    /// 放置食材
    /// </summary>
    public bool PutFoodToKitchenware(Transform food, Vector3 foodScale)
    {
        // Refuses a second food while anything beyond the starting children is attached.
        if (IsKitchenwareNull())
        {
            putFoodObj = food.gameObject;
            food.SetParent(transform);
            food.position = pointCookingObj.transform.position;
            food.localScale = foodScale;
            if (clockObj != null)
            {
                clockObj.SetActive(true);
            }
            DRADELIX_AudioManager.instance.PlaySound("sound_oven_open");

            return true;
        }
        return false;
    }
    /// <summary>
    /// 放置附加物
    /// </summary>
    public bool PutAddObjToFood(GameObject addObj, bool isShowAddObj = true)
    {
        // Add-ons are parented to the held food, not to the cookware. They leave the child count
        // unchanged and move with the food.
        if (!IsKitchenwareNull() && putFoodObj != null)
        {
            addObj.transform.SetParent(putFoodObj.transform);
            addObj.transform.position = putFoodObj.transform.position;
            if (!isShowAddObj)
            {
                addObj.SetActive(false);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 厨具是否为空
    /// </summary>
    public bool IsKitchenwareNull()
    {
        // For example, with two children at Start, placing a food makes three, so this returns
        // false until the food is moved away or destroyed.
        return initChildCount == transform.childCount;
    }
    /// <summary>
    /// 厨具是否已解锁
    /// </summary>
    public bool IsKitchenwareUnlock()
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

    public Vector3 GetCookingPoint()
    {
        return pointCookingObj.transform.position;
    }

    public Vector3 GetAdditivePoint()
    {
        return pointAdditiveObj.transform.position;
    }

    public void SetCookingStateChange(DCG_StateChange stateChange)
    {
        cookingStateChange = stateChange;
    }
}
