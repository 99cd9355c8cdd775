/*
 * Spawns customers into free wait positions from a coroutine and gives each an order and a
 * patience time. The level controller writes the public order ranges and wait time before
 * spawning. The coroutine counts surplusCustomerCount down from customerCount and checks every 2
 * seconds for a wait position with no children.
 */
using UnityEngine;
using System.Collections;

public class DCG_CustomerController : MonoBehaviour
{

    public static DCG_CustomerController controller;

    public bool isCreateInStart = false;
    public GameObject[] customerPrefabs;
    [Header("Customer")]
    public GameObject coinPrefab;

    [HideInInspector]
    public int orderFoodIndexMin;
    [HideInInspector]
    public int orderDrinkIndexMin;
    [HideInInspector]
    public int surplusCustomerCount;

    [SerializeField]
    private int customerCount = 200;
    [SerializeField]
    private float customerIntervalTime = 4;
    [SerializeField]
    private GameObject[] waitPositionObjs;

    [HideInInspector]
    public float customerWaitTime = 20;
    [HideInInspector]
    public int orderFoodIndexMax = 1;
    [HideInInspector]
    public int orderDrinkIndexMax = 1;

    void Awake()
    {
        controller = this;
    }

    // Use this for initialization
    void Start()
    {
        if (isCreateInStart)
        {
            StartCreateCustomer();
        }
    }

    /// <summary>
    /// 开始创建客户
    /// </summary>
    public void StartCreateCustomer()
    {
        // Started by name so that StopCreateCustomer can stop it with the same string.
        StartCoroutine("IE_CreateCustomer");
    }

    /// <summary>
    /// 停止创建客户
    /// </summary>
    public void StopCreateCustomer()
    {
        StopCoroutine("IE_CreateCustomer");
    }

    private IEnumerator IE_CreateCustomer()
    {
        // Each start refills the remaining count from customerCount.
        surplusCustomerCount = customerCount;
        while (surplusCustomerCount > 0)
        {
            //没等待位时2m后在判断，确保客户已经进入等待位后才执行下面代码
            yield return new WaitForSeconds(2);
            // A free position is found at check time, but it is only filled after the further wait
            // below.
            int waitPointIndex = getWaitPointIndex();
            if (waitPointIndex != -1)
            {
                // Together with the 2 s check, this spaces customers customerIntervalTime apart:
                // with the default 4, 2 + (4 - 2) = 4 s.
                yield return new WaitForSeconds(customerIntervalTime - 2);
                surplusCustomerCount--;
                createCustomer(waitPointIndex);
            }
        }
    }

    private void createCustomer(int waitIndex)
    {
        //声音
        DRADELIX_AudioManager.instance.PlaySound("sound_customer");

        GameObject currentCustomer = Instantiate(customerPrefabs[Random.Range(0, customerPrefabs.Length)]);
        // Integer Random.Range excludes the max, so with a min of 0 and a max of 1 the order index
        // is always 0.
        currentCustomer.GetComponent<DCG_Customer>().InitCustomer(Random.Range(orderFoodIndexMin, orderFoodIndexMax), Random.Range(orderDrinkIndexMin, orderDrinkIndexMax), customerWaitTime);
        // Parenting the customer under the wait position is what marks that position busy for
        // getWaitPointIndex.
        currentCustomer.transform.SetParent(waitPositionObjs[waitIndex].transform);
        currentCustomer.transform.position = waitPositionObjs[waitIndex].transform.position;
    }

    //获取空闲的等待点
    private int getWaitPointIndex()
    {
        // Scans in array order and returns the first position with no children, or -1 when every
        // position is taken.
        for (int i = 0; i < waitPositionObjs.Length; i++)
        {
            if (waitPositionObjs[i].transform.childCount == 0)
            {
                return i;
            }
        }
        return -1;
    }
}
