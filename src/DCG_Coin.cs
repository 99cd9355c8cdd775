/*
 * Shows a coin sprite that matches a paid amount and plays the coin sound.
 */
using UnityEngine;

public class DCG_Coin : MonoBehaviour {
	/// <summary>
	/// 金額圖片
	/// </summary>
	[SerializeField]
	SpriteRenderer coinSpriteRenderer;


	[SerializeField]
	int coinAllCount;

	public Sprite[] coinSprites;


	int coinCount;


	void Update() {
		
	}

	/// <summary>
	/// 顯示金額圖
	/// </summary>
	/// <param name="count">金額</param>
	public void CreateCoin(int count) {
		DRADELIX_AudioManager.instance.PlaySound("sound_coin");

		coinCount = count;

		//自動判斷比例
		int spriteIndex = (coinCount - 1) / (coinAllCount / coinSprites.Length);
		if (spriteIndex > coinSprites.Length - 1) {
			spriteIndex = coinSprites.Length - 1;
		}

		coinSpriteRenderer.sprite = coinSprites[spriteIndex];
	}
}
