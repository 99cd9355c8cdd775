/*
 * Removes every child added after Start and keeps the children the object began with; with 2
 * original and 5 current children, Clean destroys indices 2 to 4.
 */
using UnityEngine;
using System.Collections.Generic;


public class DCG_CleanChild : MonoBehaviour {

	/// <summary>
	/// 初始化子物件數量
	/// </summary>
	int initChildCount;


	void Start() {
		initChildCount = transform.childCount;
	}

	void Update() {

	}


	/// <summary>
	/// 移除掉所有子物件
	/// </summary>
	public void Clean() {
		List<GameObject> cleanTargetList = new List<GameObject>();

		for (int i = 0; i < transform.childCount; i++) {
			if (i > (initChildCount - 1)) {
				cleanTargetList.Add(transform.GetChild(i).gameObject);
			}
		}

		foreach (var item in cleanTargetList) {
			Destroy(item);
		}


	}
}
