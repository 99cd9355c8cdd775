/*
 * Lets the player drag a plate of food to a customer or a trash bin. PutFoodToPlate parents food
 * under the plate: first a base food at the cooking point, then other foods at the base's child
 * anchors. Update handles the drag. A press on the plate starts it, holding moves the plate with
 * the cursor, and release hands the plate to a customer's CheckFood or clears it at an unlocked
 * trash, then tweens it back.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 準備料理
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Plate : MonoBehaviour {
	#region inspector參數設定

	[Header("Point")]

	[SerializeField]
	[Tooltip("put point position")]
	GameObject pointCookingObj;


	#endregion



	/// <summary>
	/// 當前放上去的食物
	/// </summary>
	GameObject putFoodObj;

	/// <summary>
	/// 當前正在拖曳的食物
	/// </summary>
	GameObject currentDragObj;


	/// <summary>
	/// 子物件數量
	/// </summary>
	int initChildCount;


	/// <summary>
	/// 放下時的位置
	/// </summary>
	Vector3 initPutDownPosition;



	void Start() {
		initChildCount = transform.childCount;

		initPutDownPosition = transform.position;
	}

	void Update() {
		//按下左鍵要判斷是否有拖曳
		if (putFoodObj != null && Input.GetMouseButtonDown(0)) {
			RaycastHit2D castHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
			if (castHit.collider != null) {
				if (castHit.collider.gameObject == gameObject) {
					DRADELIX_AudioManager.instance.PlaySound("sound_choose");

					currentDragObj = gameObject;
				}
			}

			//拖曳時 設定位置
		} else if (Input.GetMouseButton(0)) {
			if (currentDragObj != null) {
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				currentDragObj.transform.position = new Vector3(mousePos.x, mousePos.y, -8f);
			}
			

		} else if (Input.GetMouseButtonUp(0)) {
			if (currentDragObj != null) {
				// The customer and the trash are found with separate layer masks, so each ray
				// ignores everything else.
				RaycastHit2D castHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 512);
				if (castHit.collider != null) {
					if (castHit.collider.tag == "Customer" && putFoodObj != null) {
						// The added food is cleared after any customer check, whether the delivery
						// was accepted or not.
						castHit.collider.transform.GetComponent<DCG_Customer>().CheckFood(gameObject.transform);

						//食用完畢 清除
						GetComponent<DCG_CleanChild>().Clean();
					}
				}

				//判斷垃圾桶
				castHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, 10, 256);
				if (castHit.collider != null) {
					if (castHit.collider.tag == "Trash") {
						if (castHit.collider.gameObject.GetComponent<DCG_Trash>().IsTrashUnlock()) {
							DRADELIX_AudioManager.instance.PlaySound("sound_delete");

							GetComponent<DCG_CleanChild>().Clean();
						}
					}
				}
			}

			// Every plate runs this on any mouse release, dragged or not, returning to where it
			// stood at Start.
			transform.DOMove(initPutDownPosition, 0.5f);

			currentDragObj = null;
		}
	}


	/// <summary>
	/// 放在盤子上
	/// </summary>
	/// <param name="food"></param>
	/// <param name="putOtherFoodChildIndex"></param>
	public bool PutFoodToPlate(GameObject food, int putOtherFoodChildIndex) {
		// -1 marks the base food; any other value is the index of an anchor child on the base
		// food.
		if (putOtherFoodChildIndex != -1) {
			//放其他種食物 但沒有第一種
			if (isPlateNull()) {
				//返回false 表示放上去失敗
				return false;
			}

			food.transform.SetParent(transform);
			food.transform.position = putFoodObj.transform.GetChild(putOtherFoodChildIndex).transform.position;

		} else {	//最初放的一種
			putFoodObj = food;

			food.transform.SetParent(transform);
			food.transform.position = pointCookingObj.transform.position;
		}

		return true;
	}


	/// <summary>
	/// 判斷盤子是否沒食物
	/// </summary>
	/// <returns>true:沒有 false:有</returns>
	protected bool isPlateNull() {
		// True while no child has been added since Start.
		return (initChildCount == transform.childCount);
	}
}
