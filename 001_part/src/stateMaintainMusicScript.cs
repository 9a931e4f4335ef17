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
	
	//***GetAudioClip Start***//
	public virtual AudioClip GetAudioClip(string music)
	{
        // Gives null when no resource exists at that path or it is not an AudioClip.
        return Resources.Load(music) as AudioClip;
	}
	//***GetAudioClip End***//
}
