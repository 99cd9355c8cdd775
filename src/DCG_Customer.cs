/*
 * Runs one customer's order from setup to departure. InitCustomer picks a food menu and perhaps a
 * drink from the food-drink controller. Update advances a patience timer, drives the slider and
 * fill image, and turns the customer angry past a fraction of the wait. It sends the customer away
 * when time runs out, when every shown order is served, or when the level finishes. CheckFood and
 * CheckDrink score deliveries into payMoney, and leavePayMoney pays that out once before
 * destroying the customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 顧客
/// </summary>
public class DCG_Customer : MonoBehaviour {
	/// <summary>
	/// 等待時間
	/// </summary>
	float waitTime;


	#region inspector參數設定

	/// <summary>
	/// Seconds of patience; InitCustomer replaces this inspector value with its waitTime argument.
	/// </summary>
	[Header("Wait")]

	[SerializeField]
	float waitAllTime = 20f;


	[SerializeField]
	Slider timeSlider;

	[SerializeField]
	Image timeFillImage;


	[SerializeField]
	GameObject angryObj;
	/// <summary>
	/// Fraction of the wait after which the customer turns angry, once; with 20 seconds and 0.7
	/// that happens after 14 seconds.
	/// </summary>
	[Header("State")]

	[SerializeField]
	[Range(0.5f, 0.9f)]
	float angryPercentage = 0.7f;

	[SerializeField]
	Sprite angrySprite;

	[SerializeField]
	Sprite happySprite;


	[Header("Food")]

	[SerializeField]
	protected GameObject orderFoodObj;

	/// <summary>
	/// Names removed from the delivered items in CheckFood so they never count as unordered extras.
	/// </summary>
	[SerializeField]
	protected string[] ignoreObjNames;


	/// <summary>
	/// When true, the delivered object's own name counts as a food alongside its children.
	/// </summary>
	[Header("Food Check")]

	[SerializeField]
	protected bool isCheckFoodNodeName = true;

	/// <summary>
	/// Only the part of each delivered name before this character is compared, so "egg_1" compares
	/// as "egg".
	/// </summary>
	[SerializeField]
	protected char checkFoodSplitStr = '_';

	/// <summary>
	/// Minimum fraction of ordered foods that must match for a delivery to be accepted; 1 requires
	/// an exact plate.
	/// </summary>
	[SerializeField]
	[Range(0.6f, 1f)]
	protected float foodInspecPercentage = 1f;

	/// <summary>
	/// When true, any rejected food or drink makes the customer leave at once.
	/// </summary>
	[SerializeField]
	protected bool isFlaseFoodOrDrinkLeave = true;


	[Header("Drink")]

	[SerializeField]
	GameObject orderDrinkObj;


	[Header("Coin")]

	[SerializeField]
	GameObject pointCoin;

	#endregion




	/// <summary>
	/// 料理清單
	/// </summary>
	protected List<string> foodNames = new List<string>();


	/// <summary>
	/// 缺少的數量
	/// </summary>
	protected float foodBeShortOfCount;


	/// <summary>
	/// 必須付出的金額
	/// </summary>
	protected float foodMoney;


	/// <summary>
	/// 飲料名稱
	/// </summary>
	string drinkName = string.Empty;


	/// <summary>
	/// 飲料金額
	/// </summary>
	int drinkMoney;


	/// <summary>
	/// 付錢的金額
	/// </summary>
	protected int payMoney;


	/// <summary>
	/// 是否已離開
	/// </summary>
	bool isLeave;


	/// <summary>
	/// 是否已生氣
	/// </summary>
	bool isAngry;



	void Start() {

	}

	void Update() {
		if (isLeave) {
			return;
		}

		// Checked before time is added, so the customer leaves on the first frame after the wait
		// is used up.
		if (waitTime >= waitAllTime) {
			//離開付金額
			leavePayMoney();
		} else {
			waitTime += Time.deltaTime;

			if (timeSlider) {
				timeSlider.value = waitTime / waitAllTime;
			}

			if (timeFillImage) {
				// The fill image counts down from 1 to 0 while the slider counts up.
				timeFillImage.fillAmount = (waitAllTime - waitTime) / waitAllTime;
			}

			//食物與飲料皆吃完
			if ((!orderFoodObj.activeSelf && orderDrinkObj != null && !orderDrinkObj.activeSelf) || (!orderFoodObj.activeSelf && orderDrinkObj == null)) {
				//離開付金額
				leavePayMoney();
			}

			if (!isAngry && waitTime / waitAllTime >= angryPercentage) {	//生氣
				isAngry = true;
				showAngry();
			}
		}

		//關卡結束 離開
		if (DCG_LevelController.controller != null && DCG_LevelController.controller.isLevelFinish) {
			// leavePayMoney ignores repeat calls, so calling it again here on the same frame does
			// nothing.
			leavePayMoney();
		}
	}


	/// <summary>
	/// 初始化顧客
	/// </summary>
	/// <param name="foodMenuIndex">菜色編號</param>
	/// <param name="drinkIndex">飲料編號</param>
	/// <param name="waitTime">等待時間</param>
	public void InitCustomer(int foodMenuIndex, int drinkIndex, float waitTime) {
		// Each customer gets its own wait time, which overrides the inspector value.
		waitAllTime = waitTime;


		//隱藏
		orderFoodObj.SetActive(false);

		//50%
		// Random.Range over -1..1 checked for >= 0 gives roughly even odds.
		if (UnityEngine.Random.Range(-1f, 1f) >= 0) {
			setFood(foodMenuIndex);
		}


		// The drink order is optional on the prefab; without orderDrinkObj the customer only ever
		// orders food.
		if (orderDrinkObj != null) {
			//隱藏
			orderDrinkObj.SetActive(false);

			//50%
			if (UnityEngine.Random.Range(-1f, 1f) >= 0) {
				setDrink(drinkIndex);
			}
		}


		//沒有食物和飲料
		if ((!orderFoodObj.activeSelf && orderDrinkObj != null && !orderDrinkObj.activeSelf) || (!orderFoodObj.activeSelf && orderDrinkObj == null)) {
			//強制顯示食物
			setFood(foodMenuIndex);
		}
	}


	/// <summary>
	/// 判斷料理
	/// </summary>
	/// <param name="food"></param>
	/// <returns></returns>
	public bool CheckFood(Transform food) {
		//是否有顯示食物訂單
		if (orderFoodObj.activeSelf) {
			// Starts at the ordered count and is lowered for each ordered food not found, then for
			// each unordered extra.
			foodBeShortOfCount = foodNames.Count;	//原本需要數量

			List<string> checkFoodNames = new List<string>();	//被丟進來的食物 檢查用

			if (isCheckFoodNodeName) {	//第一層
				checkFoodNames.Add(food.name.Split(checkFoodSplitStr)[0]);
			}

			//其他層
			for (int i = 0; i < food.childCount; i++) {
				checkFoodNames.Add(food.GetChild(i).name.Split(checkFoodSplitStr)[0]);
			}


			//確認是否爲訂單上的必須食物
			for (int i = 0; i < foodNames.Count; i++) {
				// Remove takes out one copy only, so an order listing the same food twice needs
				// two matching items.
				if (checkFoodNames.Contains(foodNames[i])) {
					checkFoodNames.Remove(foodNames[i]);
				} else {
					//沒有的話 扣需要數量
					foodBeShortOfCount--;
				}
			}


			//忽略特殊物件
			for (int i = 0; i < ignoreObjNames.Length; i++) {
				checkFoodNames.Remove(ignoreObjNames[i]);
			}


			//計算數量
			foodBeShortOfCount = Mathf.Clamp((foodBeShortOfCount - checkFoodNames.Count), 0, foodBeShortOfCount);
			if ((foodBeShortOfCount / foodNames.Count) >= foodInspecPercentage) {
				// Pay scales with the matched fraction, so an accepted but partial plate earns a
				// rounded share of foodMoney.
				payMoney += Mathf.RoundToInt(foodMoney * (foodBeShortOfCount / foodNames.Count));
				orderFoodObj.SetActive(false);

				showHappy();

				return true;
			}
		}


		// Reached both when no food order is showing and when the match fell short.
		showAngry();

		if (isFlaseFoodOrDrinkLeave) {
			leavePayMoney();
		}

		return false;
	}

	/// <summary>
	/// 判斷飲料
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public bool CheckDrink(string name) {
		//是否有顯示食物訂單
		if (orderDrinkObj != null && orderDrinkObj.activeSelf) {
			// Drinks match only by the exact full name, while foods compare only the prefix.
			if (drinkName == name) {
				payMoney += drinkMoney;
				orderDrinkObj.SetActive(false);

				showHappy();

				return true;
			}
		}

		showAngry();

		if (isFlaseFoodOrDrinkLeave) {
			leavePayMoney();
		}

		return false;
	}


	/// <summary>
	/// 離開
	/// </summary>
	protected void leavePayMoney() {
		// Update, both checks and the level end can all call this, so the guard makes departure
		// happen once.
		if (isLeave) {
			return;
		}

		isLeave = true;

		//付錢
		if (payMoney > 0) {
			var coinObj = Instantiate(DCG_CustomerController.controller.coinPrefab);
			coinObj.transform.position = pointCoin.transform.position;
			coinObj.GetComponent<DCG_Coin>().CreateCoin(payMoney);

			// The coin rises half a unit and is destroyed as its 0.6-second tween ends.
			coinObj.transform.DOMoveY(coinObj.transform.position.y + 0.5f, 0.6f);
			Destroy(coinObj, 0.6f);

			//額外存入遊戲
			if (DCG_LevelController.controller != null) {
				DCG_LevelController.controller.AddCoin(payMoney);
			}
		}


		//自我銷毀
		Destroy(gameObject, 1.2f);
	}


	/// <summary>
	/// 顯示生氣
	/// </summary>
	protected void showAngry() {
		if (angrySprite) {
			GetComponent<SpriteRenderer>().sprite = angrySprite;
		}

		if (angryObj != null) {
			angryObj.SetActive(true);
		}
	}
	/// <summary>
	/// 顯示滿意
	/// </summary>
	protected void showHappy() {
		if (happySprite) {
			GetComponent<SpriteRenderer>().sprite = happySprite;
		}

		if (angryObj != null) {
			angryObj.SetActive(false);
		}
	}
	/// <summary>
	/// 設定食物
	/// </summary>
	/// <param name="index"></param>
	protected virtual void setFood(int index) {
		DCG_FoodDrinkController.FoodMenu currentFoodData = DCG_FoodDrinkController.controller.GetFoodMenuData(index);
		foodNames = new List<string>(currentFoodData.foods);
		foodMoney = currentFoodData.foodMoney;


		orderFoodObj.SetActive(true);
		for (int i = 0; i < orderFoodObj.transform.childCount; i++) {
			GameObject foodObj = orderFoodObj.transform.GetChild(i).gameObject;
			// Only icons whose names are in the chosen menu's food list stay visible; every other
			// child of orderFoodObj is hidden.
			if (foodNames.Contains(foodObj.name)) {
				foodObj.SetActive(true);
			} else {
				foodObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 設定飲料
	/// </summary>
	/// <param name="index"></param>
	protected virtual void setDrink(int index) {
		DCG_FoodDrinkController.Drink currentDrinkData = DCG_FoodDrinkController.controller.GetDrinkData(index);
		drinkName = currentDrinkData.drink;
		drinkMoney = currentDrinkData.drinkMoney;


		orderDrinkObj.SetActive(true);
		for (int i = 0; i < orderDrinkObj.transform.childCount; i++) {
			GameObject drinkObj = orderDrinkObj.transform.GetChild(i).gameObject;
			if (drinkObj.name == drinkName) {
				drinkObj.SetActive(true);
			} else {
				drinkObj.SetActive(false);
			}
		}
	}
}
