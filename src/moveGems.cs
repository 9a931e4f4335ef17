/*
 * Slides gems toward column 0 of each board row into empty cells, animates each slide, carries
 * frozen overlays along with their gems, and then marks the row's remaining empty cells for
 * respawn. TryThisUpdated drives everything as a coroutine. It reads cell codes from
 * levelBuilder.levelArray2 through IsCurrentMoveable and IsNextMoveable, which write shared flag
 * fields. It then calls MoveOperation and MoveAFrz to update mainGame's grids and animate the
 * matching GameObjects. The fields i, endi and endj are cursors shared between these methods, so
 * the helpers only give correct results while TryThisUpdated holds the current row in i.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class moveGems : MonoBehaviour {

	public mainGame mainGameInstance;
	public levelBuilder levelBuilderInstance;
	public scoreText scoreTextInstance;

	/// <summary>
	/// Row and column cursors of the scan; IsCurrentMoveable, IsNextMoveable and
	/// MoveGemsAfterIteration read i as the current row.
	/// </summary>
	public int i;
	public int j;
	public int rows;
	public int cols;
	public int counter;
	public int count_bCascade;
	
	public UnityScript.Lang.Array goNameArray = new UnityScript.Lang.Array();
	public GameObject go;
	public int deltaj;
	public int zposition;
	public bool iterationComplete;
	public bool isMoveComplete = true;
	
	public int starti;
	public int startj;
	public int endi;
	public int endj;
	public bool tryThisComplete;
	public bool checkConditionComplete;
	public bool isCurrentMoveable;
	public bool isNextMoveable;
	public bool isCurrentFrz;
	public bool isNextFrz;
	
	public GameObject tempFrz;
	
	/// <summary>
	/// Snapshot of one row after its moves: -1 where the level code is 1, otherwise the cell's
	/// cloneArray value.
	/// </summary>
	public int[] iterationArray = new int[10];
	
	public int iterj;
	
	public int moveCount;
	
	public bool moveComplete = true;

	
	public void Start(){
		
		mainGameInstance = (mainGame)gameObject.GetComponent(typeof(mainGame));
		levelBuilderInstance = (levelBuilder)gameObject.GetComponent(typeof(levelBuilder));
		scoreTextInstance = (scoreText)gameObject.GetComponent(typeof(scoreText));
		tryThisComplete = true;
	
		goNameArray = new UnityScript.Lang.Array(new string[]{
    				  "blueSquare",
    				  "greenSphere",
    				  "orangeCapsule",
    				  "redSquare",
   					  "purpleSphere"});
	
	}
	
	public void Update(){
		
	}
	
	
	/// <summary>
	/// tryThisComplete stays false from here until the whole board has been shifted.
	/// </summary>
	public IEnumerator TryThisUpdated() {
		tryThisComplete = false;
		iterationComplete = false;
		rows = mainGameInstance.rows;
		cols = mainGameInstance.cols;
		i = 0;
		j = 0;
		counter = 0;
		
		//iterate row by row, move gems and shift everything when there is something left to shift
		for(i = 0; i < rows; i++){
			for(j = 0; j < (cols) ; j++){
				starti = i;
				startj = j;
				endi = i;
				endj = j;
			
				// Only empty cells pull in a gem from further along the row.
				if(mainGameInstance.cloneArray[i,j] == 0){
					IsCurrentMoveable(endj);
					if(!isCurrentMoveable) continue;
				
				
				if(isCurrentMoveable){
				IsNextMoveable(endj);
					//last cell is not moveable, so passed
					if(j == ((cols - 1))){
				 	 continue;
					}
					else if(j < ((cols - 1)) ) {
						// The next cell is blocked or empty, so search right for the nearest
						// moveable gem. Example with cols=4 and the row [0,0,0,3]: endj steps 1
						// then 2, cell 3 is filled and moveable, the loop breaks, and the gem
						// moves from column 3 to column 0.
						if(!isNextMoveable || mainGameInstance.cloneArray[i,j+1] == 0){
							//find the proper merge cell
							counter = 0;
							while(true){
								endj = endj+1;
								IsNextMoveable(endj);
								counter++;
								// Stops after 25 steps or at the second-to-last column, so endj+1
								// never passes the edge.
								if(counter >= 25 || endj >= (cols - 1)){
									counter = 0;
									break;
								}
								if((mainGameInstance.cloneArray[endi, endj+1] != 0) && (isNextMoveable) || endj >= (cols - 1) ){
									break;
								}
							}
							
								// Reaching the end means no gem was found, so nothing moves.
								if(endj == (cols - 1)){
								}
								else if(isCurrentFrz && isNextFrz){
									continue;
								}
								else if(!isCurrentFrz && isNextFrz){
									// The gem is plain but its source is frozen, so the frozen
									// block travels with it.
									MoveOperation(starti, startj, endi, (endj+1));
									MoveAFrz(starti, startj, endi, (endj+1));
								}
								
								else{
									MoveOperation(starti, startj, endi, (endj+1));
								}
								continue;
							}
						//if next cell didn't move but has value and is mergable
						else if(j < ((cols - 1))  && mainGameInstance.cloneArray[endi, endj+1] != 0){
							if(!isNextMoveable){
								continue;	
							}
							else if(isCurrentFrz && isNextFrz){
								continue;	
							}
							else if(!isCurrentFrz && isNextFrz){
									MoveOperation(starti, startj, endi, (endj+1));
									MoveAFrz(starti, startj, endi, (endj+1));
							}							
							else{
								MoveOperation(starti, startj, endi, (endj+1));
							}
						}
					}
				}
			
				
			}
			}
		
			iterationComplete = true;
			// After the column scan endj sits on the last column. Step it back past blocked cells
			// (code 1) so respawning stops at the last usable column.
			if(levelBuilderInstance.levelArray2[endi, endj] == 1){
			while(true){
					endj--;
					if(levelBuilderInstance.levelArray2[endi, endj] != 1){
						break;
					}
			}
			}
		
			for(iterj = 0; iterj < cols; iterj++){
				if(levelBuilderInstance.levelArray2[endi, iterj] == 1){
						iterationArray[iterj] = -1;
				}
				else{
					iterationArray[iterj] = mainGameInstance.cloneArray[i, iterj];
				}
			}
			// The next row is only scanned once the respawn pass for this row has finished.
			yield return StartCoroutine(MoveGemsAfterIteration());
		}
		
		count_bCascade++;
		if(mainGameInstance.twoSwap || mainGameInstance.fourSwap) scoreTextInstance.CalculateScore();
		yield return new WaitForSeconds(0.25f);
		// Set before checkRows or SBagForPopChain runs, so anything polling this flag sees
		// completion first. Only checkRows is awaited.
		tryThisComplete = true;
		if (mainGameInstance.twoSwap || mainGameInstance.fourSwap) yield return StartCoroutine(mainGameInstance.checkRows());
		else if(mainGameInstance.popMode || mainGameInstance.chainMode){
		if(mainGameInstance.cascading)
			mainGameInstance.cascading = false;
		StartCoroutine(mainGameInstance.SBagForPopChain());
		}
	}
	
	/// <summary>
	/// Requests a respawn for every empty, unblocked cell at or before endj in row i.
	/// </summary>
	public IEnumerator MoveGemsAfterIteration() {
		iterj = 0;
		starti = i;
		endi = i;
		for(iterj = 0; iterj < cols; iterj++){
			if(iterationArray[iterj] == -1){
				continue;
			}
			if(iterj == endj && iterationArray[iterj] == 0 ){
				mainGameInstance.ToRespawnParam(endi, endj);
			}
			else if(iterj < endj && iterationArray[iterj] == 0){
				mainGameInstance.ToRespawnParam(endi, iterj);
			}
		}
		yield break;
	}
	
	/// <summary>
	/// Moves the frozen marker c_Frz from the source code (ei,ej) to the destination (si,sj), then
	/// slides the frozen block object at half the speed of a gem.
	/// </summary>
	public void MoveAFrz(int si, int sj, int ei, int ej){
		levelBuilderInstance.levelArray2[si, sj] = (levelBuilderInstance.levelArray2[si, sj] + levelBuilderInstance.c_Frz);
		levelBuilderInstance.levelArray2[ei, ej] = (levelBuilderInstance.levelArray2[ei, ej] - levelBuilderInstance.c_Frz);
		
		var distance = ej - sj;	
		AnimationCurve curveZ = AnimationCurve.Linear(0, 2*ej+1, 0.2f*distance, 2*sj+1);
		AnimationCurve curveX = AnimationCurve.Linear(0, 2*ei+1, 0.2f*distance, 2*si+1);
		AnimationCurve curveY = AnimationCurve.Linear(0, 3.5f, 0.2f*distance, 3.5f);
		
		AnimationClip animClip = new AnimationClip();
		animClip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		animClip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		animClip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		// Objects are found by a name built from row, kind and column. Renaming afterwards keeps
		// later lookups at the new cell working.
		GameObject go = GameObject.Find(ei.ToString()+"GOBlock_Frozen"+ej.ToString());
		go.animation.AddClip(animClip, "moveFrz");
		go.animation.Play("moveFrz");
		go.name = si.ToString()+"GOBlock_Frozen"+sj.ToString();
		
	}
	
	/// <summary>
	/// Copies the gem value from (ei,ej) to (si,sj), empties the source in both cloneArray and
	/// array, and animates the matching object.
	/// </summary>
	public void MoveOperation(int si, int sj, int ei, int ej){
		
			(mainGameInstance).currentCellValue = (mainGameInstance).cloneArray[ei, ej];
			(mainGameInstance).cloneArray[si,sj] = (mainGameInstance).cloneArray[ei,ej];
			(mainGameInstance).cloneArray[ei,ej] = 0;
			(mainGameInstance).array[si,sj] = (mainGameInstance).cloneArray[si,sj];
			(mainGameInstance).array[ei,ej] = (mainGameInstance).cloneArray[ei,ej];
		
			// World position is 2*index+1. Example: a move from column 5 to column 2 gives a
			// distance of 3, so z runs from 11 to 5 over 0.3 seconds.
			var distance = ej - sj;	
			AnimationCurve curveZ = AnimationCurve.Linear(0, 2*ej+1, 0.1f*distance, 2*sj+1);
			AnimationCurve curveX = AnimationCurve.Linear(0, 2*ei+1, 0.1f*distance, 2*si+1);
			AnimationCurve curveY = AnimationCurve.Linear(0, 1.8f, 0.1f*distance, 1.8f);
		
			AnimationClip animClip = new AnimationClip();
			animClip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
			animClip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
			animClip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
			// Cell values are 1-based indexes into gameObjNameArray, so an empty (0) source cell
			// must not reach this line.
			GameObject go = GameObject.Find(ei.ToString()+mainGameInstance.gameObjNameArray[(mainGameInstance).currentCellValue-1]+ej.ToString());
			go.animation.AddClip(animClip, "moveGem");
			go.animation.Play("moveGem");
			go.name = si.ToString()+mainGameInstance.gameObjNameArray[(mainGameInstance).currentCellValue-1]+sj.ToString();
			// Cleared on every move.
			mainGameInstance.goodWork = false;
	}
	
	/// <summary>
	/// For the last column (ej &gt;= cols-1) the flags are left unchanged and keep the values from
	/// the previous call.
	/// </summary>
	public void IsCurrentMoveable(int ej){
		if(ej < (cols - 1)){
			// Code 1, or a code in [c_SC, c_TC+c_TB] with or without c_Frz added, makes the cell
			// immovable.
			if(levelBuilderInstance.levelArray2[i, ej] == 1 
					|| (levelBuilderInstance.levelArray2[i, ej] >= levelBuilderInstance.c_SC 
						&& levelBuilderInstance.levelArray2[i, ej] <= levelBuilderInstance.c_TC + levelBuilderInstance.c_TB 
							|| levelBuilderInstance.levelArray2[i, ej] >= levelBuilderInstance.c_SC + levelBuilderInstance.c_Frz 
								&& levelBuilderInstance.levelArray2[i, ej] <= levelBuilderInstance.c_TC + levelBuilderInstance.c_TB + levelBuilderInstance.c_Frz))
				{
				isCurrentMoveable = false;
				isCurrentFrz = false;
				}
			else if(levelBuilderInstance.levelArray2[i, ej] >= levelBuilderInstance.c_Frz && levelBuilderInstance.levelArray2[i, ej] < levelBuilderInstance.c_Frz + levelBuilderInstance.c_SC){
				isCurrentMoveable = true;
				isCurrentFrz = true;
			}
			else{
				isCurrentMoveable = true;
				isCurrentFrz = false;
			}
		}
	}
	
	/// <summary>
	/// Same classification as IsCurrentMoveable, applied to the cell at column ej+1.
	/// </summary>
	public void IsNextMoveable(int ej){
		if(ej < (cols - 1)){
			if(levelBuilderInstance.levelArray2[i, ej+1] == 1 
			|| (levelBuilderInstance.levelArray2[i, ej+1] >= levelBuilderInstance.c_SC 
				&& levelBuilderInstance.levelArray2[i, ej+1] <= levelBuilderInstance.c_TC + levelBuilderInstance.c_TB 
					|| levelBuilderInstance.levelArray2[i, ej+1] >= levelBuilderInstance.c_SC + levelBuilderInstance.c_Frz 
						&& levelBuilderInstance.levelArray2[i, ej+1] <= levelBuilderInstance.c_TC + levelBuilderInstance.c_TB + levelBuilderInstance.c_Frz))
				{
				isNextMoveable = false;
				isNextFrz = false;
				}
			else if(levelBuilderInstance.levelArray2[i, ej+1] >= levelBuilderInstance.c_Frz && levelBuilderInstance.levelArray2[i, ej+1] < levelBuilderInstance.c_Frz + levelBuilderInstance.c_SC){
				isNextMoveable = true;
				isNextFrz = true;
			}
			else{
				isNextMoveable = true;
				isNextFrz = false;
			}
		}
	}
	
	


}
