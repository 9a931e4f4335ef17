/*
 * Restores a saved game from PlayerPrefs. Awake reads the level number and save flag, and LoadGame
 * parses two saved strings into 64-entry arrays, then pushes level, timer, counters and gift-box
 * state into components on the Main Camera object. Start reallocates both arrays, so LoadGame must
 * run after Start or its parsed values are lost.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class swapType : MonoBehaviour {

		public levelBuilder levelBuilderInstance;
		public levelScript levelScriptInstance;
		public scoreText scoreTextInstance;
		public mainGame mainGameInstance;	
		public bool twoSwap = false;
		public bool fourSwap = false;
		public bool popMode = false;
		public bool chainMode = false;	
		public string objectName;
		public int levelNumber = 1;
		public int maxLevelNumber = 100;
public float levelTime = 500;
public int lvlsCompCurrSess;
public int savedGame = 0; 	
		// fr Game Save
public string la;
public string go;
public int i;
public int[] goArr = new int[64];
public int[] laArr = new int[64];
public string tmpStr;
		
public bool relaxModeClicked;
public string powerUpsUsed;
public int restartCount;
	
public virtual void  Awake (){
levelNumber = PlayerPrefs.GetInt("lvl");
maxLevelNumber = 100;
// A missing "lvl" key reads as 0, so a fresh install starts on level 1.
if (levelNumber < 1 ) {
 
levelNumber = 1;
}
lvlsCompCurrSess = 0;
savedGame = PlayerPrefs.GetInt("sg");
}

public virtual void  Start (){
goArr = new int[64];
laArr = new int[64];
}

public virtual IEnumerator  GetLevelNumber (){
levelNumber = PlayerPrefs.GetInt("lvl");
// This is not an iterator, so the read happens when the method is called and the returned
// enumerator yields nothing.
return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
}

public virtual IEnumerator  LoadGame (){
// Requires a Main Camera object carrying all four components; the references are looked up again
// on every load.
var MCam = GameObject.Find ("Main Camera");
mainGameInstance = (mainGame) MCam.GetComponent (typeof(mainGame));
levelScriptInstance  = (levelScript) MCam.GetComponent(typeof(levelScript));
levelBuilderInstance  = (levelBuilder) MCam.GetComponent(typeof(levelBuilder));
scoreTextInstance  = (scoreText) MCam.GetComponent(typeof(scoreText));
go = PlayerPrefs.GetString("go");
la = PlayerPrefs.GetString("la");
// go must hold at least 64 characters, each a single decimal digit; character i becomes goArr[i].
for (i=0;i<goArr.Length;i++) {
tmpStr = go.Substring (i,1);
goArr[i] = int.Parse(tmpStr);

}
// la is comma-separated and needs at least 64 integer fields; extra fields are ignored.
string[] lsarr = la.Split(","[0]);
for (i=0;i<laArr.Length;i++) {
tmpStr = lsarr[i];
laArr[i] = int.Parse(tmpStr);

}
levelNumber = PlayerPrefs.GetInt("lvl");
levelScriptInstance.levelNumber = levelNumber;
levelTime = PlayerPrefs.GetFloat("lvltm");
levelBuilderInstance.timeRemaining = levelTime;
scoreTextInstance.seconds = PlayerPrefs.GetInt("Time");
scoreTextInstance.swapCounter = PlayerPrefs.GetInt("Moves");
scoreTextInstance.scoreCounter[0] = PlayerPrefs.GetInt("Supplies");
scoreTextInstance.scoreCounter[1] = PlayerPrefs.GetInt("Gold");
scoreTextInstance.scoreCounter[2] = PlayerPrefs.GetInt("Food");
scoreTextInstance.scoreCounter[3] = PlayerPrefs.GetInt("AX_Money");
scoreTextInstance.scoreCounter[4] = PlayerPrefs.GetInt("PowerUp");
scoreTextInstance.currentScore = PlayerPrefs.GetInt("Score");
powerUpsUsed = PlayerPrefs.GetString("puu");
var giftBox = PlayerPrefs.GetInt("gb");
// The stored code maps to three flags, e.g. 10 gives spawned and refilled but not collected; any
// other value leaves the flags as they were.
if(giftBox == 0){
	mainGameInstance.giftBoxSpawned = false;
	mainGameInstance.giftCollected = false;
	mainGameInstance.giftRefilled = false;
}
else if(giftBox == 10){
	mainGameInstance.giftBoxSpawned = true;
	mainGameInstance.giftCollected = false;
	mainGameInstance.giftRefilled = true;
}
else if(giftBox == 11){
	mainGameInstance.giftBoxSpawned = true;
	mainGameInstance.giftCollected = true;
	mainGameInstance.giftRefilled = true;
}
return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
}

public virtual void  Main (){}

}
