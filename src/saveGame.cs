/*
 * Writes the current match to PlayerPrefs so it can be resumed: board contents, level layout,
 * level number and remaining time, gift box and swap mode, power-up data, time, moves and the five
 * score counters. Awake gathers the game components, most from the same object and swapType from
 * FileManager, and SaveGame reads their state at call time, ending with PlayerPrefs.Save.
 * CityOrGame separately stores a scene choice string.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class saveGame : MonoBehaviour
{
    public levelBuilder levelBuilderInstance;
    public mainGame mainGameInstance;
    public levelScript levelScriptInstance;
    public scoreText scoreTextInstance;
    public swapType swapTypeInstance;
    public powerUps powerUpsInstance;
	
    public bool gameSaved = true;
    public string powerUpsUsed1;
	public string la;
	public string go;
    public int i;
    public int j;
    public int[] goArr = new int[64];
    public int[] laArr = new int[64];
    public string tmpStr;
    public int levelNum;
    public float levelTime;
	
    public virtual void Awake()
    {
        swapTypeInstance = (swapType)(GameObject.Find("FileManager").GetComponent(typeof(swapType)));
        levelBuilderInstance = (levelBuilder)(gameObject.GetComponent(typeof(levelBuilder)));
        mainGameInstance = (mainGame)(gameObject.GetComponent(typeof(mainGame)));
        scoreTextInstance = (scoreText)(gameObject.GetComponent(typeof(scoreText)));
        levelScriptInstance = (levelScript)(gameObject.GetComponent(typeof(levelScript)));
        levelBuilderInstance = (levelBuilder)(gameObject.GetComponent(typeof(levelBuilder)));
        powerUpsInstance = (powerUps)(gameObject.GetComponent(typeof(powerUps)));
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void SaveGame()
    {
		// Old level, board and layout keys are removed before being written again below.
		PlayerPrefs.DeleteKey("lvl");
        int levelNum = (levelScriptInstance.levelNumber);
		PlayerPrefs.DeleteKey("go");
		PlayerPrefs.DeleteKey("la");
        go = string.Empty;
        la = string.Empty;
        
        // Cells are read row by row; go appends each board value with no separator while la adds a
        // comma after each layout value. Example: a 2 by 2 board of 1,2,3,4 gives go 1234, and a
        // layout of 5,6,7,8 gives la 5,6,7,8 with a trailing comma.
        for (i = 0;i < mainGameInstance.rows; i++)
        {
            for (j = 0; j < mainGameInstance.cols; j++)
            {
                go = RuntimeServices.op_Addition(go, mainGameInstance.array[i, j].ToString());
                la = RuntimeServices.op_Addition(la, RuntimeServices.op_Addition(levelBuilderInstance.levelArray2[i, j].ToString(), ","));
            }
        }
        // 0 means no gift box, 10 spawned, 11 collected, with collected overriding spawned. The
        // key gb is written only when the box spawned; otherwise any stored value stays.
        int giftBoxState = 0;
        if (true == mainGameInstance.giftBoxSpawned)
        {
            giftBoxState = 10;
        }
        if (mainGameInstance.giftCollected == true)
        {
            giftBoxState = 11;
        }
        if (mainGameInstance.giftBoxSpawned)
        {
            PlayerPrefs.SetInt("gb", giftBoxState);
        }
        // When several modes are set, the last check wins: pop 1 over chain 10 over four 100 over
        // two 1000.
        if (mainGameInstance.selectswap)
        {
            if (mainGameInstance.twoSwap)
                PlayerPrefs.SetInt("swapType", 1000);
            if (mainGameInstance.fourSwap)
                PlayerPrefs.SetInt("swapType", 100);
            if (mainGameInstance.chainMode)
                PlayerPrefs.SetInt("swapType", 10);
            if (mainGameInstance.popMode)
                PlayerPrefs.SetInt("swapType", 1);
            powerUpsUsed1 = powerUpsInstance.rx;
            PlayerPrefs.SetString("puu", powerUpsUsed1);
        }
        PlayerPrefs.SetInt("lvl", levelNum);
        PlayerPrefs.SetFloat("lvltm", levelBuilderInstance.timeRemaining);
        // sg marks that a save exists, and swapType receives the same flag read back from
        // PlayerPrefs.
        PlayerPrefs.SetInt("sg", 1);
        swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");
        PlayerPrefs.SetString("go",go);
		PlayerPrefs.SetString("la",la);
        PlayerPrefs.SetInt("Time", scoreTextInstance.seconds);
        PlayerPrefs.SetInt("Moves", scoreTextInstance.swapCounter);
        
        // Score counter slots 0 to 4 map to these keys in order; the float score is truncated to
        // int.
        PlayerPrefs.SetInt("Supplies",scoreTextInstance.scoreCounter[0]);
        PlayerPrefs.SetInt("Gold",scoreTextInstance.scoreCounter[1]);
        PlayerPrefs.SetInt("Food",scoreTextInstance.scoreCounter[2]);
        PlayerPrefs.SetInt("AX_Money",scoreTextInstance.scoreCounter[3]);
        PlayerPrefs.SetInt("PowerUp",scoreTextInstance.scoreCounter[4]);
        PlayerPrefs.SetInt("Score",(int)(scoreTextInstance.currentScore));
        PlayerPrefs.Save();
    }
    public virtual void CityOrGame(string inputStr)
    {
        // Saved at once, so the choice persists even if no later save happens.
        PlayerPrefs.SetString("CORG", inputStr);
        PlayerPrefs.Save();
    }
}
