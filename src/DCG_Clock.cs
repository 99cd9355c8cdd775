/*
 * Watches the clock animation, and once its Clock state finishes one pass, plays the finish sound
 * and hides itself.
 */
using UnityEngine;

public class DCG_Clock : MonoBehaviour {
	[SerializeField]
	Animator clockAnim;


	void Start() {

	}

	void Update() {
		if (clockAnim != null) {
			var info = clockAnim.GetCurrentAnimatorStateInfo(0);

			if (info.IsName("Clock") && info.normalizedTime >= 1) {
				DRADELIX_AudioManager.instance.PlaySound("sound_oven_finish");

				gameObject.SetActive(false);
			}
		}
	}
}
