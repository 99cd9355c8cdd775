/*
 * Destroys its own game object when an animation event calls OnDestroyEventCall.
 */
using UnityEngine;

public class DCG_AnimatorCall_Destroy : MonoBehaviour {


	void Start() {

	}

	void Update() {

	}


	public void OnDestroyEventCall() {
		Destroy(gameObject);
	}
}
