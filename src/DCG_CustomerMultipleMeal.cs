/*
 * A customer whose food order appears one item at a time. Its setFood loads the same menu data as
 * the base class. Instead of toggling icons by name, it then starts a coroutine that reveals the
 * next ordered food every foodShowInterval seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 顧客 多餐點
/// </summary>
public class DCG_CustomerMultipleMeal : DCG_Customer {
	#region inspector參數設定

	[Header("Multiple Meal")]

	[SerializeField]
	float foodShowInterval = 1;

	#endregion



	protected override void setFood(int index) {
		//--------------------------------------
		//基本設定
		//--------------------------------------
		DCG_FoodDrinkController.FoodMenu currentFoodData = DCG_FoodDrinkController.controller.GetFoodMenuData(index);
		foodNames = new List<string>(currentFoodData.foods);
		foodMoney = currentFoodData.foodMoney;


		//--------------------------------------
		//依順序顯示餐點
		//--------------------------------------
		orderFoodObj.SetActive(true);
		StartCoroutine("IE_NextFoodInMenu");
	}


	/// <summary>
	/// 换下一项食物显示
	/// </summary>
	/// <returns></returns>
	IEnumerator IE_NextFoodInMenu() {
		int foodIndex = 0;


		//--------------------------------------
		//顯示對應的餐點按鈕
		//--------------------------------------
		while (foodIndex < foodNames.Count) {
			showFoodByIndexInMenu(foodIndex);

			yield return new WaitForSeconds(foodShowInterval);

			foodIndex++;
		}

		yield return null;
	}


	/// <summary>
	/// 顯示對應的餐點
	/// </summary>
	void showFoodByIndexInMenu(int foodIndex) {
		// Child foodIndex of orderFoodObj is the slot for that position in the order, so
		// orderFoodObj needs at least as many children as the menu has foods. Inside the slot, the
		// icon whose name equals the food is shown.
		var foodObj = orderFoodObj.transform.GetChild(foodIndex);


		for (int i = 0; i < foodObj.childCount; i++) {
			if (foodNames[foodIndex] == foodObj.GetChild(i).name) {
				//顯示食物
				foodObj.GetChild(i).gameObject.SetActive(true);
				break;
			}
		}
	}
}
