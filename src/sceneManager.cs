using UnityEngine;

/// <summary>
/// Lives on "FileManager" beside stateMaintainMusicScript and is kept across scenes: remembers the
/// scene the player came from and holds the game's audio sources, each with its clip.
/// </summary>
[System.Serializable]
public class sceneManager : MonoBehaviour
{
	public string prevScene;
	// The premium unlock: nothing in the code sets it (no purchase grants it), so it stays false.
	public bool isPremium;
	public bool gameContinue;
	public stateMaintainMusicScript stateMaintainScripMusicInstance;

	public AudioSource audioMusic1;
	public AudioSource audioSound1;
	public AudioSource soundBreakTile;
	public AudioSource soundLowTime;
	public AudioSource SoundLevelCompleted;
	public AudioSource SoundLevelFailed;
	public AudioSource soundLighting;
	public AudioSource soundFreezeStart;
	public AudioSource SoundAnkh;
	public AudioSource soundHammer;
	public AudioSource soundBomb;
	public AudioSource soundBuy;

	//***Awake Start***//
	public virtual void Awake()
	{
		stateMaintainScripMusicInstance = (stateMaintainMusicScript)GetComponent(typeof(stateMaintainMusicScript));
		audioMusic1 = AddSource("Audio/Music1");
		audioMusic1.loop = true;
		audioSound1 = AddSource("Audio/Click");
		soundBreakTile = AddSource("Audio/BreakTile");
		soundLowTime = AddSource("Audio/LowTime");
		SoundLevelCompleted = AddSource("Audio/LevelCompleted");
		SoundLevelFailed = AddSource("Audio/LevelFailed");
		soundLighting = AddSource("Audio/Lightning");
		soundFreezeStart = AddSource("Audio/FreezeStart");
		SoundAnkh = AddSource("Audio/Ankh");
		soundHammer = AddSource("Audio/Hammer");
		soundBomb = AddSource("Audio/Bomb");
		soundBuy = AddSource("Audio/Buy");
	}
	//***Awake End***//

	//***Start Start***//
	public virtual void Start()
	{
		// A music setting of 1 means off.
		stateMaintainScripMusicInstance.Init();
		if (stateMaintainScripMusicInstance.backgroundMusic != 1)
			audioMusic1.Play();
	}
	//***Start End***//

	//***PrevScene Start***//
	public virtual void PrevScene(string sceneName)
	{
		prevScene = sceneName;
	}
	//***PrevScene End***//

	//***AddSource Start***//
	public virtual AudioSource AddSource(string clipPath)
	{
		AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = stateMaintainScripMusicInstance.GetAudioClip(clipPath);
		return source;
	}
	//***AddSource End***//
}
