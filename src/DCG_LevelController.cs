/*
 * Runs the level loop. Start reads the saved finished level, advances to the next level and
 * derives its targets. StartLevel runs the countdown; when it reaches zero the level is marked
 * finished, and after a short delay the coin total is compared with the target and progress is
 * saved. Each reset pushes the level's wait time and order ranges into the customer controller.
 * That controller and the food and drink controller must therefore exist in the scene before Start
 * runs. Coins come in through AddCoin.
 */
using UnityEngine;
using System.Collections;

public class DCG_LevelController : MonoBehaviour
{

    public static DCG_LevelController controller;

    [HideInInspector]
    public int coinCount;

    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public LevelInfo currentLevelInfo;

    [HideInInspector]
    public float countDownTime;

    [HideInInspector]
    public bool isLevelFinish;
    [HideInInspector]
    public bool isTargetSuccess;

    private bool isLevelProcess;

    [Header("Target Coin")]
    [SerializeField]
    private int targetCoinBase = 10;
    [SerializeField]
    private int targetCoinStep = 10;

    [Header("Level Time")]
    [SerializeField]
    private int levelTimeBase = 30;
    [SerializeField]
    private int levelTimeStep = 5;

    [Header("Customer Wait Time")]
    [SerializeField]
    private int customerWaitTimeMin = 15;
    [SerializeField]
    private int customerWaitTimeMax = 30;

    [Header("Food And Drink UP")]
    [SerializeField]
    private int levelUpFoodIndexStep = 3;
    [SerializeField]
    private int openNextDrinkLevel = 3;

    void Awake()
    {
        controller = this;
    }

    // Use this for initialization
    void Start()
    {
        // currentLevel holds the saved finished level here, so ToNextLevelData plays the level
        // after it; a saved 0 means level 1.
        currentLevel = DCG_DataManager.instance.GetFinishLevel();
        ToNextLevelData();
    }

    // Update is called once per frame
    void Update()
    {
        if (isLevelProcess)
        {
            countDownTime -= Time.deltaTime;

            if (countDownTime <= 0)
            {
                // finishLevel clears isLevelProcess, so it runs once per countdown even though
                // countDownTime stays at or below zero.
                finishLevel();
            }
        }
    }

    //切换到下一关数据
    public void ToNextLevelData()
    {
        isLevelFinish = false;
        currentLevel++;
        currentLevelInfo = getLevelInfo(currentLevel);
        resetGameLevelInfo();
    }

    //重新开始当前关信息
    public void ToRestartLevelData()
    {
        isLevelFinish = false;
        // Keeps the same level number and LevelInfo, and only resets coins, time and the customer
        // settings.
        resetGameLevelInfo();
    }

    //开始关卡
    public void StartLevel()
    {
        // Neither reset sets isLevelProcess, so the countdown waits for this call.
        isLevelProcess = true;
    }

    //关卡完成
    private void finishLevel()
    {
        isLevelProcess = false;
        isLevelFinish = true;
        StartCoroutine("IE_CheckResult");
    }

    private IEnumerator IE_CheckResult()
    {
        //让金币动画播放一会
        yield return new WaitForSeconds(0.1f);
        //开始判断胜利或者失败
        if (coinCount >= currentLevelInfo.targetCoinCount)
        {
            isTargetSuccess = true;
            // A pass saves this level as finished; a miss saves 0, so the next Start begins again
            // at level 1 and the guide shows again.
            DCG_DataManager.instance.SaveFinishLevel(currentLevel);
        }
        else
        {
            isTargetSuccess = false;
            DCG_DataManager.instance.SaveFinishLevel(0);
        }
    }

    private void resetGameLevelInfo()
    {
        //设置关卡基本信息
        coinCount = 0;
        countDownTime = currentLevelInfo.levelTime;

        //设置客户等待时间、订单信息
        DCG_CustomerController.controller.customerWaitTime = currentLevelInfo.customerWaitTime;
        DCG_CustomerController.controller.orderFoodIndexMin = currentLevelInfo.orderFoodIndexMin;
        DCG_CustomerController.controller.orderFoodIndexMax = currentLevelInfo.orderFoodIndexMax;
        DCG_CustomerController.controller.orderDrinkIndexMin = currentLevelInfo.orderDrinkIndexMin;
        DCG_CustomerController.controller.orderDrinkIndexMax = currentLevelInfo.orderDrinkIndexMax;

    }

    //获取第几关信息
    private LevelInfo getLevelInfo(int level)
    {
        LevelInfo currentLevelInfo = new LevelInfo();
        //关卡目标
        currentLevelInfo.targetCoinCount = targetCoinBase + currentLevel * targetCoinStep;
        //关卡时间
        currentLevelInfo.levelTime = levelTimeBase + currentLevel * levelTimeStep;
        //等待时间
        currentLevelInfo.customerWaitTime = Mathf.Clamp(customerWaitTimeMax - currentLevel, customerWaitTimeMin, customerWaitTimeMax);

        //食物和饮料
        if (currentLevel >= DCG_FoodDrinkController.controller.GetFoodMenuCount())
        {
            currentLevelInfo.orderFoodIndexMin = 0;
            currentLevelInfo.orderFoodIndexMax = DCG_FoodDrinkController.controller.GetFoodMenuCount();
        }
        else
        {
            // Example with step 3: level 5 gives min Clamp(2, 0, 5) = 2 and max 5, so menus 2 to 4
            // can be ordered because the customer's Random.Range excludes the max; level 1 allows
            // only menu 0.
            currentLevelInfo.orderFoodIndexMin = Mathf.Clamp(currentLevel - levelUpFoodIndexStep, 0, currentLevel);
            currentLevelInfo.orderFoodIndexMax = currentLevel;
        }

        // With the default of 3, only drink 0 is ordered through level 3, and all drinks open from
        // level 4.
        if (currentLevel > openNextDrinkLevel)
        {
            currentLevelInfo.orderDrinkIndexMin = 0;
            currentLevelInfo.orderDrinkIndexMax = DCG_FoodDrinkController.controller.GetDrinkCount();
        }
        else
        {
            currentLevelInfo.orderDrinkIndexMin = 0;
            currentLevelInfo.orderDrinkIndexMax = 1;
        }

        return currentLevelInfo;
    }

    public void AddCoin(int count)
    {
        coinCount += count;
    }

    /// <summary>
    /// Each max is an exclusive bound, because the customer controller passes these values straight
    /// to integer Random.Range.
    /// </summary>
    [System.Serializable]
    public class LevelInfo
    {
        public int targetCoinCount;

        public float levelTime;
        public float customerWaitTime;

        public int orderFoodIndexMin;
        public int orderFoodIndexMax;
        public int orderDrinkIndexMin;
        public int orderDrinkIndexMax;
    }
}
