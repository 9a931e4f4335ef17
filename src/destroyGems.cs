/*
 * Clears emptied cells of a grid-based gem board and returns their gem objects to reusable pools.
 * checkZeros scans every cell, and CheckSingleZero checks one cell; both look for cells whose
 * cloneArray value is zero. For such a cell they call levelBuilder's DestroyBoard and then
 * DestroyGem. DestroyGem parks the matching gem off the board, strips its cell-specific name and
 * credits score. The fields i and j act as a shared cell cursor: the scanning coroutines set them,
 * and DestroyGem reads them instead of taking parameters.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class destroyGems : MonoBehaviour {
	
	public mainGame mainGameInstance;
	public levelBuilder levelBuilderInstance;
	public scoreText scoreTextInstance;
	public moveGems moveGemsInstance;
	public swap swapInstance;
	public shuffle shuffleInstance;
	public powerUps powerUpsInstance;
	public sceneManager sceneManagerInstance;
	public stateMaintainMusicScript stateMaintainScripMusicInstance;
	public achChk achChkInstance;
	
	/// <summary>
	/// Row and column of the cell being processed; DestroyGem takes its cell from these, so they
	/// must be set before it starts.
	/// </summary>
	public int i;
	public int j;
	public int currentCellValue;
	/// <summary>
	/// Set by checkZeros when a scan finishes and cleared again once TryThisUpdated has been sent.
	/// </summary>
	public bool checkZerosComplete;
	// True while checkZeros is clearing pieces, so leaving the level waits for it.
	public bool smoothDestruction;
	public GameObject tempGO;
	public string tempGOName;
	
	/// <summary>
	/// Looks up the "Main Camera" and "FileManager" objects by name and caches their components, so
	/// both objects must exist with these components before any coroutine here runs.
	/// </summary>
	public virtual void Awake (){
		GameObject mainCamera = GameObject.Find("Main Camera");
		GameObject fileManager = GameObject.Find("FileManager");
		mainGameInstance = ((mainGame)(mainCamera.GetComponent(typeof(mainGame))));
		levelBuilderInstance = ((levelBuilder)(mainCamera.GetComponent(typeof(levelBuilder))));
		scoreTextInstance = ((scoreText)(mainCamera.GetComponent(typeof(scoreText))));
		moveGemsInstance = ((moveGems)(mainCamera.GetComponent(typeof(moveGems))));
		swapInstance = ((swap)(mainCamera.GetComponent(typeof(swap))));
		shuffleInstance = ((shuffle)(mainCamera.GetComponent(typeof(shuffle))));
		powerUpsInstance = ((powerUps)(mainCamera.GetComponent(typeof(powerUps))));
		sceneManagerInstance = ((sceneManager)(fileManager.GetComponent(typeof(sceneManager))));
		stateMaintainScripMusicInstance = ((stateMaintainMusicScript)(fileManager.GetComponent(typeof(stateMaintainMusicScript))));
		achChkInstance = ((achChk)(fileManager.GetComponent(typeof(achChk))));
	}
	
	public virtual void Start (){
		checkZerosComplete = false;
	}
	
	/// <summary>
	/// Walks the board row by row and waits for each DestroyGem to finish before moving on, so gems
	/// are cleared one after another rather than all in the same frame.
	/// </summary>
	public virtual IEnumerator checkZeros (){
		smoothDestruction = true;
		i = 0;
		while (i < mainGameInstance.rows) {
			j = 0;
			while (j < mainGameInstance.cols) {
				// Empty cell whose levelArray2 value is neither 1 nor at least c_SC: the board
				// tile is removed unless a shuffle is running, and the gem is always recycled.
				if (mainGameInstance.cloneArray[i,j] == 0 && levelBuilderInstance.levelArray2[i,j] != 1 && levelBuilderInstance.levelArray2[i,j] < levelBuilderInstance.c_SC) {
					if (!shuffleInstance.shuffleClicked)
						levelBuilderInstance.DestroyBoard(i,j);
					yield return StartCoroutine(DestroyGem());
				}
				else if (mainGameInstance.cloneArray[i,j] == 0 && levelBuilderInstance.levelArray2[i,j] >= levelBuilderInstance.c_SC) {
					if (!shuffleInstance.shuffleClicked) {
						levelBuilderInstance.DestroyBoard(i,j);
						mainGameInstance.cloneArray[i,j] = mainGameInstance.array[i,j];
					}
					if (shuffleInstance.shuffleClicked)
						yield return StartCoroutine(DestroyGem());
					else if (mainGameInstance.popMode || mainGameInstance.chainMode) {
						mainGameInstance.currentCellValue = mainGameInstance.cloneArray[i,j];
						// Gem objects are named row + type name + column, e.g. row 2, column 5 and
						// type name "X" give "2X5"; the value is 1-based, hence the -1.
						tempGOName = i.ToString() + mainGameInstance.gameObjNameArray[mainGameInstance.currentCellValue-1] + j.ToString();
						tempGO = GameObject.Find(tempGOName);
						try {
							tempGO.animation[swapInstance.currentAnimation].time = 0;
							tempGO.animation.Sample();
							tempGO.animation[swapInstance.currentAnimation].enabled = false;
						}
						catch ( System.Exception  ){
						}
					}
				}
				j++;
			}
			i++;
		}
		
		smoothDestruction = false;
		checkZerosComplete = true;
		if (checkZerosComplete) {
			// Outside a shuffle, and only if moveGems reports tryThisComplete, the flag is reset
			// and TryThisUpdated is sent to the components on this GameObject.
			if (!shuffleInstance.shuffleClicked) {
				if (moveGemsInstance.tryThisComplete) {
					checkZerosComplete = false;
					SendMessage("TryThisUpdated");
				}
			}
		}
		
	}
	
	/// <summary>
	/// Single-cell form of the checkZeros loop body; unlike checkZeros it only rewinds the
	/// animation in popMode, not in chainMode.
	/// </summary>
	public virtual IEnumerator CheckSingleZero ( int di , int dj  ){
		i = di;
		j = dj;
			if (mainGameInstance.cloneArray[i,j] == 0 && levelBuilderInstance.levelArray2[i,j] != 1 && levelBuilderInstance.levelArray2[i,j] < levelBuilderInstance.c_SC) {
				if (!shuffleInstance.shuffleClicked)
					levelBuilderInstance.DestroyBoard(i,j);
				yield return StartCoroutine(DestroyGem());
			}
			else if (mainGameInstance.cloneArray[i,j] == 0 && levelBuilderInstance.levelArray2[i,j] >= levelBuilderInstance.c_SC) {
				if (!shuffleInstance.shuffleClicked) {
					levelBuilderInstance.DestroyBoard(i,j);
					mainGameInstance.cloneArray[i,j] = mainGameInstance.array[i,j];
				}
				if (shuffleInstance.shuffleClicked)
					yield return StartCoroutine(DestroyGem());
				else if (mainGameInstance.popMode) {
					mainGameInstance.currentCellValue = mainGameInstance.cloneArray[i,j];
					tempGOName = i.ToString() + mainGameInstance.gameObjNameArray[mainGameInstance.currentCellValue-1] + j.ToString();
						tempGO = GameObject.Find(tempGOName);
						try {
							tempGO.animation[swapInstance.currentAnimation].time = 0;
							tempGO.animation.Sample();
							tempGO.animation[swapInstance.currentAnimation].enabled = false;
						}
						catch ( System.Exception  ){
						}
				}
			}
			
	}
	
	/// <summary>
	/// Moves a gem to the fixed point (12, 0, 40), the position DestroyGem uses for gems it takes
	/// off the board.
	/// </summary>
	public virtual IEnumerator ResetPos ( GameObject go  ){
		go.transform.position = new Vector3(12, 0, 40);
		yield break;
	}
	
	public virtual IEnumerator DestroyGem (){
			// A sound value of 1 stops the tile-break sound; any other value starts it unless it
			// is already playing, so overlapping clears do not restart it.
			if (stateMaintainScripMusicInstance.sound == 1)
				sceneManagerInstance.soundBreakTile.Stop();
			else {
				if (!sceneManagerInstance.soundBreakTile.isPlaying)
					sceneManagerInstance.soundBreakTile.Play();
			}			
			int poolIndex = 0;
			GameObject nowGem = null;
			string shiftGOName = null;
			// Reads array rather than cloneArray because the cleared cell's cloneArray value is
			// zero.
			currentCellValue = mainGameInstance.array[i,j];
			shiftGOName = i.ToString() + mainGameInstance.gameObjNameArray[currentCellValue-1] + j.ToString();
			// Values 1 to 5 each search their own pool by the cell-specific name; the search stops
			// at the first match, and if none matches nothing is moved or renamed.
			if (currentCellValue == 1) {
				poolIndex = 0;
				while (poolIndex < mainGameInstance.blueSqArray.length) {
					nowGem = ((GameObject)mainGameInstance.blueSqArray[poolIndex]);
					if (nowGem.name == shiftGOName) {
						// A running "moveGem" clip is removed so it cannot carry the gem back onto
						// the board after ResetPos.
						if (nowGem.animation.IsPlaying("moveGem")) {
								try {
									nowGem.animation.RemoveClip("moveGem");
								}
								catch ( System.Exception  ){
								}
						}
						yield return StartCoroutine(ResetPos(nowGem));
						// Renaming to the bare type name drops the row and column, so later name
						// lookups for this cell no longer find this pooled gem.
						nowGem.name = ((string)mainGameInstance.gameObjNameArray[currentCellValue - 1]);
						break;
					}
					poolIndex++;
				}
			}
			else if (currentCellValue == 2) {
				poolIndex = 0;
				while (poolIndex < mainGameInstance.greenSpArray.length) {
					nowGem = ((GameObject)mainGameInstance.greenSpArray[poolIndex]);
					if (nowGem.name == shiftGOName) {
						if (nowGem.animation.IsPlaying("moveGem")) {
								try {
									nowGem.animation.RemoveClip("moveGem");
								}
								catch ( System.Exception  ){
								}
						}
						yield return StartCoroutine(ResetPos(nowGem));
						nowGem.name = ((string)mainGameInstance.gameObjNameArray[currentCellValue - 1]);
						break;
					}
					poolIndex++;
				}
			}
			else if (currentCellValue == 3) {
				poolIndex = 0;
				while (poolIndex < mainGameInstance.orangeCapArray.length) {
					nowGem = ((GameObject)mainGameInstance.orangeCapArray[poolIndex]);
					if (nowGem.name == shiftGOName) {
						if (nowGem.animation.IsPlaying("moveGem")) {
								try {
									nowGem.animation.RemoveClip("moveGem");
								}
								catch ( System.Exception  ){
								}
						}
						yield return StartCoroutine(ResetPos(nowGem));
						nowGem.name = ((string)mainGameInstance.gameObjNameArray[currentCellValue - 1]);
						break;
					}
					poolIndex++;
				}
			}
			else if (currentCellValue == 4) {
				poolIndex = 0;
				while (poolIndex < mainGameInstance.redSqArray.length) {
					nowGem = ((GameObject)mainGameInstance.redSqArray[poolIndex]);
					if (nowGem.name == shiftGOName) {
						if (nowGem.animation.IsPlaying("moveGem")) {
								try {
									nowGem.animation.RemoveClip("moveGem");
								}
								catch ( System.Exception  ){
								}
						}
						yield return StartCoroutine(ResetPos(nowGem));
						nowGem.name = ((string)mainGameInstance.gameObjNameArray[currentCellValue - 1]);
						break;
					}
					poolIndex++;
				}
			}
			else if (currentCellValue == 5) {
				poolIndex = 0;
				while (poolIndex < mainGameInstance.purpleSpArray.length) {
					nowGem = ((GameObject)mainGameInstance.purpleSpArray[poolIndex]);
					if (nowGem.name == shiftGOName) {
						if (nowGem.animation.IsPlaying("moveGem")) {
								try {
									nowGem.animation.RemoveClip("moveGem");
								}
								catch ( System.Exception  ){
								}
						}
						yield return StartCoroutine(ResetPos(nowGem));
						nowGem.name = ((string)mainGameInstance.gameObjNameArray[currentCellValue - 1]);
						break;
					}
					poolIndex++;
				}
			}
			else if (currentCellValue == 6) {
				nowGem = GameObject.Find(shiftGOName);
				if (nowGem.animation.IsPlaying("moveGem")) {
						try {
							nowGem.animation.RemoveClip("moveGem");
						}
						catch ( System.Exception  ){
						}
				}
				yield return StartCoroutine(ResetPos(nowGem));
				nowGem.name = "giftBox";
			}
			yield return typeof(WaitForEndOfFrame);
			// Scoring is skipped during a shuffle and for value 6. Values 1 to 4 add epch ×
			// ankhMultiplier × that type's per-tile amount to both scoreCounter and gameCounter at
			// index value-1. For example, epch 2, multiplier 3 and goldPerTile 5 add 30 to index
			// 1. Value 5 adds one to the power-up meter.
			if (!shuffleInstance.shuffleClicked && currentCellValue != 6) {
				if (currentCellValue == 1) {
					scoreTextInstance.scoreCounter[0] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.suppPerTile;
					scoreTextInstance.gameCounter[0] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.suppPerTile;
				}
				else if (currentCellValue == 2) {
					scoreTextInstance.scoreCounter[1] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.goldPerTile;
					scoreTextInstance.gameCounter[1] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.goldPerTile;
				}
				else if (currentCellValue == 3) {
					scoreTextInstance.scoreCounter[2] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.foodPerTile;
					scoreTextInstance.gameCounter[2] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.foodPerTile;
				}
				else if (currentCellValue == 4) {
					scoreTextInstance.scoreCounter[3] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.axMPerTile;
					scoreTextInstance.gameCounter[3] += mainGameInstance.epch * scoreTextInstance.ankhMultiplier * scoreTextInstance.axMPerTile;
				}
				else if (currentCellValue == 5)
					powerUpsInstance.powerUpMeter = powerUpsInstance.powerUpMeter + 1;
				// The achievement check is started without being waited on, so DestroyGem ends
				// while the check continues.
				StartCoroutine(achChkInstance.CheckAfterMove());
			}
	}
}
