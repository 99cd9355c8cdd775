/*
 * Base behaviour for cookware that takes ingredients. On Start it records its starting position
 * and child count, and subclasses override Cooking to accept a dropped object. isRepeatPut looks
 * for a child of cookingObj with a matching name.
 */
using UnityEngine;

public class DCG_Cooking : MonoBehaviour
{
    [SerializeField]
    protected int step;
    protected GameObject cookingObj;

    protected Vector3 initPutDownPosition;
    protected int initChildCount;

    void Start()
    {
        initPutDownPosition = gameObject.transform.position;
        initChildCount = gameObject.transform.childCount;
    }

    /// <summary>
    /// 是否重复放食材
    /// </summary>
    protected bool isRepeatPut(string putName)
    {
        if (cookingObj != null)
        {
            for (int i = 0; i < cookingObj.transform.childCount; i++)
            {
                if (cookingObj.transform.GetChild(i).name == putName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The default refuses everything, and DCG_Food then destroys the copy it spawned. Only
    /// overrides that return true keep a dropped ingredient.
    /// </summary>
    public virtual bool Cooking(GameObject food)
    {
        return false;
    }
}
