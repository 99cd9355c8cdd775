using UnityEngine;

/// <summary>
/// Plays the game's music and sounds by clip name; one instance survives scene loads and the on/off
/// states are kept in PlayerPrefs.
/// </summary>
public class DRADELIX_AudioManager : MonoBehaviour {
	public static DRADELIX_AudioManager instance;

	[SerializeField]
	AudioClip[] audioClips;

	AudioSource musicSource;
	AudioSource soundSource;

	bool isMusicOpen;
	bool isSoundOpen;

	/// <summary>
	/// The last music asked for, started again when music is turned back on.
	/// </summary>
	string musicName;


	void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;

			musicSource = gameObject.AddComponent<AudioSource>();
			musicSource.loop = true;
			soundSource = gameObject.AddComponent<AudioSource>();

			isMusicOpen = PlayerPrefs.GetInt("KEY_MUSIC_OPEN", 1) == 1;
			isSoundOpen = PlayerPrefs.GetInt("KEY_SOUND_OPEN", 1) == 1;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// 播放音效
	/// </summary>
	public void PlaySound(string name) {
		AudioClip clip = getClip(name);
		if (isSoundOpen && clip != null) {
			soundSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// 播放背景音樂
	/// </summary>
	public void PlayBGM(string name) {
		musicName = name;
		musicSource.clip = getClip(name);
		if (isMusicOpen && musicSource.clip != null) {
			musicSource.Play();
		}
	}

	public void SetMusicState(bool isOpen) {
		isMusicOpen = isOpen;
		if (!isOpen) {
			musicSource.Stop();
		} else if (musicName != null) {
			PlayBGM(musicName);
		}
	}

	public void SetSoundState(bool isOpen) {
		isSoundOpen = isOpen;
	}

	public bool GetMusicIsOpen() {
		return isMusicOpen;
	}

	/// <summary>
	/// 存入音樂與音效狀態
	/// </summary>
	public void SaveAudioData() {
		PlayerPrefs.SetInt("KEY_MUSIC_OPEN", isMusicOpen ? 1 : 0);
		PlayerPrefs.SetInt("KEY_SOUND_OPEN", isSoundOpen ? 1 : 0);
	}


	AudioClip getClip(string name) {
		for (int i = 0; i < audioClips.Length; i++) {
			if (audioClips[i].name == name) {
				return audioClips[i];
			}
		}
		return null;
	}
}
