using UnityEngine;

[System.Serializable]
public class stateMaintainMusicScript : MonoBehaviour
{
	public int backgroundMusic;
	public int sound;
	public int backgroundMusicForSelectTypeMenu;

    //***Start Start***//
    public virtual void Start()
	{
		Init();
	}
	//***Start End***//
	
	//***Update Start***//
	public virtual void Update()
	{
	}
	//***Update End***//
	
	//***Init Start***//
	public virtual void Init()
	{		
		// A missing key reads as 0.
		backgroundMusic = PlayerPrefs.GetInt("music");
		sound = PlayerPrefs.GetInt("sound");
	}
	//***Init End***//
	
	//***MusicOnOff Start***//
	// soundOn and musicOn are the new states of the sound effects and of the music, in that
	// order (the options panel passes its soundon and musicon flags); stored with 1 meaning off.
	public virtual void MusicOnOff(bool soundOn, bool musicOn)
	{
		sound = soundOn ? 0 : 1;
		backgroundMusic = musicOn ? 0 : 1;
		PlayerPrefs.SetInt("sound", sound);
		PlayerPrefs.SetInt("music", backgroundMusic);
		PlayerPrefs.Save();

		sceneManager sceneManagerInstance = (sceneManager)GetComponent(typeof(sceneManager));
		if (musicOn)
		{
			if (!sceneManagerInstance.audioMusic1.isPlaying)
				sceneManagerInstance.audioMusic1.Play();
		}
		else
			sceneManagerInstance.audioMusic1.Stop();
		if (!soundOn)
		{
			AudioSource[] sounds = {sceneManagerInstance.audioSound1, sceneManagerInstance.soundBreakTile, sceneManagerInstance.soundLowTime,
				sceneManagerInstance.SoundLevelCompleted, sceneManagerInstance.SoundLevelFailed, sceneManagerInstance.soundLighting,
				sceneManagerInstance.soundFreezeStart, sceneManagerInstance.SoundAnkh, sceneManagerInstance.soundHammer,
				sceneManagerInstance.soundBomb, sceneManagerInstance.soundBuy};
			foreach (AudioSource source in sounds)
				source.Stop();
		}
	}
	//***MusicOnOff End***//
	
	//***GetAudioClip Start***//
	public virtual AudioClip GetAudioClip(string clipPath)
	{
        // Gives null when no resource exists at that path or it is not an AudioClip.
        return Resources.Load(clipPath) as AudioClip;
	}
	//***GetAudioClip End***//
}
