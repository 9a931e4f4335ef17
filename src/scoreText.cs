/*
 * Tracks the score, a relax-mode timer and per-tile meter replenishment points for the game board.
 * Awake collects sibling components on this object plus the file and swap-type components on
 * FileManager. Start then waits for the file store, loads the power levels and the five currency
 * counters, and calls AssignTileValues to turn power levels into per-tile points. Update advances
 * the timer each frame. CalculateScore reads the match counts held by mainGame, moveGems and swap
 * and adds the move's points to currentScore.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scoreText : MonoBehaviour
{
	//***Variables Start***//
	#region Variables
	public int seconds;
	public int swapCounter;
	public float timer;
	public int lvlTime;

	/// <summary>
	/// Base points per gem for each match shape; CalculateScore multiplies each one by its shape's
	/// size (3, 4, 5, 5, 5, 6, 7).
	/// </summary>
	public float score_b3 = 5;
	public float score_b4 = 10;
	public float score_b5 = 20;
	public float score_b5L = 20;
	public float score_b5T = 20;
	public float score_b6T = 40;
	public float score_b7T = 100;
	
	//Score for Power Chain and Classic Mode
	public int[] scoreForPC = new int[5];
	
	public float score_bCombo;
	public float score_bCascade;
	
	public float currentScore;
	public float tempScore;

	public int ankhMultiplier;
	
	/// <summary>
	/// Five currency counters, loaded from the stored currCurr entry in Start and zeroed by
	/// ResetCounters.
	/// </summary>
	public int[] scoreCounter = new int[5];
	
	public fileReadWrite dbFile;
	
	public mainGame mainGameInstance;
	public moveGems moveGemsInstance;
	public levelScript levelScriptInstance;
	public swapType swapTypeInstance;
	public levelBuilder levelBuilderInstance;
	public swap swapInstance;
	
	//***ProgressBar start***//
	
	public float progress;
	public Vector2 pos = new Vector2 (20,40);
	public Vector2 size = new Vector2(20,5);
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;	
	
	//***ProgressBar End***//
	
	public int[] fsgPowerArray = new int[4];
    public int[] perTileVals = new int[10];
    public int foodPerTile;
    public int goldPerTile;
    public int suppPerTile;
    public int axMPerTile;

    public int[] gameCounter = new int[5];
	#endregion
	//***Variables End***//

	//***Awake Start***//
	public virtual void Awake ()
	{
		// GameObject.Find returns null when no FileManager object exists, and the GetComponent
		// calls below would then throw.
		GameObject fileManager = GameObject.Find("FileManager");
		dbFile = fileManager.GetComponent( typeof(fileReadWrite) )as fileReadWrite;
        swapTypeInstance = fileManager.GetComponent( typeof(swapType) )as swapType;
		mainGameInstance = gameObject.GetComponent( typeof(mainGame) )as mainGame;
		moveGemsInstance = gameObject.GetComponent( typeof(moveGems) )as moveGems;
		levelScriptInstance = gameObject.GetComponent( typeof(levelScript) )as levelScript;
        levelBuilderInstance = gameObject.GetComponent( typeof(levelBuilder) )as levelBuilder;
        swapInstance = gameObject.GetComponent("swap") as swap;
	}
	//***Awake End***//

	//***Start Start***//
	public virtual IEnumerator Start()
	{		
        ankhMultiplier = 1;
        scoreForPC = new int[] { 5,10,20,40,100 };

        gameCounter = new int[5];
		
        // Start is a coroutine so it can wait one frame at a time until the file store reports
        // ready; every read below depends on it.
        if(dbFile.fileReady)
        {
            //Database File is ready to Read/Write
        }
        else
        {
            while(true)
            {
                yield return new WaitForEndOfFrame();
                if(dbFile.fileReady)
                {
                    //Database file is now Ready for Read/Write
                    break;
                }
            }
        }


        // AssignTileValues reads these power levels, so this read must come before the call at the
        // end of Start.
        fsgPowerArray = (int[])dbFile.ReadSpecific("fsgPowerArray").ToBuiltin(typeof(int));

        UnityScript.Lang.Array valueArray = dbFile.ReadSpecific("currCurr");
        scoreCounter[0] = System.Convert.ToInt32(valueArray[0]);
        scoreCounter[1] = System.Convert.ToInt32(valueArray[1]);
        scoreCounter[2] = System.Convert.ToInt32(valueArray[2]);
        scoreCounter[3] = System.Convert.ToInt32(valueArray[3]);
        scoreCounter[4] = System.Convert.ToInt32(valueArray[4]);

        AssignTileValues();
	}
	//***Start***//

	//***AssignTileValues Starts***//
    //This will determine how many points the SPECIFIC tile type is worth in order to replenish each specific meter
    public virtual void AssignTileValues()
    {
        int tempVal = 0;

        // Level value                     0   1   2   3   4   5    6    7    8    9
        perTileVals = new int[] { 20, 25, 30, 35, 40, 60, 80, 125, 150, 175 };
        // Indices 0 to 3 of the power array set the supp, gold, food and ankh values, and any
        // later entries are ignored. A power level from 0 to 9 selects a perTileVals entry, so a
        // supp level of 3 gives 35 points per tile.
        for (int i = 0; i < fsgPowerArray.Length; i++)
        {
            tempVal = fsgPowerArray[i];

            if (i == 0)//Supp (Rock) power level determines the replenishing points per supp (rock) tile.
            {
                suppPerTile = perTileVals[tempVal];
            }
            if (i == 1)//Gold (Artifact) power level determines the replenishing points per Gold (Artifact) tile.
            {
                goldPerTile = perTileVals[tempVal];
            }
            if (i == 2)//Food (Grass) power level determines the replenishing points per Food (Grass) tile.
            {
                foodPerTile = perTileVals[tempVal];
            }
            if (i == 3)//Ankh Multiplier power level determines the points given by tapping an Ankh tile.
            {
                //0 = 20, 1= 40, 2= 60... 
                axMPerTile = 20 + (20 * tempVal);
            }
        }
    }
	//***AssignTileValues Ends***//
	
	//***Update Start***//
	public virtual void Update()
	{
		bool ba = true;
        // The timer runs only in relax mode once selectswap is set, and it stands still while the
        // game is paused or the time-freeze power-up is active. seconds is the floor of the
        // running total, so 12.7 shows as 12.
        if (swapTypeInstance.relaxModeClicked == ba)
        {
            if (mainGameInstance.selectswap == ba)
            {
                if (!(levelBuilderInstance.gamePause || levelBuilderInstance.timeFrzPU))
                {
                    timer += Time.deltaTime;
                    seconds = Mathf.FloorToInt(timer);
                }
            }
        }
    }
	//***Update End***//
	
	//***ResetCounters Start***//
	public virtual void ResetCounters()
	{
		// seconds is not cleared here; it takes the zeroed timer's value on the next Update that
		// advances it.
		scoreCounter = new int[5];
		swapCounter = 0;
		timer = 0;
		currentScore = 0;
	}
	//***ResetCounters End***//
	
	//***CalculateScore Start***//
	public virtual void CalculateScore()
	{
		// Swap modes multiply the cascade count by the combo count and by the sum of each shape's
		// count times its base points times its size. One cascade, one combo and two three-gem
		// matches give 1 * 1 * (2 * 5 * 3) = 30, and a zero cascade or combo count gives 0.
		if(mainGameInstance.twoSwap || mainGameInstance.fourSwap)
			tempScore = Mathf.Round((moveGemsInstance.count_bCascade) * 
						((mainGameInstance.count_bCombo) * 
						((mainGameInstance.count_b3) * score_b3*3 + (mainGameInstance.count_b4) * score_b4*4 + (mainGameInstance.count_b5) * score_b5*5 +
						(mainGameInstance.count_b5L) * score_b5L*5 + (mainGameInstance.count_b5T) * score_b5T*5 + (mainGameInstance.count_b6T) * score_b6T*6 +
						(mainGameInstance.count_b7T) * score_b7T*7)));

        if (mainGameInstance.popMode)
        {
            // Pop mode maps match sizes 3 to 7 onto indices 0 to 4 of scoreForPC, so five gems
            // give 5 * 20 = 100. With fewer than three gems the index is negative, the catch
            // absorbs the error, and tempScore keeps its earlier value.
            int i = swapInstance.gemsBroken - 3;
            if (i < scoreForPC.Length)
            {
                try
                {
                    tempScore = (i + 3) * scoreForPC[i];
                }
                catch { }
            }
            else
            {
                // Eight or more gems use the top value, so nine gems give 9 * 100 = 900.
                tempScore = swapInstance.gemsBroken * scoreForPC[4];
            }
        }

        if (mainGameInstance.chainMode)
        {
            if ((swapInstance.gemsBroken - 3) < scoreForPC.Length)
            {
                tempScore = swapInstance.gemsBroken * scoreForPC[swapInstance.gemsBroken - 3];
            }
            else
            {
                tempScore = swapInstance.gemsBroken * scoreForPC[4];
            }
        }

		// currentScore keeps adding up across moves until ResetCounters sets it back to zero.
		currentScore += tempScore;
	}
	//***CalculateScore End***//

}
