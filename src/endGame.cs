/*
 * Ends a level. Awake caches components from the FileManager and Main Camera objects. SwitchScene
 * then resets the restart and shuffle counters, advances and saves the level, and loads the next
 * scene. If a gift box was spawned and its gift collected, the next scene is the gift box scene;
 * otherwise pending achievements decide between the achievement scene and the city.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class endGame : MonoBehaviour
{
	public swapType swapTypeInstance;
	
	public mainGame mainGameInstance;
	
	public shuffle shuffleInstance;
	
	public saveGame saveGameInstance;
	
	public achChk achChkInstance;
	
	/// <summary>
	/// Both named objects must exist when this component wakes; GameObject.Find returns null
	/// otherwise, and the GetComponent calls that follow would throw.
	/// </summary>
	public virtual void  Awake()
	{
		GameObject fileManager = GameObject.Find("FileManager");
		GameObject mainCamera = GameObject.Find("Main Camera");
		achChkInstance = (achChk) fileManager.GetComponent(typeof(achChk));
		swapTypeInstance = (swapType) fileManager.GetComponent(typeof(swapType));
		saveGameInstance = (saveGame) mainCamera.GetComponent(typeof(saveGame));
		mainGameInstance = (mainGame) mainCamera.GetComponent(typeof(mainGame));
		shuffleInstance = (shuffle) mainCamera.GetComponent(typeof(shuffle));
	}
	
	public virtual void  SwitchScene()
	{
		if (mainGameInstance.giftBoxSpawned && mainGameInstance.giftCollected)
		{
			swapTypeInstance.restartCount = 0;
			shuffleInstance.shuffleCount = 0;
			// The level grows only while it is below maxLevelNumber, and it is saved under lvl at
			// once. At the cap, say 5 of 5, it stays 5 and nothing is written.
			if (swapTypeInstance.levelNumber < swapTypeInstance.maxLevelNumber)
			{
				swapTypeInstance.levelNumber++;
				PlayerPrefs.SetInt("lvl", swapTypeInstance.levelNumber);
				PlayerPrefs.Save();
			}
			saveGameInstance.CityOrGame("city");
			Application.LoadLevel("giftBoxScene");
			saveGameInstance.CityOrGame("city");
		}
		else
		{
			swapTypeInstance.restartCount = 0;
			shuffleInstance.shuffleCount = 0;
			if (swapTypeInstance.levelNumber < swapTypeInstance.maxLevelNumber)
			{
				swapTypeInstance.levelNumber++;
				PlayerPrefs.SetInt("lvl", swapTypeInstance.levelNumber);
				PlayerPrefs.Save();
			}
			saveGameInstance.CityOrGame("city");
			// Any entry in showAfterGame sends the player through the achievement scene before the
			// city.
			if (achChkInstance.showAfterGame.length > 0)
            {
                Application.LoadLevel("AchAfterGame");
            }
			else
			{
                Application.LoadLevel("cityScene");
            }
		}
	}
	
	public virtual void  Main()
	{
	}
	
	public endGame()
	{
	}
}
