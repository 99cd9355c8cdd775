/*
 * At Start, shows either a lock overlay or the working object, depending on whether the data
 * manager has KEY_LOCK recorded as unlocked.
 */
using UnityEngine;

/// <summary>
/// 解鎖物件
/// </summary>
public class DCG_Lock : MonoBehaviour {
	[SerializeField]
	GameObject lockObj;


	[SerializeField]
	[Tooltip("can null;unlock is show")]
	GameObject workingObj;


	[SerializeField]
	string KEY_LOCK = "KEY_LOCK_";	//解鎖鍵值 要加上物件編號


	void Start() {
		if (IsUnlock()) {
			lockObj.SetActive(false);

			//並且顯示
			if (workingObj != null) {
				workingObj.SetActive(true);
			}
		} else {
			lockObj.SetActive(true);

			//並且關閉
			if (workingObj != null) {
				workingObj.SetActive(false);
			}
		}
	}


	/// <summary>
	/// 判斷是否已經解鎖
	/// </summary>
	/// <returns></returns>
	public bool IsUnlock() {
		// True only when the value stored under the key is exactly 1.
		return DCG_DataManager.instance.IsUnlock(KEY_LOCK);
	}
}
