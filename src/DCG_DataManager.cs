using UnityEngine;

public class DCG_DataManager : MonoBehaviour {
	public static DCG_DataManager instance;


	int _coinCount;
	public int coinCount {
		get {
			return _coinCount;
		}
	}


	/// <summary>
	/// The first instance survives scene loads; later copies destroy themselves.
	/// </summary>
	void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	void Start() {
		// Loaded in Start, so coinCount reads 0 before then.
		_coinCount = PlayerPrefs.GetInt("KEY_COIN_COUNT", 0);
	}


	/// <summary>
	/// 存入金錢
	/// </summary>
	/// <param name="count"></param>
	public void AddCoin(int count) {
		_coinCount += count;

		PlayerPrefs.SetInt("KEY_COIN_COUNT", coinCount);
	}


	/// <summary>
	/// 移除金錢
	/// </summary>
	/// <param name="count"></param>
	/// <returns></returns>
	public bool ReduceCoin(int count) {
		// Spending the exact balance is allowed and leaves 0.
		if (count <= _coinCount) {	//可以扣除
			_coinCount -= count;

			PlayerPrefs.SetInt("KEY_COIN_COUNT", _coinCount);

			return true;
		} else {	//不能扣除(金額不足)
			return false;
		}
	}


	/// <summary>
	/// 存入通關關卡
	/// </summary>
	/// <param name="level"></param>
	public void SaveFinishLevel(int level) {
		// Overwrites the stored value, so saving a lower level lowers it.
		PlayerPrefs.SetInt("KEY_FINISH_LEVEL_INDEX", level);
	}
	/// <summary>
	/// 取得通關關卡
	/// </summary>
	/// <returns></returns>
	public int GetFinishLevel() {
		return PlayerPrefs.GetInt("KEY_FINISH_LEVEL_INDEX", 0);
	}


	/// <summary>
	/// 判斷是否已解鎖
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public bool IsUnlock(string key) {
		// Only a stored 1 means unlocked; a missing key reads -1, which is locked.
		return PlayerPrefs.GetInt(key, -1) == 1 ? true : false;
	}
	/// <summary>
	/// 存入已解鎖物件
	/// </summary>
	/// <param name="key"></param>
	public void SaveUnlock(string key) {
		PlayerPrefs.SetInt(key, 1);
	}


	/// <summary>
	/// 判斷是否已解說
	/// </summary>
	/// <returns></returns>
	public bool IsShowExplain() {
		// Defaults to showing until SaveHideExplain stores -1.
		return PlayerPrefs.GetInt("KEY_SHOW_EXPLAIN", 1) == 1 ? true : false;
	}
	/// <summary>
	/// 存入已解說
	/// </summary>
	public void SaveHideExplain() {
		PlayerPrefs.SetInt("KEY_SHOW_EXPLAIN", -1);
	}
}
