/*
 * Builds and runs one 8x8 level of a block-breaking puzzle. Start waits for levelScript to finish
 * its board, then BoardData decodes each cell code, spawns the matching block, chain, frozen and
 * fill objects, and draws the borders. Update counts the timer down, checks for completion or
 * time-out, and when the level is cleared starts the fireworks and scene switch. DestroyBoard is
 * the entry for clearing one cell: it removes one layer through the Break and Make helpers, which
 * keep levelArray2 in step with the spawned objects. Every helper works on the shared i and j
 * fields, so callers must set them first.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]

public class levelBuilder : MonoBehaviour {
    public levelScript levelScriptInstance;
    public mainGame mainGameInstance;
    public achChk achChkInstance;
    public sceneManager sceneManagerInstance;
    public stateMaintainMusicScript stateMaintainScripMusicInstance;

    public GameObject timeBar;
    public GameObject timeBarWater;
    /// <summary>
    /// Shared cell indices read by LocationAndRotation and every Make and Break method; BoardData
    /// and DestroyBoard set them before calling those helpers.
    /// </summary>
    public int i, j;
    public int rows = 8, cols = 8;
    /// <summary>
    /// Raw level data as 64 entries; BoardData reads it row by row, eight entries to a row, with
    /// columns mirrored.
    /// </summary>
    public int[] levelArray = new int[64];
    public int currentCell, currentCellValue;
    public GameObject spawnBoard;
    public Vector3 location, locationChain, locationFrozen;
    public Quaternion rotation, rotationChain, rotationFrozen;
    public GameObject GOFillArea;
    public GameObject GOBlock_1, GOBlock_2, GOBlock_3;
    public GameObject GOChain_1, GOChain_2, GOChain_3;
    public GameObject GOBlock_Frozen;

    /// <summary>
    /// Cell codes are separate bits, and a cell holding several layers stores their sum: 1 is an
    /// empty non-playable cell, c_Fill is left at 0, blocks are 4/8/16, chains 32/64/128, and
    /// frozen is 256. A double block under a single chain is stored as 8 + 32 = 40.
    /// </summary>
    public int c_Null = 1;
    public int c_Fill;
    public int c_SB = 4, c_DB = 8, c_TB = 16;
    public int c_SC = 32, c_DC = 64, c_TC = 128;
    public int c_Frz = 256;

    /// <summary>
    /// Live board state indexed [row, column], holding summed cell codes. Break methods subtract a
    /// layer's code and Make methods add one, but only while gameInPlay is true.
    /// </summary>
    public int[,] levelArray2 = new int[8, 8];
    /// <summary>
    /// updateValsOnce keeps the level-complete branch in Update from firing again on later frames.
    /// </summary>
    public bool levelComplete, updateValsOnce;
    public bool timeFrzPU;
    public float animationTime;
    public Array animationArray = new Array();
    public string currentAnimation;
    public int animCount;
    public GameObject parentGO, childGO;
    public Array childGOArray = new Array();
    public bool boardDataReady;
    public bool gameInPlay;
    public float timeRemaining;
    public string hitdowni, hitdownj, hitupi, hitupj;
    public int downi, downj, upi, upj;
    public string objectName1, objectName2;
    public bool clicked;
    public TextMesh levelText, levelText2;
    public swapType swapTypeInstance;
    public string stringToEdit;
    public shuffle shuffleInstance;
    public int bori, borj;
    public GameObject border4, tempBorder;
    public bool gamePause = true;
    /// <summary>
    /// doRestart makes the time-out restart coroutine start at most once.
    /// </summary>
    public bool doRestart = true;
    public GameObject fireWorks;
    public Array fireWorksArray = new Array();


    /// <summary>
    /// Looks up the sibling components on this object and the shared ones on FileManager. It then
    /// collects the five child fireworks named GameOverFireworks1 to GameOverFireworks5, in order,
    /// and hides each one.
    /// </summary>
    public void Awake ()
    {
        var fileManager = GameObject.Find("FileManager");

        fireWorks = GameObject.Find("GameOverFireWorks");
        sceneManagerInstance = (sceneManager)fileManager.GetComponent(typeof(sceneManager));
        stateMaintainScripMusicInstance = (stateMaintainMusicScript)fileManager.GetComponent(typeof(stateMaintainMusicScript));
        achChkInstance = (achChk)fileManager.GetComponent(typeof(achChk));
        shuffleInstance = (shuffle)gameObject.GetComponent(typeof(shuffle));
        levelScriptInstance = (levelScript)gameObject.GetComponent(typeof(levelScript));
        mainGameInstance = (mainGame)gameObject.GetComponent(typeof(mainGame));
        swapTypeInstance = (swapType)fileManager.GetComponent(typeof(swapType));
        levelText = (TextMesh)GameObject.Find("LevelText").GetComponent(typeof(TextMesh));
        levelText2 = (TextMesh)GameObject.Find("LevelText2").GetComponent(typeof(TextMesh));

        for (int temp = 1; temp < 6; temp++)
        {
            GameObject fireWorksInstance = fireWorks.transform.Find("GameOverFireworks" + temp).gameObject;
            fireWorksArray.Push(fireWorksInstance);
            fireWorksInstance.SetActive(false);
        }
    }

    /// <summary>
    /// Runs as a coroutine so it can poll across frames until levelScript reports boardReady, and
    /// only then builds the board. timeRemaining is reset to the level's time only when savedGame
    /// is 0; otherwise the value already held is kept.
    /// </summary>
    public IEnumerator Start () 
    {
        rows = 8;
        cols = 8;
        fireWorks.SetActive(false);
        border4 = Resources.Load("Border4", typeof(GameObject)) as GameObject;

        animationTime = 0.5f;
        animationArray = new[] {"bTL_New", "bTR_New", "bDL_New", "bDR_New"};
        childGOArray = new[] {"TL", "TR", "DL", "DR"};
        boardDataReady = false;
        updateValsOnce = false;

        // Wait for the level array to be created
        if (!levelScriptInstance.boardReady)
        {
            // Yields one frame per pass and rechecks boardReady, so BoardData never reads level
            // data that is only partly built.
            while (true)
            {
                yield return typeof(WaitForEndOfFrame);
                if (levelScriptInstance.boardReady) break;
            }
        }

        BoardData();
        if (swapTypeInstance.savedGame == 0) timeRemaining = levelScriptInstance.levelTime;
        timeBar = GameObject.Find("Timebar");
        timeBarWater = timeBar.transform.Find("Water").gameObject;
        levelText.text = levelScriptInstance.levelNumber.ToString();
        levelText2.text = levelScriptInstance.levelNumber.ToString();
        // In relax mode the time bar is turned 90 degrees about the X axis.
        if (swapTypeInstance.relaxModeClicked) timeBar.transform.rotation = Quaternion.Euler( 90, 0, 0 );
    }

    /// <summary>
    /// Waits until mainGame stops cascading, then pauses play and sets cascading back to true
    /// before the celebration. Fireworks switch on 0.4 seconds apart, so five take 2 seconds. It
    /// then waits for the full level-complete clip, records the previous scene, waits for the
    /// achievement check, and sends SwitchScene.
    /// </summary>
    public IEnumerator SwitchSceneAfterGame ()
    {
        while (mainGameInstance.cascading)
        {
            yield return typeof(WaitForEndOfFrame);
            if (!mainGameInstance.cascading) break;
        }

        gamePause = true;
        // A sound setting of 1 stops the clip; any other value plays it.
        if (stateMaintainScripMusicInstance.sound == 1) sceneManagerInstance.SoundLevelCompleted.Stop(); 
        else sceneManagerInstance.SoundLevelCompleted.Play();
        mainGameInstance.cascading = true;
        fireWorks.SetActive(true);

        for (int fire = 0; fire < fireWorksArray.length; fire++)
        {
            GameObject nowFire = (GameObject)fireWorksArray[fire];
            nowFire.SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
            
        yield return new WaitForSeconds(sceneManagerInstance.SoundLevelCompleted.clip.length);
        sceneManagerInstance.PrevScene("mainGameScene");
        yield return StartCoroutine(achChkInstance.CheckAfterGame());
        SendMessage("SwitchScene");
    }

    /// <summary>
    /// Each frame of play, drains the timer unless a time-freeze power-up is active or the game is
    /// paused, then runs the completion and time-out check.
    /// </summary>
    public void Update () 
    {
        if (gameInPlay) {
            if (!timeFrzPU && !gamePause)
            {
                // At 30 seconds or less, the low-time sound starts only if it is not already
                // playing, so it does not restart every frame.
                if (timeRemaining <= 30) 
                {
                    if (stateMaintainScripMusicInstance.sound == 1) sceneManagerInstance.soundLowTime.Stop();
                    else if (!sceneManagerInstance.soundLowTime.isPlaying)
                        sceneManagerInstance.soundLowTime.Play();
                }

                timeRemaining -= Time.deltaTime;
                // The water level shows the fraction of time left: 45 of 90 seconds gives a Y
                // scale of 0.5. The value goes negative once time runs past zero.
                float temp = (timeRemaining/levelScriptInstance.levelTime);
                var Scale = timeBarWater.transform.localScale;
                Scale.y = temp;
                timeBarWater.transform.localScale = Scale;
            }
            IsLevelComplete();

            // The completed-level counter goes up once, and the scene-switch coroutine starts
            // once.
            if (levelComplete && !updateValsOnce)
            {
                updateValsOnce = true;
                swapTypeInstance.lvlsCompCurrSess = swapTypeInstance.lvlsCompCurrSess + 1;
                StartCoroutine(SwitchSceneAfterGame());
            }
        }
    }

    /// <summary>
    /// Takes the first and last character of each object name as strings, e.g. "3GOBlock_15" gives
    /// "3" and "5". This matches the i-prefix-j naming used by the Make methods for single-digit
    /// indices.
    /// </summary>
    public void ijHit ()
    {
        hitdowni = objectName1.Substring(0,1);
        hitdownj = objectName1.Substring(objectName1.Length - 1, 1);
        hitupi = objectName2.Substring(0,1);
        hitupj = objectName2.Substring(objectName2.Length - 1, 1);
    }

    /// <summary>
    /// The level counts as complete only when every cell is 0 or 1, so no blocks, chains or ice
    /// remain. The scan stops at the first cell above 1. Nothing is evaluated while a restart or
    /// shuffle is in progress, so levelComplete keeps its previous value then.
    /// </summary>
    public void IsLevelComplete () 
    {
        i = 0;
        j = 0;
        if (!mainGameInstance.hasRestarted && !shuffleInstance.shuffleClicked)
        {
            for (i = 0; i < rows; i++)
            {
                for (j = 0; j < cols; j++)
                {
                    if (levelArray2[i, j] > 1) 
                    {
                        levelComplete = false;
                        break;
                    } else levelComplete = true;
                }

                if (!levelComplete) break;
            }

            // Runs once when time is up: the restart board then waits for a tap.
            if (timeRemaining <= 0 && doRestart) 
            {
                doRestart = false;
                if (stateMaintainScripMusicInstance.sound == 1) sceneManagerInstance.SoundLevelFailed.Stop();
                else sceneManagerInstance.SoundLevelFailed.Play();
                StartCoroutine(mainGameInstance.RestartOnClick());
            }
        }
    }
        
    /// <summary>
    /// Decodes the level into levelArray2 and spawns the scene objects cell by cell. gameInPlay is
    /// still false while the loop runs, so the Make calls inside SpawnBoard do not add their codes
    /// a second time on top of the value already stored.
    /// </summary>
    public void BoardData () 
    {
        if (swapTypeInstance.savedGame != 1) levelArray = levelScriptInstance.levelArray;

        i = 0;
        j = 0;

        for (i = 0; i < rows; i++) 
        {
            for (j = 0; j < cols; j++) 
            {
                // Saved-game data is read as row * 8 + column with no mirroring. Level data
                // reverses the column instead: cell (2, 0) reads entry 8 * 2 + 7 = 23.
                if (swapTypeInstance.savedGame == 1)
                {
                    currentCell = swapTypeInstance.laArr [8*(i)+(j)];
                } else 
                    currentCell = levelArray [8*(i)+(7-j)]; //array starts from left bottom, here we invert columns 
            
                levelArray2[i, j] = currentCell;

                LocationAndRotation(); // Reset Location and Rotation values for each new item

                SpawnBoard(); // Function to set location and rotation and instantiate new object
            }
        }

        boardDataReady = true;
        // Setting gameInPlay here lets Update start the timer, and from now on Make and Break
        // calls change levelArray2.
        gameInPlay = true;
        MakeBorder();
    }

    /// <summary>
    /// Maps the current i and j to world positions two units apart, centred on odd coordinates:
    /// cell (0, 3) sits at X 1, Z 7. Blocks sit at height 1.2, ice at 3.5 and chains at 5.
    /// </summary>
    public void LocationAndRotation () 
    {
        location = new Vector3 (2*i+1, 1.2f, 2*j+1);
        locationChain = new Vector3 (2*i+1, 5, 2*j+1);
        locationFrozen = new Vector3 (2*i+1, 3.5f, 2*j+1);
        rotation = Quaternion.identity;
        rotationChain = Quaternion.identity;
        rotationFrozen = Quaternion.identity;
    }

    /// <summary>
    /// Places one border piece at height 1.8 over every cell whose code is not 1, including cells
    /// that are already clear.
    /// </summary>
    public void MakeBorder ()
    {
        for (bori = 0; bori < rows; bori++) {
            for (borj = 0; borj < cols; borj++) {
                if (levelArray2[bori, borj] != 1) tempBorder = (GameObject)Instantiate (border4, new Vector3 (2*bori+1, 1.8f, 2*borj+1), Quaternion.AngleAxis (0f, Vector3.up));
            }
        }
    }

    /// <summary>
    /// Finds the ice object by the name MakeFrz gave it and plays the named break animation on each
    /// of its four corner children. Any exception during lookup or playback is ignored, so the 256
    /// is still subtracted from the cell.
    /// </summary>
    public void BreakFrz () 
    {
        parentGO = GameObject.Find(("" + i) + "GOBlock_Frozen" + j);
        try
        {
            for (animCount = 0; animCount < 4; animCount++)
            {
                childGO = parentGO.transform.Find("GOBlockFrozen" + childGOArray[animCount]).gameObject;
                currentAnimation = (string)animationArray[animCount];
                childGO.animation.Play(currentAnimation);
            }
        } catch (System.Exception) {}
        // Break methods only remove a layer's code and play its animation. Any lower-tier
        // replacement is spawned by DestroyBoard.
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_Frz);
    }

    /// <summary>
    /// Breaks a triple chain. The link lookup runs outside the try block, so a missing chain object
    /// throws before the code is subtracted.
    /// </summary>
    public void BreakTC ()
    {
        parentGO = GameObject.Find(("" + i) + "GOChain_3" + j);
        GameObject mainChain = parentGO.transform.Find("MainChain3").gameObject;
        try
        {                
            childGO = mainChain.transform.Find("Link3").gameObject;
            currentAnimation = ("breakLinkSingle");
            childGO.animation.Play();    
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_TC);
    }

    /// <summary>
    /// Breaks a double chain by playing the animations of links 2 and 3 under MainChain2.
    /// DestroyBoard then spawns a single chain in its place.
    /// </summary>
    public void BreakDC () 
    {        
        parentGO = GameObject.Find(("" + i) + "GOChain_2" + j);
        GameObject mainChain = parentGO.transform.Find("MainChain2").gameObject;
        try
        {
            for (animCount = 2; animCount < 4; animCount++)
            {
                childGO = mainChain.transform.Find("Link"+animCount).gameObject;
                currentAnimation = ("breakLink" + animCount);
                childGO.animation.Play();    
            }
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_DC);
    }

    /// <summary>
    /// Same link sequence as BreakDC but on MainChain1. Removing a single chain leaves no chain on
    /// the cell.
    /// </summary>
    public void BreakSC () 
    {        
        parentGO = GameObject.Find(("" + i) + "GOChain_1" + j);
        GameObject mainChain = parentGO.transform.Find("MainChain1").gameObject;
        try
        {
            for (animCount = 2; animCount < 4; animCount++)
            {
                childGO = mainChain.transform.Find("Link" + animCount).gameObject;
                currentAnimation = ("breakLink" + animCount);
                childGO.animation.Play();
            }
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_SC);
    }

    /// <summary>
    /// The three block Break methods share one pattern. Each finds the object by its i-prefix-j
    /// name, animates its four corner children, and subtracts that tier's code.
    /// </summary>
    public void BreakTB () 
    {
        parentGO = GameObject.Find(("" + i) + "GOBlock_3" + j);
        try
        {
            for (animCount = 0; animCount < 4; animCount++)
            {
                childGO = parentGO.transform.Find("GOBlock_3" + childGOArray[animCount]).gameObject;
                currentAnimation = (string)animationArray[animCount];
                childGO.animation.Play();
            }
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_TB);
    }

    public void BreakDB () 
    {
        parentGO = GameObject.Find(("" + i) + "GOBlock_2" + j);
        try
        {
            for (animCount = 0; animCount < 4; animCount++)
            {
                childGO = parentGO.transform.Find("GOBlock_2" + childGOArray[animCount]).gameObject;
                currentAnimation = (string)animationArray[animCount];
                childGO.animation.Play();
            }
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_DB);
    } 

    public void BreakSB () 
    {
        parentGO = GameObject.Find(("" + i) + "GOBlock_1" + j);
        try
        {
            for (animCount = 0; animCount < 4; animCount++)
            {
                childGO = parentGO.transform.Find("GOBlock_1" + childGOArray[animCount]).gameObject;
                currentAnimation = (string)animationArray[animCount];
                childGO.animation.Play();
            }
        } catch (System.Exception) {}
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] - c_SB);
    } 
            
    /// <summary>
    /// Each Make method recomputes positions from the current i and j, spawns the prefab, and names
    /// it i + prefix + j so the matching Break method can find it later.
    /// </summary>
    public void MakeFrz () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOBlock_Frozen, locationFrozen, rotationFrozen);
        spawnBoard.name = "" + i +"GOBlock_Frozen" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_Frz);
    }

    public void MakeTC () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOChain_3, locationChain, rotationChain);
        spawnBoard.name = "" + i +"GOChain_3" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_TC);
    } 	

    public void MakeDC () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOChain_2, locationChain, rotationChain);
        spawnBoard.name = "" + i +"GOChain_2" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_DC);
    } 

    public void MakeSC () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOChain_1, locationChain, rotationChain);
        spawnBoard.name = "" + i +"GOChain_1" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_SC);
    }  

    public void MakeTB () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOBlock_3, location, rotation);
        spawnBoard.name = "" + i +"GOBlock_3" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_TB);
    }  

    public void MakeDB () 
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOBlock_2, location, rotation);
        spawnBoard.name = "" + i +"GOBlock_2" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_DB);
    }  	

    public void MakeSB ()
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOBlock_1, location, rotation);
        spawnBoard.name = "" + i +"GOBlock_1" + j;
        if (gameInPlay) levelArray2[i, j] = (levelArray2[i, j] + c_SB);
    }
    
    /// <summary>
    /// Spawns the plain fill tile. Its code is 0, so levelArray2 is left unchanged.
    /// </summary>
    public void MakeFill ()
    {
        LocationAndRotation();
        spawnBoard = (GameObject)Instantiate (GOFillArea, location, rotation);
        spawnBoard.name = "" + i +"GOFillArea" + j;
    }
    
    /// <summary>
    /// Spawns the objects for currentCell by matching its exact sum. Blocks are made before ice,
    /// and ice before chains. A plain 256 adds a fill tile under the ice. A code of 1, or any sum
    /// not listed, spawns nothing.
    /// </summary>
    public void SpawnBoard ()
    {
        if (currentCell == c_Null) { return; }
        else if (currentCell == c_Fill) { MakeFill(); }
        else if (currentCell == c_SB) { MakeSB(); }
        else if (currentCell == c_DB) { MakeDB(); }
        else if (currentCell == c_TB) { MakeTB(); }
        else if (currentCell == c_SC) { MakeSC(); }
        else if (currentCell == c_DC) { MakeDC(); }
        else if (currentCell == c_TC) { MakeTC(); }
        else if (currentCell == c_SB + c_SC) { MakeSB(); MakeSC(); }
        else if (currentCell == c_DB + c_SC) { MakeDB(); MakeSC(); }
        else if (currentCell == c_TB + c_SC) { MakeTB(); MakeSC(); }
        else if (currentCell == c_SB + c_DC) { MakeSB(); MakeDC(); }
        else if (currentCell == c_DB + c_DC) { MakeDB(); MakeDC(); }
        else if (currentCell == c_TB + c_DC) { MakeTB(); MakeDC(); }
        else if (currentCell == c_SB + c_TC) { MakeSB(); MakeTC(); }
        else if (currentCell == c_DB + c_TC) { MakeDB(); MakeTC(); }
        else if (currentCell == c_TB + c_TC) { MakeTB(); MakeTC(); }
        else if (currentCell == c_Frz) { MakeFrz(); MakeFill(); }
        else if (currentCell == c_Frz + c_SB) { MakeSB(); MakeFrz(); }
        else if (currentCell == c_Frz + c_DB) { MakeDB(); MakeFrz(); }
        else if (currentCell == c_Frz + c_TB) { MakeTB(); MakeFrz(); }
        else if (currentCell == c_Frz + c_SC) { MakeFrz(); MakeSC(); }
        else if (currentCell == c_Frz + c_DC) { MakeFrz(); MakeDC(); }
        else if (currentCell == c_Frz + c_TC) { MakeFrz(); MakeTC(); }
        else if (currentCell == c_Frz + c_SB + c_SC) { MakeSB(); MakeFrz(); MakeSC(); }
        else if (currentCell == c_Frz + c_SB + c_DC) { MakeSB(); MakeFrz(); MakeDC(); }
        else if (currentCell == c_Frz + c_SB + c_TC) { MakeSB(); MakeFrz(); MakeTC(); }
        else if (currentCell == c_Frz + c_DB + c_SC) { MakeDB(); MakeFrz(); MakeSC(); }
        else if (currentCell == c_Frz + c_DB + c_DC) { MakeDB(); MakeFrz(); MakeDC(); }
        else if (currentCell == c_Frz + c_DB + c_TC) { MakeDB(); MakeFrz(); MakeTC(); }
        else if (currentCell == c_Frz + c_TB + c_SC) { MakeTB(); MakeFrz(); MakeSC(); }
        else if (currentCell == c_Frz + c_TB + c_DC) { MakeTB(); MakeFrz(); MakeDC(); }
        else if (currentCell == c_Frz + c_TB + c_TC) { MakeTB(); MakeFrz(); MakeTC(); }
    } 

    /// <summary>
    /// Removes the top layer of one cell: ice first, then a chain, then a block. Tiered items drop
    /// one level by breaking and respawning the next tier down. Starting from 72 (double block +
    /// double chain), BreakDC subtracts 64 to give 8, and MakeSC adds 32 to give 40. A cell with
    /// ice is only thawed, whatever lies under it.
    /// </summary>
    public void DestroyBoard (int curi, int curj)
    {
        i = curi;
        j = curj;
        currentCell = levelArray2[i, j];
        // A negative code only resets the local currentCell to 0 and then returns, without
        // changing levelArray2 or any objects.
        if (currentCell < c_Fill) { currentCell = c_Fill; }
        else if (currentCell == c_Fill) { return; }
        else if (currentCell == c_Null) { return; }
        else if (currentCell == c_SB) { BreakSB(); MakeFill(); }
        else if (currentCell == c_DB) { BreakDB(); MakeSB(); }
        else if (currentCell == c_TB) { BreakTB(); MakeDB(); }
        else if (currentCell == c_SC) { BreakSC(); }
        else if (currentCell == c_DC) { BreakDC(); MakeSC(); }
        else if (currentCell == c_TC) { BreakTC(); MakeDC(); }
        else if (currentCell == c_SB + c_SC) { BreakSC(); }
        else if (currentCell == c_DB + c_SC) { BreakSC(); }
        else if (currentCell == c_TB + c_SC) { BreakSC(); }
        else if (currentCell == c_SB + c_DC) { BreakDC(); MakeSC(); }
        else if (currentCell == c_DB + c_DC) { BreakDC(); MakeSC(); }
        else if (currentCell == c_TB + c_DC) { BreakDC(); MakeSC(); }
        else if (currentCell == c_SB + c_TC) { BreakTC(); MakeDC(); }
        else if (currentCell == c_DB + c_TC) { BreakTC(); MakeDC(); }
        else if (currentCell == c_TB + c_TC) { BreakTC(); MakeDC(); }
        else if (currentCell == c_Frz) { BreakFrz(); MakeFill(); }
        else if (currentCell == c_Frz + c_SB) { BreakFrz(); }
        else if (currentCell == c_Frz + c_DB) { BreakFrz(); }
        else if (currentCell == c_Frz + c_TB) { BreakFrz(); }
        else if (currentCell == c_Frz + c_SC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_DC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_TC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_SB + c_SC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_SB + c_DC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_SB + c_TC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_DB + c_SC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_DB + c_DC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_DB + c_TC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_TB + c_SC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_TB + c_DC) { BreakFrz(); }
        else if (currentCell == c_Frz + c_TB + c_TC) { BreakFrz(); }
    } 	
}
