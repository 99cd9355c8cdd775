/*
 * Reports whether a trash bin accepts items: true when the bin has no DCG_Lock, or when its lock
 * is unlocked.
 */
using UnityEngine;

/// <summary>
/// 垃圾桶
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Trash : MonoBehaviour {
	

	void Start() {
		
	}

	void Update() {
		
	}


	/// <summary>
	/// 判斷垃圾桶是否解鎖
	/// </summary>
	/// <returns></returns>
	public bool IsTrashUnlock() {
		if (gameObject.GetComponent<DCG_Lock>() != null && gameObject.GetComponent<DCG_Lock>().IsUnlock() || gameObject.GetComponent<DCG_Lock>() == null) {
			return true;
		}
		return false;
	}
}
