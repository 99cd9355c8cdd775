/*
 * Exposes one scene instance through a static field set in Awake, holding the shared cooking step,
 * the guide step that starts at -1, and a reset for the listed containers.
 */
using UnityEngine;

public class DCG_CookingController : MonoBehaviour
{
    //烹饪控制器(用来判断各个烹饪步骤)
    public static DCG_CookingController controller;
    [HideInInspector]
    public int currentCookingStep;
    [HideInInspector]
    public int currentStep=-1;
    //清复参与当前制作流程了的所有容器
    [SerializeField]
    private GameObject[] cleanObjs;

    void Awake()
    {
        controller = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //点击清扫餐盘
    public void CleanCooking()
    {
        // The step goes back to 0 before the containers are cleaned; every entry in cleanObjs must
        // carry a DCG_CleanChild or the loop throws.
        currentCookingStep = 0;
        for (int i = 0; i < cleanObjs.Length; i++)
        {
            cleanObjs[i].GetComponent<DCG_CleanChild>().Clean();
        }

    }
}
