/*
 * Moves a food through cooking states over time, swapping its sprite and renaming its object at
 * each time threshold. Cooking runs only while setCookingState allows it. Progress is elapsed time
 * divided by the last threshold.
 */
using UnityEngine;


public class DCG_StateChange : MonoBehaviour {
	[SerializeField]
	SpriteRenderer foodSpriteRenderer;


	#region inspector參數設定

	[Header("State")]

	[SerializeField]
	Sprite[] stateSprites;

	[SerializeField]
	float[] stateTimes;

	[SerializeField]
	string[] stateNames;


	[Header("Show cooked finish")]

	[SerializeField]
	[Tooltip("when state index is showCookedFinishIndex,show this obj")]
	GameObject showCookedFinishObj;

	[SerializeField]
	int showCookedFinishIndex;


	[Header("Cooking")]

	[SerializeField]
	bool isMutexShowAndCooking = true;

	#endregion



	/// <summary>
	/// 正在成熟
	/// </summary>
	bool isCooking;


	/// <summary>
	/// 製作的時間
	/// </summary>
	float cookingTime;


	/// <summary>
	/// 當前正在使用的狀態
	/// </summary>
	int currentStateIndex;


	/// <summary>
	/// 食物成熟時間紀錄
	/// </summary>
	float allTime;


	void Start() {
		// The last threshold is the fully cooked time, so GetCookedProgress reaches 1 there;
		// stateTimes must be ascending and line up with stateSprites and stateNames.
		allTime = stateTimes[stateTimes.Length - 1];

		setCookingState();
	}

	void Update() {
		if (isCooking) {
			cookingTime += Time.deltaTime;

			//改變狀態
			changeStateSprite();
		}
	}


	/// <summary>
	/// 停止改變狀態
	/// </summary>
	public void StopChange() {
		isCooking = false;

		if (showCookedFinishObj != null) {
			showCookedFinishObj.SetActive(false);
		}
	}


	/// <summary>
	/// Resumes from the kept cookingTime without resetting progress.
	/// </summary>
	public void StartChange() {
		setCookingState();
	}


	/// <summary>
	/// 取得目前食物烹調的進度
	/// </summary>
	/// <returns></returns>
	public float GetCookedProgress() {
		return (cookingTime / allTime);
	}


	/// <summary>
	/// 設定烹調狀態
	/// </summary>
	private void setCookingState() {
		// With isMutexShowAndCooking, time runs only while the food sprite is hidden; otherwise it
		// runs only while the sprite is shown.
		if (isMutexShowAndCooking) {
			if (foodSpriteRenderer.enabled) {
				isCooking = false;
			} else {
				isCooking = true;
			}
		} else {
			if (foodSpriteRenderer.enabled) {
				isCooking = true;
			} else {
				isCooking = false;
			}
		}
	}


	/// <summary>
	/// 改變狀態圖片
	/// </summary>
	private void changeStateSprite() {
		// Scanning from the current index applies every threshold already passed and ends on the
		// latest; with times 0, 5 and 10 and 6 seconds elapsed, it lands on state 1.
		for (int i = currentStateIndex; i < stateTimes.Length; i++) {
			//大於此狀態時間
			if (cookingTime >= stateTimes[i]) {
				//狀態進度
				currentStateIndex = i;


				//改變圖片
				foodSpriteRenderer.sprite = stateSprites[i];
				gameObject.name = stateNames[i];

				//顯示烹調結束物件
				if (showCookedFinishIndex == currentStateIndex && showCookedFinishObj != null) {
					showCookedFinishObj.SetActive(true);
				}
			}
		}
	}
}
