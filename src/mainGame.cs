using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class mainGame : MonoBehaviour
{
	/// <summary>
	/// Every reference from here down to achChkInstance is reassigned in Awake, from this
	/// GameObject or from the object named FileManager, so values set in the Inspector are
	/// replaced.
	/// </summary>
	public moveGems moveGemsInstance;
	public destroyGems destroyGemsInstance;
	public swap swapInstance;
	public swapType swapTypeInstance;
	public levelBuilder levelBuilderInstance;
	public levelScript levelScriptInstance;
	public scoreText scoreTextInstance;
	public saveGame saveGameInstance;
	public shuffle shuffleInstance;
	public powerUps powerUpsInstance;
	public fileReadWrite fileReadWriteInstance;
	public MathModule mathModuleInstance;
	public sceneManager sceneManagerInstance;
	public stateMaintainMusicScript stateMaintainScripMusicInstance;
	public achChk achChkInstance;
	/// <summary>
	/// Shared cell cursor: readyToPlayNow and checkRows loop with these fields, and Spawn,
	/// checkGiftBox and checkElement read them, so a call to any of those works on whatever cell
	/// the caller last set.
	/// </summary>
	public int i = 0;
	public int j = 0;
	/// <summary>
	/// Set to 8 again by readyToPlayNow; object names carry i and j as one character each, which
	/// holds only while both stay below 10.
	/// </summary>
	public int rows = 8;
	public int cols = 8;
	/// <summary>
	/// Type code per cell: code c names gameObjNameArray entry c minus one (1 blueSquare through 6
	/// giftBox); CheckSwipeDirection treats 0 as no piece.
	/// </summary>
	public int[,] array	= new int[8,8];
	/// <summary>
	/// Same codes as array, but checkElement writes 0 over matched runs and checkGiftBox over a
	/// collected gift; checkRows reads those zeros to decide whether anything must be destroyed.
	/// </summary>
	public int[,] cloneArray = new int[8,8];
	public int currentCellValue;
	public string currentAnimation;
	/// <summary>
	/// Kept parallel with gameObjArray: index k holds the name and prefab for type code k+1, and
	/// the bare name doubles as the free-in-pool marker in Spawn.
	/// </summary>
	public Array gameObjNameArray = new Array();
	public Array gameObjArray = new Array();
	/// <summary>
	/// readyToPlayNow copies these four from swapTypeArray, so at most one of them is set.
	/// </summary>
	public bool twoSwap;
	public bool fourSwap;
	public bool popMode;
	public bool chainMode;
	/// <summary>
	/// Cells of a two-swap as {downi, downj, upi, upj}.
	/// </summary>
	public int[] twoSwapArrayIJ = new int[4];
	/// <summary>
	/// Type names of the two swapped pieces, filled by IjHit and used to rebuild their object
	/// names.
	/// </summary>
	public Array twoSwapArrayName = new Array();
	/// <summary>
	/// Four cells of a four-swap as four (i, j) pairs forming a 2×2 block.
	/// </summary>
	public int[]fourSwapArray = new int[8];
	public string lastSwapDir;
	public Array restartCheckArray = new Array();
	public bool readyToPlay;
	public bool checkRowsComplete;
	public bool toRespawnComplete;
	public string objectName1;
	public string objectName2;
	public string hitdowni;
	public string hitdownj;
	public string hitupi;
	public string hitupj;
	public int	downi;
	public int	downj;
	public int	upi;
	public int	upj;
	public float initX;
	public float initY;
	public float finalX;
	public float finalY;
	public int epch;
	public int lastCellValue;
	public int popClickCount;
	public int count_b3;
	public int count_b4;
	public int count_b5;
	public int count_b5L;
	public int count_b5T;
	public int count_b6T;
	public int count_b7T;
	public int count_bCombo;
	/// <summary>
	/// True while a move resolves: it blocks new swipes, pop taps and SaveGame, and in two- and
	/// four-swap modes Update clears it after 30 seconds.
	/// </summary>
	public bool cascading;
	public float cascadeResetCounter;
	public int gameObjChance;
	public int[] gameObjChanceArray = new int[6];
	public int[] gameObjPowerArray = new int[4];
	/// <summary>
	/// The shuffle bag of type codes drawn by Spawn; spawnArrayCount is the next index and
	/// spawnArrayCountMax the last index.
	/// </summary>
	public Array spawnArray = new Array();
	public int powerUpActive;
	public int randomNumber;
	public GameObject blueSquare;
	public GameObject greenSphere;
	public GameObject orangeCapsule;
	public GameObject redSquare;
	public GameObject purpleSphere;
	public GameObject giftBox;
	public Vector3 location;
	public Quaternion rotation;
	public GameObject spawnGem;
	public int tempi;
	public int tempj;
	public int SpawnCount 		= 0;
	public int spawnArrayCount 	= 0;
	public int spawnArrayCountMax;
	/// <summary>
	/// Together with swapType.savedGame at 1, makes Spawn take codes from the saved board instead
	/// of the bag; readyToPlayNow clears it after the first fill.
	/// </summary>
	public bool loadedGame;
	public bool fillingShuffleBag;
	public bool spawnCycle = false;
	/// <summary>
	/// One pool per ordinary type, filled by InitialInstantiate and grown by Spawn and
	/// SpawnAfterShuffle when no free object is left.
	/// </summary>
	public Array blueSqArray = new Array();
	public Array greenSpArray = new Array();
	public Array orangeCapArray = new Array();
	public Array redSqArray = new Array();
	public Array purpleSpArray = new Array();
	/// <summary>
	/// Set when Spawn wraps the bag or skips a leftover gift code; checkRows and SBagForPopChain
	/// rebuild the bag when they see it.
	/// </summary>
	public bool needToRefill;
	public bool foundUnusedGO;
	/// <summary>
	/// Choice in the order two-swap, four-swap, chain, pop; SelectSwapType sets exactly one entry.
	/// </summary>
	public bool[] swapTypeArray = new bool[4];
	public int rightCounter;
	public int leftCounter;
	public int upCounter;
	public int downCounter;
	public int icord;
	public int jcord;
	public int zerocounter;
	/// <summary>
	/// Moves counted within a window starting at swapTimeStart; a move 12 or more seconds after the
	/// start zeroes both count and start.
	/// </summary>
	public int swapCount;
	public float swapTimeStart;
	public float swapTimeTemp;
	/// <summary>
	/// giftBoxSpawned: a code 6 has been placed; giftRefilled makes Spawn skip further 6s left in
	/// the current bag; giftCollected: the gift reached column giftFinalj.
	/// </summary>
	public bool giftBoxSpawned;
	public bool giftCollected;
	public bool giftRefilled;
	public bool firstSpawn 		= true;
	public int gifti;
	public int giftj;
	/// <summary>
	/// Lowest j in the gift's row that levelArray2 does not mark with 1.
	/// </summary>
	public int giftFinalj;
	public bool selectswap = false;
	public bool startcheckrows = true;
	public GameObject go;
	public TextMesh goname;
	public bool soundon = true;
	public bool musicon = true;
	public bool background;
	public bool swapSelected;
	public bool PowerSelected;
	public bool resourcesClicked;
	public bool gemsClicked;
	/// <summary>
	/// Gem price of a restart, read by RestartCheck, RestartCheckGems and CheckResourceorGems.
	/// </summary>
	public int deltaGems = 1;
	public int deltaResources = 300;
	public bool hasRestarted;
	public bool isGO;
	public float startTime;
	public float endTime;
	public GameObject animGO;
	public GameObject mainCameraGO;
	/// <summary>
	/// Restart price set by CalculatePenalty; ValueAtindex is the counter it is paid in (0, 1 or
	/// 2).
	/// </summary>
	public int greaterValue;
	public int ValueAtindex;
	public bool goodWork;
	public int powerClicked;
	public int puNotBought;
	public GameObject SwapSwipeGO;
	public GameObject SwapTapGO;
	public GameObject Swap2FoodGO;
	public GameObject Swap2SuppGO;
	public GameObject Swap2RestGO;
	public GameObject Swap4RestGO;
	public GameObject Swap4Food1GO;
	public GameObject Swap4Food2GO;
	public GameObject Swap4Supp1GO;
	public GameObject Swap4Supp2GO;
	public GameObject SwapPopRestGO;
	public GameObject SwapPopFood1;
	public GameObject SwapPopFood2;
	public GameObject SwapPopFood3;
	public GameObject SwapPopFood4;
	public GameObject SwapChainRestGO;
	public GameObject SwapChainFood1;
	public GameObject SwapChainFood2;
	public GameObject SwapChainFood3;
	public GameObject SwapChainFood4;
	/// <summary>
	/// Set while a swap-mode demo runs so PlaySwapAnims neither hides nor starts another; swapok
	/// clears it.
	/// </summary>
	public bool damnAnimsPlaying;
	public GameObject cancleGo;
	public GameObject timeOverTextGo;
	
	/// <summary>
	/// Runs before Start, so achChkInstance and fileReadWriteInstance exist when Start uses them;
	/// the scene must hold an active object named FileManager carrying those five components.
	/// </summary>
	public virtual void Awake()
	{
		GameObject fileManager = GameObject.Find("FileManager");
		achChkInstance = (achChk)fileManager.GetComponent(typeof(achChk));
		sceneManagerInstance = (sceneManager)fileManager.GetComponent(typeof(sceneManager));
		swapTypeInstance = (swapType)fileManager.GetComponent(typeof(swapType));
		fileReadWriteInstance = (fileReadWrite)fileManager.GetComponent(typeof(fileReadWrite));
		stateMaintainScripMusicInstance = (stateMaintainMusicScript)fileManager.GetComponent(typeof(stateMaintainMusicScript));
		
		scoreTextInstance = (scoreText) gameObject.GetComponent(typeof(scoreText));
		levelBuilderInstance = (levelBuilder) gameObject.GetComponent(typeof(levelBuilder));
		levelScriptInstance = (levelScript) gameObject.GetComponent(typeof(levelScript));
		moveGemsInstance = (moveGems) gameObject.GetComponent(typeof(moveGems));
		destroyGemsInstance = (destroyGems) gameObject.GetComponent(typeof(destroyGems));
		swapInstance = (swap) gameObject.GetComponent(typeof(swap));
		saveGameInstance = (saveGame) gameObject.GetComponent(typeof(saveGame));
		shuffleInstance = (shuffle) gameObject.GetComponent(typeof(shuffle));
		powerUpsInstance = (powerUps) gameObject.GetComponent(typeof(powerUps));
		mathModuleInstance = (MathModule) gameObject.GetComponent(typeof(MathModule));
		// All four swap modes start unselected until a mode button is pressed.
		swapTypeArray = new bool[]{false,false,false,false};
		// The menu transitions swaptopower, powertoswap and swaptoboard are played on this
		// object's Animation.
		mainCameraGO = gameObject;
	}
	
	public virtual System.Collections.IEnumerator  Start ()
	{
		achChkInstance.GameInstances();
		// GameObject.Find sees only active objects, so the demo objects are cached here before
		// anything deactivates them.
		CacheSwapAnimGOs();
		LoadSkyBox();
		// Waits for LoadPrefabs, which fills gameObjNameArray and gameObjArray that
		// InitialInstantiate and Spawn index.
		yield return StartCoroutine(LoadPrefabs());
	}
	
	/// <summary>
	/// sound equal to 1 means effects are off, so the clip is stopped; any other value plays
	/// audioSound1.
	/// </summary>
	public virtual void  PlaySound (){
		if (stateMaintainScripMusicInstance.sound == 1)
		{
			sceneManagerInstance.audioSound1.Stop();
		}
		else
		{
			sceneManagerInstance.audioSound1.Play();
		}
	}
	
	/// <summary>
	/// Does nothing before play starts; otherwise it waits a frame at a time until the current
	/// cascade ends, so the board is stored between moves and not in the middle of one, then saves
	/// and calls CityOrGame with game.
	/// </summary>
	public virtual System.Collections.IEnumerator  SaveGame (){
		if (readyToPlay)
		{
			if (cascading)
				while (true)
				{
					yield return typeof(WaitForEndOfFrame);
					if (!cascading)
						break;
				}
			saveGameInstance.SaveGame();
			saveGameInstance.CityOrGame("game");
		}
	}

	public virtual void  LoadSkyBox (){
		
		// The first entry of epoch picks the skybox material: epch 3 loads SkyBoxes/skyEpoch3.
		Array temparray = fileReadWriteInstance.ReadSpecific("epoch");
		epch = RuntimeServices.UnboxInt32(temparray[0]);
		Material skybox = (Material)Resources.Load(("SkyBoxes/skyEpoch"+epch),typeof(Material));
		RenderSettings.skybox = skybox;
	}
	
	/// <summary>
	/// Puts the prefab PU plus the number, such as PU2, in the purpleSphere slot and rebuilds
	/// gameObjArray so index 4 points at it. Objects already pooled keep their prefab; only
	/// instances made later by the pool fallbacks in Spawn and SpawnAfterShuffle use the new one.
	/// </summary>
	public virtual void  LoadPowerUp ( int active  ){
		purpleSphere = (GameObject)Resources.Load(("PU"+active),typeof(GameObject));
		gameObjArray = new Array(new GameObject[]{blueSquare,greenSphere,orangeCapsule,redSquare,purpleSphere,giftBox});
	}
	
	public virtual void  LoadNoPowerUp (){
		// Same as LoadPowerUp, with the prefab PUNone.
		purpleSphere = (GameObject)Resources.Load(("PUNone"),typeof(GameObject));
		gameObjArray = new Array(new GameObject[]{blueSquare,greenSphere,orangeCapsule,redSquare,purpleSphere,giftBox});
	}
	
	public virtual System.Collections.IEnumerator  LoadPrefabs (){
		// The first three entries of fsgPowerArray pick prefab variants by suffix: entries 2, 1, 3
		// load Supp2, Gld1 and Fd3. The red piece is fixed, and purpleSphere and giftBox go into
		// the arrays as they currently stand, so they must be set before InitialInstantiate runs.
		gameObjPowerArray =  (int[])fileReadWriteInstance.ReadSpecific("fsgPowerArray").ToBuiltin(typeof(int));
		
		blueSquare = (GameObject)Resources.Load(("Supp"+gameObjPowerArray[ 0]),typeof(GameObject));
		greenSphere = (GameObject)Resources.Load(("Gld"+gameObjPowerArray[ 1]),typeof(GameObject));
		orangeCapsule = (GameObject)Resources.Load(("Fd"+gameObjPowerArray[ 2]),typeof(GameObject));
		redSquare = (GameObject)Resources.Load(("AxM0"),typeof(GameObject));
		
		gameObjChanceArray = new int[]{25,50,70,80,100,110};
		
		// Both arrays list types in code order, so code c uses index c minus one in each.
		gameObjNameArray = new Array(new string[]{"blueSquare","greenSphere","orangeCapsule","redSquare","purpleSphere","giftBox"});
		gameObjArray = new Array(new GameObject[]{blueSquare,greenSphere,orangeCapsule,redSquare,purpleSphere,giftBox});
		
		yield break;
	}
	
	/// <summary>
	/// Setting readyToPlay before the first yield keeps Update's start condition false on the next
	/// frame, so this coroutine is not started twice while it waits.
	/// </summary>
	public virtual System.Collections.IEnumerator  readyToPlayNow (){
		readyToPlay = true;
		
		// Pools must exist before Spawn searches them and the bag must be filled before Spawn
		// reads it; firstSpawn is still true here, so this first bag holds no gift code.
		yield return StartCoroutine(InitialInstantiate());
		yield return StartCoroutine(FillShuffleBag());
		
		twoSwap 	= swapTypeArray[0];
		fourSwap 	= swapTypeArray[1];
		chainMode 	= swapTypeArray[2];
		popMode 	= swapTypeArray[3];
		
		rows = 8;
		cols = 8;
		// Cells that levelArray2 marks with 1 get no piece; Spawn reads the loop fields i and j
		// directly.
		for ( i  = 0; (i  < rows); i ++ ){
			for ( j = 0; (j < cols); j ++ ){
				if (levelBuilderInstance.levelArray2[i,j] == 1)
				{
					continue;
				}
				else
				{
					Spawn();
				}
			}
		}
		
		// The saved board is back on the table, so a later load starts its level afresh.
		if (loadedGame == true)
		{
			loadedGame = false;
			PlayerPrefs.SetInt("sg", 0);
			PlayerPrefs.Save();
			swapTypeInstance.savedGame = 0;
		}
		
		if (hasRestarted == true)
			hasRestarted = false;
		
		// From now on FillShuffleBag may offer the gift code 6 until a gift has been placed.
		firstSpawn = false;
		// Unpauses the clock and clears both board flags, so Update's start condition needs them
		// raised again.
		levelBuilderInstance.gamePause = false;
		levelBuilderInstance.boardDataReady = false;
		levelScriptInstance.boardReady = false;
	}
	
	/// <summary>
	/// Spawn takes no parameters and reads the shared i and j, so they are set first; they stay
	/// changed after return.
	/// </summary>
	public virtual void  ToRespawnParam ( int tempi, int tempj  ){
		i = tempi;
		j = tempj;
		Spawn();
	}
	
	/// <summary>
	/// A new bag restarts the counter at 0. giftRefilled only serves to skip 6s left in a bag made
	/// before the gift appeared; a bag built afterwards holds no 6, so the flag is cleared.
	/// </summary>
	public virtual System.Collections.IEnumerator  FillShuffleBag (){
		fillingShuffleBag = true;
		spawnArray.Clear();
		spawnArrayCount = 0;
		if (giftRefilled == true)
			giftRefilled = false;
		// Code 6 is offered with weight 10 only when no gift has been placed and the board is not
		// on its first fill; both branches pass codes and weights to MathModule.ShuffleNonUniform.
		if (!giftBoxSpawned && !firstSpawn)
			spawnArray = mathModuleInstance.ShuffleNonUniform(new int[]{1,2,3,4,5,6},new int[]{25,25,20,10,20,10});
		else
			spawnArray = mathModuleInstance.ShuffleNonUniform(new int[]{1,2,3,4,5},new int[]{25,25,20,10,20});
		// Last valid index; Spawn wraps when its counter reaches this value.
		spawnArrayCountMax = spawnArray.length-1;
		yield break;
	}
	
	public virtual System.Collections.IEnumerator  InitialInstantiate (){
		// Parks 50, 50, 40, 25, 40 and 1 instances of the six types at (12, 0, 40), each named
		// with its bare type name so Spawn sees it as free. The single gift instance enters no
		// pool; Spawn finds it by name instead.
		Array initialInstantiateAmount = new int[]{50,50,40,25,40,1};
		
		int amountToSpawn = 0;
		string specificGOName = null;
		GameObject specificGOLoaded = null;
		Vector3 parkingSpot = new Vector3((12),(0),(40));
		
		int count = 0;
		int count2 = 0;
		GameObject pooledGO = null;
		
		for ( count = 0; count < initialInstantiateAmount.length; count += 1 ){// for gemtype loop
			amountToSpawn = RuntimeServices.UnboxInt32(initialInstantiateAmount[count]);
			specificGOName = RuntimeServices.Coerce(gameObjNameArray[count], typeof(string)) as string;
			specificGOLoaded = RuntimeServices.Coerce(gameObjArray[count], typeof(GameObject)) as GameObject;
			
			for ( count2 = 0; count2 < amountToSpawn; count2 += 1 ){ //for amount of gem
				pooledGO = (GameObject)Object.Instantiate(specificGOLoaded,parkingSpot,Quaternion.identity);
				pooledGO.name = specificGOName;
				if (count == 0)
				{
					blueSqArray.Push(pooledGO);
				}
				else if(count == 1)
				{
					greenSpArray.Push(pooledGO);
				}
				else if(count == 2)
				{
					orangeCapArray.Push(pooledGO);
				}
				else if(count == 3)
				{
					redSqArray.Push(pooledGO);
				}
				else if(count == 4)
				{
					purpleSpArray.Push(pooledGO);
				}
			}
		}
		
		yield break;
	}
	
	/// <summary>
	/// Places one piece at the shared cell i, j. A loaded save supplies the code from goArr laid
	/// out 8 per row, so cell (2, 5) reads index 21.
	/// </summary>
	public virtual void  Spawn (){
		if (swapTypeInstance.savedGame == 1 && loadedGame)
		{
			randomNumber = swapTypeInstance.goArr[8*i+j];	
			SpawnCount = randomNumber-1;
		}
		else
		{
			// With ten codes (last index 9), draws use indices 0 to 8; when the counter reaches 9
			// it restarts at 0 and a refill is flagged, but the same bag keeps serving until
			// checkRows or SBagForPopChain rebuilds it.
			if (spawnArrayCount>=spawnArrayCountMax)
			{
				spawnArrayCount 	= 0;
				needToRefill 		= true;
			}
			randomNumber = RuntimeServices.UnboxInt32(spawnArray[spawnArrayCount]);
			// After the gift has appeared, a leftover 6 is skipped by stepping forward, wrapping
			// to 0, until a non-gift code turns up; the refill flag makes the next bag free of 6s.
			if (randomNumber == 6 && giftRefilled)
			{
				needToRefill = true;
				while (true)
				{
					if (spawnArrayCount < spawnArrayCountMax)
						spawnArrayCount++;
					else
						spawnArrayCount = 0;
					randomNumber = RuntimeServices.UnboxInt32(spawnArray[spawnArrayCount]);
					if (randomNumber != 6)
						break;
				}
			}
			// Zero-based type index, used to look up names in gameObjNameArray.
			SpawnCount = randomNumber-1;
			spawnArrayCount = spawnArrayCount+1;
		}
		
		// Cells are 2 units apart: cell (3, 0) sits at (7, 1.8, 1).
		location = new Vector3(((2*i)+1),1.8f,(2*j)+1);
		rotation = Quaternion.identity;
		try 
		{
			array[i,j] = randomNumber;
			cloneArray[i,j] = randomNumber;
		}
		catch (System.Exception e){
		}
		// Has to run after the piece is on the board: it records the gift's cell the first time a 6
		// is placed, and clears that cell when the gift already stands in its target column.
		checkGiftBox();
		
		// A pooled object is free only while its name is exactly the bare type name; placement at
		// the end renames it to the cell form, so the same object is not picked twice. When every
		// pooled object of that type is in use, a new one is made at the parking spot and pushed
		// onto the pool.
		string chooseNameString = RuntimeServices.Coerce(gameObjNameArray[SpawnCount], typeof(string)) as string;
		string tempName = null;
		GameObject whoGO = null;
		int count = 0;
		
		if (randomNumber == 1)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < blueSqArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(blueSqArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(blueSquare,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "blueSquare";
				blueSqArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 2)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < greenSpArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(greenSpArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(greenSphere,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "greenSphere";
				greenSpArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 3)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < orangeCapArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(orangeCapArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(orangeCapsule,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "orangeCapsule";
				orangeCapArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 4)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < redSqArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(redSqArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(redSquare,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "redSquare";
				redSqArray.Push(spawnGem);
			}
			
		}
		else if(randomNumber == 5)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < purpleSpArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(purpleSpArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if(!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(purpleSphere,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "purpleSphere";
				purpleSpArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 6)
		{	
			// The gift has no pool; this relies on one active object still named giftBox.
			spawnGem = GameObject.Find("giftBox");
		}
		spawnGem.transform.position = location;
		// Names join i, type and j: a blueSquare at (2, 5) becomes 2blueSquare5.
		// CheckSwipeDirection, IjHit and ParseObjectNameToij read i and j back from the first and
		// last character.
		spawnGem.name = (i.ToString()+ gameObjNameArray[SpawnCount])+j.ToString();
		currentAnimation 	= "makeGO";
		// Each piece gets a random playback speed between 1.25 and 2 for its appearing animation.
		spawnGem.animation[currentAnimation].speed = Random.Range(1.25f, 2f);
		spawnGem.animation.Play(currentAnimation);
	}
	
	/// <summary>
	/// True if the name contains any type name, so cell-named pieces such as 2blueSquare5, and the
	/// gift, count as gems, while names holding no type name count as other buttons.
	/// </summary>
	public virtual bool  CheckObjectName ( string objName  ){
		int counter = 0;
		for ( counter = 0; counter < gameObjNameArray.length; counter += 1 ){
			if (objName.Contains(RuntimeServices.Coerce(gameObjNameArray[counter], typeof(string)) as string)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The first block runs once, on the first placement of code 6: it records the gift's cell and
	/// finds giftFinalj, the first j in that row not marked 1 by levelArray2; with columns 0 and 1
	/// blocked, giftFinalj becomes 2.
	/// </summary>
	public virtual void  checkGiftBox (){
		if (!giftBoxSpawned && randomNumber == 6)
		{
			giftBoxSpawned = true;
			giftRefilled = true;
			gifti = i;
			giftj = j;
			if (levelBuilderInstance.levelArray2[gifti,0] == 1)
			while(true)
			{
				giftFinalj ++;
				if (levelBuilderInstance.levelArray2[gifti,giftFinalj]!= 1)
					break;
			}
			else
				giftFinalj = 0;
		}
		// On later calls it finds the gift by scanning cloneArray row by row for the first 6,
		// recomputes giftFinalj for that row, and marks the gift collected once its j equals
		// giftFinalj. Zeroing its cloneArray cell makes checkRows see a gap there and hand the
		// board to destroyGems.
		if (giftBoxSpawned && giftCollected==false)
		{
			giftFinalj = 0;
			bool foundGift = false;
			for ( int count = 0; count < rows; count += 1 ){
				for ( int count2 = 0; count2 < cols; count2 += 1 ){
					int checkedValue = cloneArray[count,count2];
					if (checkedValue == 6)
					{
						gifti = count;
						giftj = count2;
						foundGift = true;
						break;
					}
				}
				if (foundGift)
				{
					break;
				}
			}
			if (levelBuilderInstance.levelArray2[gifti,0] == 1)
			while(true)
			{
				giftFinalj ++;
				if (levelBuilderInstance.levelArray2[gifti,giftFinalj]!= 1)
					break;
			}
			else
				giftFinalj = 0;
			
			if (giftj == giftFinalj)
			{
				giftCollected = true;
				cloneArray[gifti,giftj] = 0;
			}
		}
	}
	
	/// <summary>
	/// Expects i, j, location, randomNumber and SpawnCount already set. Unlike Spawn it draws
	/// nothing from the bag, writes neither array nor cloneArray and skips checkGiftBox; it only
	/// fetches or makes the object, moves it, renames it and plays makeGO.
	/// </summary>
	public virtual System.Collections.IEnumerator  SpawnAfterShuffle (){
		string chooseNameString = RuntimeServices.Coerce(gameObjNameArray[SpawnCount], typeof(string)) as string;
		string tempName = null;
		GameObject whoGO = null;
		int count = 0;
		
		if (randomNumber == 1)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < blueSqArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(blueSqArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(blueSquare,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "blueSquare";
				blueSqArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 2)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < greenSpArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(greenSpArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(greenSphere,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "greenSphere";
				greenSpArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 3)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < orangeCapArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(orangeCapArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(orangeCapsule,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "orangeCapsule";
				orangeCapArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 4)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < redSqArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(redSqArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(redSquare,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "redSquare";
				redSqArray.Push(spawnGem);
			}
			
		}
		else if(randomNumber == 5)
		{	
			foundUnusedGO = false;
			for ( count = 0; count < purpleSpArray.length; count += 1 ){
				whoGO = RuntimeServices.Coerce(purpleSpArray[count], typeof(GameObject)) as GameObject;
				tempName = whoGO.name;
				if (chooseNameString == tempName)
				{
					spawnGem = whoGO;
					foundUnusedGO = true;
					break;
				}
			}
			if (!foundUnusedGO)
			{
				spawnGem = (GameObject)Object.Instantiate(purpleSphere,new Vector3((12),(0),(40)),Quaternion.identity);
				spawnGem.name = "purpleSphere";
				purpleSpArray.Push(spawnGem);
			}
		}
		else if(randomNumber == 6)
		{	
			spawnGem = GameObject.Find("giftBox");
		}
		spawnGem.transform.position = location;
		spawnGem.name = (i.ToString()+ gameObjNameArray[SpawnCount]+ j.ToString());
			
		currentAnimation = "makeGO";
		spawnGem.animation[currentAnimation].speed = Random.Range(1.25f, 2f);
		spawnGem.animation.Play(currentAnimation);
		yield break;
	}
	
	/// <summary>
	/// Each demo is started by method name because StringParse stops it with StopCoroutine and that
	/// name, which only reaches coroutines started by name.
	/// </summary>
	public virtual void  SelectSwapType (){
		if (objectName1 == "twoswap")
		{
			PlaySound();
			StartCoroutine("PlaySwapAnims", objectName1);
			// A later mode button overwrites the choice, leaving one entry set.
			swapTypeArray = new bool[]{true,false,false,false};
		}
		else if (objectName1 == "fourswap")
		{
			PlaySound();
			StartCoroutine("PlaySwapAnims", objectName1);
			swapTypeArray = new bool[]{false,true,false,false};
		}
		else if (objectName1 == "chainswap")
		{
			PlaySound();
			StartCoroutine("PlaySwapAnims", objectName1);
			swapTypeArray = new bool[]{false,false,true,false};
		}
		else if (objectName1 == "popswap")
		{
			PlaySound();
			StartCoroutine("PlaySwapAnims", objectName1);
			swapTypeArray = new bool[]{false,false,false,true};
		}
	}
	
	/// <summary>
	/// Menu taps before play are sorted by the last character of the pressed name: p for swap-mode
	/// buttons, n for power-up buttons, k for confirm. Names shorter than two characters leave
	/// afterClick null and match no branch.
	/// </summary>
	public virtual System.Collections.IEnumerator StringParse(){
		string afterClick = null;
		if (objectName1.Length>=2)
			afterClick = objectName1.Substring(objectName1.Length-1,1);

		// swapok also ends in k, so after this block it can fall into the confirm branch below as
		// well.
		if (objectName1 == "swapok")
		{
			if (swapSelected)
			{
				// The demo still playing stops, so it shows nothing over the board.
				StopCoroutine("PlaySwapAnims");
				StartCoroutine(PlaySwapAnims(objectName1));
				// The test reads fixed indices 0 to 7, so each pass gives the same answer and
				// puPurch needs at least eight entries. If entry 0 equals 1 or any of 1 to 7 is
				// nonzero, the menu moves to the power-up screen; otherwise the first pass sets
				// PowerSelected, which lets the k branch take the player straight to the board.
				Array puPurchArr = fileReadWriteInstance.ReadSpecific("puPurch");
				for ( int countTemp = 0; countTemp < puPurchArr.length; countTemp += 1 ){
					if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(puPurchArr[ 0], 1) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 1]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 2]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 3]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 4]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 5]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 6]) || Boo.Lang.Runtime.RuntimeServices.ToBool(puPurchArr[ 7])){
						puNotBought = 0;
						mainCameraGO.animation.Play("swaptopower");
					}
					else if (countTemp == 0)
					{
						puNotBought = 1;
						PowerSelected 	= true;
					}
				}
			}
			PlaySound();
		}

		// BackToSelSwap ends in p; testing it in the same chain as the p branch keeps it from also
		// being handled as a swap-mode button.
		if (objectName1 == "BackToSelSwap")
		{
			if (swapSelected)
			{
				mainCameraGO.animation.Play("powertoswap");	
				PowerSelected 	= false;
			}
			PlaySound();
		}
		
		else if (afterClick == "p" ) 
		{
			SelectSwapType();
			swapSelected = true;
		}
	
		else if(afterClick == "n")
		{
			// The sum of puPurch tells whether anything was bought; with a sum of 0 no power-up is
			// offered and selection counts as done.
			Array puPurchArr = fileReadWriteInstance.ReadSpecific("puPurch");
			int noBonus	= 0;
			Array powerUpsButtonsArray = powerUpsInstance.powerUpsButtons;
			string chooseNameString = null;
			for ( int count = 0; count < puPurchArr.length; count += 1 ){
				noBonus+= RuntimeServices.UnboxInt32(puPurchArr[count]);
			}
			if (noBonus == 0)
			{
				PowerSelected 	= true;
				puNotBought		= 1;
			}
			if (noBonus>0)
			{
				powerUpsInstance.rx = objectName1;
				int count1;
				
				count1 = 0;
				// Finds the pressed button's index in powerUpsButtons: a bought one is selected as
				// is, an unbought one at any index but 0 selects hammerPowerUpButton instead, and
				// an unbought index 0 selects nothing.
				for ( count1 = 0; count1 < powerUpsButtonsArray.length; count1 += 1 ){
					chooseNameString = RuntimeServices.Coerce(powerUpsButtonsArray[count1], typeof(string)) as string;
					if (objectName1 == chooseNameString)
					{
						if (RuntimeServices.EqualityOperator(puPurchArr[count1], 1))
						{
							PowerSelected = true;
							puNotBought = 0;
						}
						else if (count1>0)
						{
							PowerSelected = true;
							puNotBought = 0;
							powerUpsInstance.rx = "hammerPowerUpButton";
						}
						break;
					}
				}
				PlaySound();
			}
		}

		else if(afterClick == "k" && PowerSelected && swapSelected)
		{
			// Needs both choices made. Waits for the power-up buttons to be built, then selectswap
			// lets Update start readyToPlayNow once levelBuilder and levelScript report the board
			// ready.
			mainCameraGO.animation.Play("swaptoboard");
				
			yield return StartCoroutine(powerUpsInstance.InstantiatePowerUpButtons());
			
			swapSelected 	= false;
			PowerSelected 	= false;
			selectswap 		= true;
			
			PlaySound();

		}
	}
	
	/// <summary>
	/// Each demo object is found while still active and hidden afterwards; Transform.Find on
	/// SwapSwipeGO still reaches SwapTap after its parent is deactivated.
	/// </summary>
	public virtual void  CacheSwapAnimGOs (){
		SwapSwipeGO = GameObject.Find("@@SwapSwipe");
		SwapSwipeGO.SetActive(false);
		SwapTapGO	= SwapSwipeGO.transform.Find("SwapTap").gameObject;
		SwapTapGO.SetActive(false);
		
		Swap2RestGO = GameObject.Find("@@2SwapAnim");
		Swap2FoodGO = GameObject.Find("@@2SwapAnim1");
		Swap2SuppGO = GameObject.Find("@@2SwapAnim2");
		Swap2RestGO.SetActive(false);
		Swap2SuppGO.SetActive(false);
		Swap2FoodGO.SetActive(false);
			
		Swap4RestGO = GameObject.Find("@@4SwapAnim");
		Swap4Food1GO = GameObject.Find("@@4SwapAnim1");
		Swap4Food2GO = GameObject.Find("@@4SwapAnim3");
		Swap4Supp1GO = GameObject.Find("@@4SwapAnim2");
		Swap4Supp2GO = GameObject.Find("@@4SwapAnim4");
		Swap4RestGO.SetActive(false);
		Swap4Food1GO.SetActive(false);
		Swap4Food2GO.SetActive(false);
		Swap4Supp1GO.SetActive(false);
		Swap4Supp2GO.SetActive(false);
			
		SwapPopRestGO = GameObject.Find("@@PopSwapAnim");	
		SwapPopFood1 = GameObject.Find("@@PopSwapAnim1");
		SwapPopFood2 = GameObject.Find("@@PopSwapAnim2");
		SwapPopFood3 = GameObject.Find("@@PopSwapAnim3");
		SwapPopFood4 = GameObject.Find("@@PopSwapAnim4");
		SwapPopRestGO.SetActive(false);
		SwapPopFood1.SetActive(false);
		SwapPopFood2.SetActive(false);
		SwapPopFood3.SetActive(false);
		SwapPopFood4.SetActive(false);
		
		SwapChainRestGO = GameObject.Find("@@PopChainAnim");	
		SwapChainFood1 = GameObject.Find("@@PopChainAnim1");
		SwapChainFood2 = GameObject.Find("@@PopChainAnim2");
		SwapChainFood3 = GameObject.Find("@@PopChainAnim3");
		SwapChainFood4 = GameObject.Find("@@PopChainAnim4");
		SwapChainRestGO.SetActive(false);
		SwapChainFood1.SetActive(false);
		SwapChainFood2.SetActive(false);
		SwapChainFood3.SetActive(false);
		SwapChainFood4.SetActive(false);
	}
	
	/// <summary>
	/// When no demo runs, every demo object is hidden first so only the chosen one shows.
	/// </summary>
	public virtual System.Collections.IEnumerator PlaySwapAnims(string swapClick){
	
		if (!damnAnimsPlaying)
		{
			Swap2RestGO.SetActive(false);
			Swap2FoodGO.SetActive(false);
			Swap2SuppGO.SetActive(false);
			Swap4RestGO.SetActive(false);
			Swap4Food1GO.SetActive(false);
			Swap4Food2GO.SetActive(false);
			Swap4Supp1GO.SetActive(false);
			Swap4Supp2GO.SetActive(false);
			SwapPopRestGO.SetActive(false);
			SwapPopFood1.SetActive(false);
			SwapPopFood2.SetActive(false);
			SwapPopFood3.SetActive(false);
			SwapPopFood4.SetActive(false);
			SwapChainRestGO.SetActive(false);
			SwapChainFood1.SetActive(false);
			SwapChainFood2.SetActive(false);
			SwapChainFood3.SetActive(false);
			SwapChainFood4.SetActive(false);
		}
	
		// Each demo sets damnAnimsPlaying before its first wait, so mode taps during it start no
		// other demo until the flag clears.
		if (swapClick == "twoswap" && !damnAnimsPlaying)
		{
			damnAnimsPlaying = true;
			SwapSwipeGO.SetActive(true);
			SwapSwipeGO.transform.position = new Vector3(-58.81622f,4.855334f,-61.78082f);
			
			Swap2RestGO.SetActive(true);
			Swap2FoodGO.SetActive(true);
			Swap2SuppGO.SetActive(true);
			
			yield return new WaitForSeconds(0.25f);			
			SwapSwipeGO.animation.Play("swapSwipeDown");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeDown"].clip.length);
			// Sampling after setting time puts the pieces in the clip's start pose at once; speed
			// 1 then plays it forward.
			Swap2FoodGO.animation["swapMoveUp"].time = 0;
			Swap2FoodGO.animation.Sample();
			Swap2FoodGO.animation["swapMoveUp"].speed = 1;
			Swap2SuppGO.animation["swapMoveDown"].time = 0;
			Swap2SuppGO.animation.Sample();
			Swap2SuppGO.animation["swapMoveDown"].speed = 1;
			Swap2FoodGO.animation.Play("swapMoveUp");
			Swap2SuppGO.animation.Play("swapMoveDown");
			SwapSwipeGO.SetActive(false);
			yield return new WaitForSeconds(Swap2FoodGO.animation["swapMoveUp"].clip.length);
			SwapSwipeGO.SetActive(true);
			yield return new WaitForSeconds(0.25f);			
			SwapSwipeGO.animation.Play("swapSwipeUp");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeUp"].clip.length);
			SwapSwipeGO.SetActive(false);
			// Sampled at 1.333 seconds and played at speed −1, the same clips run backwards and
			// bring the pieces back to where they began.
			Swap2FoodGO.animation["swapMoveUp"].time = 1.333f;
			Swap2FoodGO.animation.Sample();
			Swap2FoodGO.animation["swapMoveUp"].speed = -1;
			Swap2SuppGO.animation["swapMoveDown"].time = 1.333f;
			Swap2SuppGO.animation.Sample();
			Swap2SuppGO.animation["swapMoveDown"].speed = -1;
			Swap2FoodGO.animation.Play("swapMoveUp");
			Swap2SuppGO.animation.Play("swapMoveDown");
			yield return new WaitForSeconds(Swap2SuppGO.animation["swapMoveDown"].clip.length);
			damnAnimsPlaying = false;
		}
		else if (swapClick == "fourswap" && !damnAnimsPlaying)
		{
			damnAnimsPlaying = true;
			SwapSwipeGO.SetActive(true);
			SwapSwipeGO.transform.position = new Vector3(-58.81622f,4.855334f,-61.78082f);

			Swap4RestGO.SetActive(true);
			Swap4Food1GO.SetActive(true);
			Swap4Food2GO.SetActive(true);
			Swap4Supp1GO.SetActive(true);
			Swap4Supp2GO.SetActive(true);
			yield return new WaitForSeconds(0.25f);			
			SwapSwipeGO.animation.Play("swapSwipeRight");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeRight"].clip.length);
			Swap4Food1GO.animation["swapMoveUp"].time = 0;
			Swap4Food1GO.animation.Sample();
			Swap4Food1GO.animation["swapMoveUp"].speed = 1;
			Swap4Food2GO.animation["swapMoveDown"].time = 0;
			Swap4Food2GO.animation.Sample();
			Swap4Food2GO.animation["swapMoveDown"].speed = 1;
			Swap4Supp1GO.animation["swapMoveRight"].time = 0;
			Swap4Supp1GO.animation.Sample();
			Swap4Supp1GO.animation["swapMoveRight"].speed = 1;
			Swap4Supp2GO.animation["swapMoveLeft"].time = 0;
			Swap4Supp2GO.animation.Sample();
			Swap4Supp2GO.animation["swapMoveLeft"].speed = 1;		
			Swap4Food1GO.animation.Play("swapMoveUp");
			Swap4Food2GO.animation.Play("swapMoveDown");
			Swap4Supp1GO.animation.Play("swapMoveRight");
			Swap4Supp2GO.animation.Play("swapMoveLeft");
				
			SwapSwipeGO.SetActive(false);
			yield return new WaitForSeconds(Swap4Food1GO.animation["swapMoveUp"].clip.length);
			SwapSwipeGO.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			SwapSwipeGO.animation.Play("swapSwipeLeft");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeLeft"].clip.length);
			SwapSwipeGO.SetActive(false);
			Swap4Food1GO.animation["swapMoveUp"].time = 1.333f;
			Swap4Food1GO.animation.Sample();
			Swap4Food1GO.animation["swapMoveUp"].speed = -1;
			Swap4Food2GO.animation["swapMoveDown"].time = 1.333f;
			Swap4Food2GO.animation.Sample();
			Swap4Food2GO.animation["swapMoveDown"].speed = -1;
			Swap4Supp1GO.animation["swapMoveRight"].time = 1.333f;
			Swap4Supp1GO.animation.Sample();
			Swap4Supp1GO.animation["swapMoveRight"].speed = -1;
			Swap4Supp2GO.animation["swapMoveLeft"].time = 1.333f;
			Swap4Supp2GO.animation.Sample();
			Swap4Supp2GO.animation["swapMoveLeft"].speed = -1;
			Swap4Food1GO.animation.Play("swapMoveUp");
			Swap4Food2GO.animation.Play("swapMoveDown");
			Swap4Supp1GO.animation.Play("swapMoveRight");
			Swap4Supp2GO.animation.Play("swapMoveLeft");
			damnAnimsPlaying = false;
		}
		else if (swapClick == "chainswap" && !damnAnimsPlaying)
		{
			damnAnimsPlaying = true;
			SwapSwipeGO.SetActive(true);
			SwapTapGO.SetActive(false);
			SwapSwipeGO.transform.position = new Vector3(-61.3096f,4.855334f,-63.95316f);
			
			SwapChainRestGO.SetActive(true);
			SwapChainFood1.SetActive(true);
			SwapChainFood2.SetActive(true);
			SwapChainFood3.SetActive(true);
			SwapChainFood4.SetActive(true);	
			
			SwapChainFood1.animation.enabled	= true;
			SwapChainFood2.animation.enabled	= true;
			SwapChainFood3.animation.enabled	= true;
			SwapChainFood4.animation.enabled	= true;		
			
			yield return new WaitForSeconds(0.25f);			
			SwapTapGO.SetActive(true);
			yield return new WaitForSeconds(0.2f);	
			SwapTapGO.SetActive(false);
			SwapSwipeGO.animation.Play("swapSwipeChain");
			SwapChainFood1.animation.Play("turnALittle");
			// The four pieces turn at thirds of the swipe clip: with a 1.5-second clip they start
			// 0.5 seconds apart.
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeChain"].clip.length/3);
			SwapChainFood2.animation.Play("turnALittle");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeChain"].clip.length/3);
			SwapChainFood3.animation.Play("turnALittle");
			yield return new WaitForSeconds(SwapSwipeGO.animation["swapSwipeChain"].clip.length/3);
			SwapChainFood4.animation.Play("turnALittle");
			yield return new WaitForSeconds(0.2f);	
			SwapSwipeGO.SetActive(false);
						
			yield return new WaitForSeconds(SwapChainFood4.animation["turnALittle"].clip.length);
			SwapChainFood1.animation.enabled	= false;
			SwapChainFood2.animation.enabled	= false;
			SwapChainFood3.animation.enabled	= false;
			SwapChainFood4.animation.enabled	= false;
			SwapChainFood1.SetActive(false);
			SwapChainFood2.SetActive(false);
			SwapChainFood3.SetActive(false);
			SwapChainFood4.SetActive(false);
			
			damnAnimsPlaying = false;
			
		}
		else if (swapClick == "popswap" && !damnAnimsPlaying)
		{
			damnAnimsPlaying = true;
			SwapPopRestGO.SetActive(true);
			SwapSwipeGO.SetActive(true);
			SwapSwipeGO.transform.position = new Vector3(-58.81622f,4.855334f,-61.78082f);
			SwapTapGO.SetActive(false);
		
			SwapPopFood1.SetActive(true);
			SwapPopFood2.SetActive(true);
			SwapPopFood3.SetActive(true);
			SwapPopFood4.SetActive(true);	
			
			yield return new WaitForSeconds(0.25f);	

			SwapTapGO.SetActive(true);
			yield return new WaitForSeconds(0.2f);	
			SwapTapGO.SetActive(false);
			SwapSwipeGO.SetActive(false);
			
			SwapPopFood1.animation.enabled		= true;
			SwapPopFood2.animation.enabled  	= true;
			SwapPopFood3.animation.enabled  	= true;
			SwapPopFood4.animation.enabled  	= true;	
			SwapPopFood1.animation.Play("turnALittle");
			SwapPopFood2.animation.Play("turnALittle");
			SwapPopFood3.animation.Play("turnALittle");
			SwapPopFood4.animation.Play("turnALittle");
				
			// Waits three clip lengths of the turn before the second tap is shown.
			yield return new WaitForSeconds(SwapPopFood1.animation["turnALittle"].clip.length*3);
			
			SwapSwipeGO.SetActive(true);
			yield return new WaitForSeconds(0.25f);	
			SwapTapGO.SetActive(true);
			yield return new WaitForSeconds(0.2f);	
			SwapTapGO.SetActive(false);
			SwapSwipeGO.SetActive(false);
			
			SwapPopFood1.animation.enabled		= false;
			SwapPopFood2.animation.enabled  	= false;
			SwapPopFood3.animation.enabled  	= false;
			SwapPopFood4.animation.enabled  	= false;
			
			SwapPopFood1.SetActive(false);
			SwapPopFood2.SetActive(false);
			SwapPopFood3.SetActive(false);
			SwapPopFood4.SetActive(false);
			damnAnimsPlaying = false;
		}
		
		// swapok ends any demo: StringParse has just stopped the coroutine, which would otherwise
		// leave damnAnimsPlaying set, so it is cleared here and every demo object hidden.
		if (swapClick == "swapok")
		{
			damnAnimsPlaying = false;
			SwapSwipeGO.SetActive(false);
			Swap2RestGO.SetActive(false);
			Swap2FoodGO.SetActive(false);
			Swap2SuppGO.SetActive(false);
			Swap4RestGO.SetActive(false);
			Swap4Food1GO.SetActive(false);
			Swap4Food2GO.SetActive(false);
			Swap4Supp1GO.SetActive(false);
			Swap4Supp2GO.SetActive(false);
			SwapPopRestGO.SetActive(false);
			SwapPopFood1.SetActive(false);
			SwapPopFood2.SetActive(false);
			SwapPopFood3.SetActive(false);
			SwapPopFood4.SetActive(false);
			SwapChainRestGO.SetActive(false);
			SwapChainFood1.SetActive(false);
			SwapChainFood2.SetActive(false);
			SwapChainFood3.SetActive(false);
			SwapChainFood4.SetActive(false);
		}
	}

	/// <summary>
	/// Handles taps on anything but a piece once play has started, matched by exact object name;
	/// several blocks can act on one name, such as pauseMenuOptions playing the sound and opening
	/// the options.
	/// </summary>
	public virtual System.Collections.IEnumerator AnythingButGem(string objName){

		if (objName == "backToMainMenu" || objName == "SaveAndQuit" || objName == "pausearea1")
		{
			GameObject pauseGo = GameObject.Find("@@pausearea1");
			PlaySound();
			Animation backToMainMenuAnim = pauseGo.animation;
			
			// With swapType.savedGame at 1, none of the pause-area buttons act.
			if (swapTypeInstance.savedGame == 1)
			{
			}
			else if ((objName == "SaveAndQuit") && (!destroyGemsInstance.smoothDestruction && moveGemsInstance.tryThisComplete && !cascading))
			{
				// Saving and quitting is refused mid-move: it needs no smooth destruction running,
				// moveGems finished and no cascade.
				yield return StartCoroutine(SaveGame());
				LoadingScreenManager.LoadScene("SubLevelMenuScene");
			}
			else if ((objName == "backToMainMenu") && (!cascading && !destroyGemsInstance.smoothDestruction && moveGemsInstance.tryThisComplete && swapTypeInstance.savedGame == 0))
			{
				// Returns to the menu after the pause panel's animation, without saving, and only
				// with savedGame at 0.
				backToMainMenuAnim["backToMainMenuDown"].speed = 1f;
				backToMainMenuAnim.Play("backToMainMenuDown");
				
				yield return new WaitForSeconds(backToMainMenuAnim["backToMainMenuDown"].clip.length);
				LoadingScreenManager.LoadScene("SubLevelMenuScene");
			}
			
			// Pauses: the clock stops and the pause menu comes down; the next tap resumes below.
			else if (objName=="pausearea1" && !levelBuilderInstance.gamePause)
			{
				levelBuilderInstance.gamePause = true;
				backToMainMenuAnim["backToMainMenuDown"].speed = 1f;
				backToMainMenuAnim.Play("backToMainMenuDown");
			}
			else if (objName=="pausearea1")
			{
				// Resuming plays the panel back from 60 percent of its clip: with a 1-second clip
				// it starts at 0.6 s and runs backwards to 0, and the wait below is the same 0.6 s
				// before the clock restarts.
				damnAnimsPlaying = false;
				GameObject pauseGUIGO = GameObject.Find("@@PauseGUI");
				GameObject toBeHidden = pauseGUIGO.transform.Find("unPause").gameObject;
				toBeHidden.SetActive(true);
				
				backToMainMenuAnim["backToMainMenuDown"].time = backToMainMenuAnim["backToMainMenuDown"].clip.length * 0.6f;
				backToMainMenuAnim.Sample();
				backToMainMenuAnim["backToMainMenuDown"].speed = -1f;
				toBeHidden.animation.Stop("pauseTapAnim");
				backToMainMenuAnim.Play("backToMainMenuDown");
				// Resuming keeps the saved settings (1 means off).
				soundon = stateMaintainScripMusicInstance.sound != 1;
				musicon = stateMaintainScripMusicInstance.backgroundMusic != 1;
				
				yield return new WaitForSeconds(backToMainMenuAnim["backToMainMenuDown"].clip.length *0.6f);
				toBeHidden.SetActive(false);
				
				levelBuilderInstance.gamePause = false;
				// The settings are applied again once the panel is gone.
				stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
			}
		
		
		}
		// A tap on the achievement banner hides it and the clock runs again.
		if (objName == "AchGame")
		{
			achChkInstance.achGameInstance.HideAnAchievement();
			levelBuilderInstance.gamePause = false;
		}
		// The shuffle button re-deals the board once its cooldown has run out.
		if (objName == "shuffle" && shuffleInstance.shuffleReady)
			StartCoroutine(shuffleInstance.ShuffleArray());
		// The power-up button: with a full meter it readies the chosen power-up for the next tap.
		if (objName.Contains("PowerUpButton"))
		{
			powerClicked = 1;
			powerUpsInstance.PowerbuttonClickedCheck();
		}
		// These buttons play the tap sound here; plus, minus, pauseMenuOptions and OptionDone also
		// act further down.
		if (objName == "cancle" || objName == "next" || objName == "OptionDone" || objName == "pauseMenuOptions" || objName == "plus" || objName == "minus" )
		{
			PlaySound();
		}
		// The labels show what the audio sources are doing now, not saved values, and soundon and
		// musicon are set to match.
		if (objName == "pauseMenuOptions")
		{	
			GameObject optionsGUIGO = GameObject.Find("@@OptionsGUI");
			optionsGUIGO.animation.Play("optionShowAnim");
			GameObject MusicText = GameObject.Find("MusicStatus");
			GameObject SoundText = GameObject.Find("SoundStatus");
			GameObject LanguageText = GameObject.Find("LanguageStatus");
			TextMesh ms = (TextMesh) MusicText.GetComponent(typeof(TextMesh));
			TextMesh ss = (TextMesh) SoundText.GetComponent(typeof(TextMesh));
			TextMesh ls = (TextMesh) LanguageText.GetComponent(typeof(TextMesh));
			if (sceneManagerInstance.audioMusic1.isPlaying)
			{
				musicon = true;
				ms.text = "On";
			}
			else
			{
				musicon = false;
				ms.color = Color.red;
				ms.text = "Off";
			}
			if (sceneManagerInstance.audioSound1.isPlaying)
			{
				soundon = true;
				ss.text = "On";
			}
			else
			{
				soundon = false;
				ss.color = Color.red;
				ss.text = "Off";
			}
			ls.color = Color.grey;
			ls.text = "English";
		}
		
		// plus toggles the sound setting and minus the music setting, each applied at once through
		// MusicOnOff.
		if (objName == "plus")
		{	
			GameObject optionsPlusGO = GameObject.Find("plus");
			GameObject optionsGUIGO = GameObject.Find("@@OptionsGUI");
			GameObject optionMusicGO = optionsGUIGO.transform.Find("Music").gameObject;
			GameObject optionSoundGO = optionsGUIGO.transform.Find("Sound").gameObject;
			GameObject optionLangGO = optionsGUIGO.transform.Find("Language").gameObject;
			GameObject MusicText = GameObject.Find("MusicStatus");
			GameObject SoundText = GameObject.Find("SoundStatus");
			GameObject LanguageText = GameObject.Find("LanguageStatus");
			TextMesh ms = (TextMesh) MusicText.GetComponent(typeof(TextMesh));
			TextMesh ss = (TextMesh) SoundText.GetComponent(typeof(TextMesh));
			TextMesh ls = (TextMesh) LanguageText.GetComponent(typeof(TextMesh));
			if (soundon)
			{
				soundon = false;
				stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
				ss.color = Color.red;
				ss.text = "Off";
			}
			else
			{
				soundon = true;
				stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
				ss.color = Color.white;
				ss.text = "On";
			}
			ls.color = Color.grey;
			ls.text = "English";
			
		}
		
		if (objName == "minus")
		{	
			GameObject optionsMinusGO = GameObject.Find("minus");
			GameObject optionsGUIGO = GameObject.Find("@@OptionsGUI");
			GameObject optionMusicGO = optionsGUIGO.transform.Find("Music").gameObject;
			GameObject optionSoundGO = optionsGUIGO.transform.Find("Sound").gameObject;
			GameObject optionLangGO = optionsGUIGO.transform.Find("Language").gameObject;
			GameObject MusicText = GameObject.Find("MusicStatus");
			GameObject SoundText = GameObject.Find("SoundStatus");
			GameObject LanguageText = GameObject.Find("LanguageStatus");
			TextMesh ms = (TextMesh) MusicText.GetComponent(typeof(TextMesh));
			TextMesh ss = (TextMesh) SoundText.GetComponent(typeof(TextMesh));
			TextMesh ls = (TextMesh) LanguageText.GetComponent(typeof(TextMesh));
			if (musicon)
			{
				musicon = false;
				stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
				ms.color = Color.red;
				ms.text = "Off";
			}
			else
			{
				musicon = true;
				stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
				ms.color = Color.white;
				ms.text = "On";
			}
			ls.color = Color.grey;
			ls.text = "English";
			
		}
		// Applies both settings once more and hides the options panel.
		if (objName == "OptionDone")
		{	
			stateMaintainScripMusicInstance.MusicOnOff(soundon,musicon);
			GameObject optionsGUIGO = GameObject.Find("@@OptionsGUI");
			optionsGUIGO.animation.Play("optionHideAnim");
		}
	}
	
	/// <summary>
	/// Before play, a press records the object under the pointer and a release that hits any
	/// collider within 50 units sends that recorded name to StringParse, so the button pressed is
	/// the one that counts.
	/// </summary>
	public virtual void  Update (){
		 
		if (!readyToPlay)
		{
			if (Input.GetMouseButtonDown(0))
			{
				RaycastHit hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit,50))
				{
					objectName1 = hit.collider.gameObject.name;
				}
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				RaycastHit hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit,50))
				{
					StartCoroutine(StringParse());
				}
			}
		}

		// Needs selectswap from the menu and both board flags; readyToPlayNow sets readyToPlay at
		// once, so this fires a single time.
		if (!readyToPlay && levelBuilderInstance.boardDataReady && levelScriptInstance.boardReady && selectswap)
		{
			StartCoroutine(readyToPlayNow());
		}

		if (readyToPlay == true)
		{
			// Watchdog: in two- and four-swap modes a cascade running over 30 seconds is ended;
			// the timer restarts whenever no cascade runs or the level is complete.
			if (cascading && !levelBuilderInstance.levelComplete)
			{
				if (twoSwap || fourSwap)
				{
					cascadeResetCounter = cascadeResetCounter + Time.deltaTime;
					if (cascadeResetCounter>30)
					{
						cascading = false;
						cascadeResetCounter = 0;
					}
				}
			}
			else
				cascadeResetCounter = 0;
			
			// In chain mode, after a press on a piece, swap raycasts every frame until a press
			// lands on something else.
			if (chainMode && isGO)
			{
				swapInstance.RaycastForChain();
			}
			
			if (Input.GetMouseButtonDown(0))
			{
				// Cleared first so a press that hits nothing leaves an empty name.
				objectName1 = string.Empty;
				RaycastHit hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit,50))
				{
					objectName1 = hit.collider.gameObject.name;
					isGO = CheckObjectName(objectName1);
					
					if (isGO)
					{
						if (chainMode)
						{
							swapInstance.gameObjectToDestroy.Push(objectName1);
							string objName;
							// Strips the leading and trailing digit: 2blueSquare5 (12 characters)
							// becomes blueSquare5 and then blueSquare, which is matched against
							// the type names.
							objName = objectName1.Substring(1,objectName1.Length-1);
							objName = objName.Substring(0,objectName1.Length-2);
							
							GameObject goAnim = GameObject.Find(objectName1);
							for ( int count = 0; count < gameObjNameArray.length; count += 1 ){
								string nameToCheck = RuntimeServices.Coerce(gameObjNameArray[count], typeof(string)) as string;
								if (objName == nameToCheck && !powerUpsInstance.powerUpClicked)
								{
									currentAnimation = "turnALittle";
									goAnim.animation.Play(currentAnimation);
								}
							}
							swapInstance.afterClick = true;
						}
						if (twoSwap || fourSwap)
						{
							// Press position in screen pixels; CheckSwipeDirection compares it
							// with the release position.
							initX = Input.mousePosition.x;
							initY = Input.mousePosition.y;
						}
					}
				}
			}
					
			if (Input.GetMouseButtonUp(0))
			{
				if (chainMode)
				{
					swapInstance.currentAnimation	= currentAnimation;
					swapInstance.ObjectToDestroyAfterChain();
				}
				// On release, non-piece taps go to AnythingButGem, a pending shuffle tap is
				// consumed, and an armed power-up with powerClicked at 1 is applied; only
				// otherwise is a move attempted.
				if (!isGO)
				{
					StartCoroutine(AnythingButGem(objectName1));
				}
				else if (shuffleInstance.shuffleClicked)
				{
					shuffleInstance.shuffleClicked = false;
				}
				else if (powerUpsInstance.powerUpClicked && powerClicked == 1)
				{
					StartCoroutine(powerUpsInstance.PowerUpCheckFunction());
				}
				else
				{
					RaycastHit hit = new RaycastHit();
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray,out hit,50))
					{
						if (chainMode)
						{
							swapInstance.ObjectToDestroyAfterChain();
							swapInstance.duplicate = false;
							swapCount++;
							// Example: a first move at 5 s opens the window; a move at 18 s comes
							// 13 s later, so count and start are zeroed and the next move opens a
							// new window. Pop and swipe moves below keep the same rule.
							if (swapTimeStart == 0)
							{
								swapTimeStart = Time.time;
							}
							else
							{
								swapTimeTemp = Time.time;
								if ((swapTimeTemp - swapTimeStart)>=12)
								{
									swapTimeStart= 0;
									swapCount=0;
								}
							}
							if (swapInstance.afterClick == true)
							{
								swapInstance.afterClick = false;
							}
						}
						if (popMode)
						{
							// Pop mode takes two taps: the first, with no cascade, marks the
							// tapped cell's group through CheckPopAdj and sets cascading; the
							// second breaks it, wherever it lands.
							if (popClickCount == 0 && cascading == false)
							{
								popClickCount = popClickCount + 1;
								ParseObjectNameToij(objectName1);
								downi = UnityBuiltins.parseInt(hitdowni);
								downj = UnityBuiltins.parseInt(hitdownj);
								popClickCount = 1;
								cascading = true;
								swapInstance.CheckPopAdj(downi,downj);
							}
							else if (popClickCount == 1 && cascading == true)
							{
								objectName1 = hit.collider.gameObject.name;
								StartCoroutine(swapInstance.BreakPops());
								popClickCount = 0;	
								swapCount++;
								if (swapTimeStart == 0)
								{
									swapTimeStart = Time.time;
								}
								else
								{
									swapTimeTemp = Time.time;
									if ((swapTimeTemp - swapTimeStart)>=12)
									{
										swapTimeStart= 0;
										swapCount=0;
									}
								}
							}
						}
						if (twoSwap || fourSwap)
						{
							finalX	 = Input.mousePosition.x;	
							finalY	 = Input.mousePosition.y;
							// Gives the name of the neighbour the swipe points at, or an empty
							// name for a short swipe, an edge or an empty cell; the length test
							// below rejects those.
							objectName2 = CheckSwipeDirection( initX, initY, finalX, finalY);
							try{
							if (UnityScript.Lang.Extensions.get_length(objectName1)>1 && UnityScript.Lang.Extensions.get_length(objectName2)>1 && objectName1 != objectName2)
							{
								IjHit();
								downi 		= UnityBuiltins.parseInt(hitdowni);
								downj 		= UnityBuiltins.parseInt(hitdownj);
								upi 		= UnityBuiltins.parseInt(hitupi);
								upj 		= UnityBuiltins.parseInt(hitupj);
								
								// Diagonal pairs, and moves while a cascade or a moveGem animation
								// runs, are ignored; otherwise a new cascade starts.
								if (Mathf.Abs(upi-downi) == 1 && Mathf.Abs(upj-downj) == 1 )
								{
								}
								else if (cascading || GameObject.Find(objectName1).animation.IsPlaying("moveGem") ||GameObject.Find(objectName2).animation.IsPlaying("moveGem") )
								{
								} 
								else
								{
									moveGemsInstance.count_bCascade = 0;
									cascading = true;
									swapInstance.check = 0;
									swapInstance.reverse = false;
									swapCount++;
									if (swapTimeStart == 0)
									{
										swapTimeStart = Time.time;
									}
									else
									{
										swapTimeTemp = Time.time;
										if ((swapTimeTemp - swapTimeStart)>=12)
										{
											swapTimeStart= 0;
											swapCount=0;
										}
									}
									if (twoSwap == true)
									{
										twoSwapArrayIJ = new int[]{downi,downj,upi,upj};
										// Object names are rebuilt from the cells and the type
										// names IjHit stripped: cells (3, 2) and (4, 2) with
										// blueSquare and redSquare give 3blueSquare2 and
										// 4redSquare2.
										StartCoroutine(swapInstance.TwoSwap(twoSwapArrayIJ[0],twoSwapArrayIJ[1],twoSwapArrayIJ[2],twoSwapArrayIJ[3],(twoSwapArrayIJ[0].ToString()+(twoSwapArrayName[0])+(twoSwapArrayIJ[1].ToString())), (twoSwapArrayIJ[2].ToString()+(twoSwapArrayName[1])+(twoSwapArrayIJ[3].ToString()))));
									}
									else if(fourSwap == true)
									{
										// Four-swap turns a 2×2 block holding both cells. A swipe
										// from (3, 2) to (4, 2) extends the block to j 1, giving
										// {3,2, 4,2, 3,1, 4,1} and a clockwise turn; at j 0 the
										// block uses columns 0 and 1 and turns counter-clockwise.
										if (upi==(downi+1))//must be 4 way swap
										{
											if (downj == 0)
											{
												fourSwapArray = new int[]{downi,downj+1,upi,upj+1,downi,downj,upi,upj};
												lastSwapDir = "CCW";
												StartCoroutine(swapInstance.FourSwapCCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
											else
											{
												fourSwapArray = new int[]{downi,downj,upi,upj,downi,downj-1,upi,upj-1};
												lastSwapDir = "CW";
												StartCoroutine(swapInstance.FourSwapCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
										}
										else if (upj==(downj+1))//must be 4 way swap
										{
											// Swipes toward +j extend the block to i+1 with a
											// clockwise turn, or to i−1 counter-clockwise on the
											// last row; the two opposite swipes below mirror these
											// with the directions swapped.
											if (downi == (rows - 1))
											{
												fourSwapArray = new int[]{upi-1,upj,upi,upj,downi-1,downj,downi,downj};
												lastSwapDir = "CCW";
												StartCoroutine(swapInstance.FourSwapCCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
											else
											{
												fourSwapArray = new int[]{upi,upj,upi+1,upj,downi,downj,downi+1,downj};
												lastSwapDir = "CW";
												StartCoroutine(swapInstance.FourSwapCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
										}
										else if (upi==(downi-1))//must be 4 way swap
										{
											if (downj == 0)
											{
												fourSwapArray = new int[]{upi,upj+1,downi,downj+1,upi,upj,downi,downj};
												lastSwapDir = "CW";
												StartCoroutine(swapInstance.FourSwapCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
											else
											{
												fourSwapArray = new int[]{upi,upj,downi,downj,upi,upj-1,downi,downj-1};
												lastSwapDir = "CCW";
												StartCoroutine(swapInstance.FourSwapCCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
										}
										else if (upj==(downj-1))//must be 4 way swap
										{
											if (downi == (rows - 1))
											{
												fourSwapArray = new int[]{downi-1,downj,downi,downj,upi-1,upj,upi,upj};
												lastSwapDir = "CW";
												StartCoroutine(swapInstance.FourSwapCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
											else
											{
												fourSwapArray = new int[]{downi,downj,downi+1,downj,upi,upj,upi+1,upj};
												lastSwapDir = "CCW";
												StartCoroutine(swapInstance.FourSwapCCW(fourSwapArray[0],fourSwapArray[1],fourSwapArray[2],
												fourSwapArray[3],fourSwapArray[4],fourSwapArray[5],fourSwapArray[6],fourSwapArray[7]));
											}
										}
									}
								}
							}
							}
							catch (System.Exception e){}
							
						}
					}
				}
			}
		}	
	}
	
	/// <summary>
	/// Runs once the time is up: the level stops and the restart board shows the price on moneyRun.
	/// Until a tap on NothingGO, which restarts for nothing, a tap on a price pays for the restart
	/// (GemsResourcesClickCheck). Clears mode flags before reloading the scene, so the new scene
	/// starts on the swap selection menu.
	/// </summary>
	public virtual System.Collections.IEnumerator RestartOnClick()
	{
		TextMesh tm 			= (TextMesh)GameObject.Find("moneyRun").GetComponent(typeof(TextMesh));	
	    GameObject nothingGO 		= GameObject.Find("NothingGO");
		levelBuilderInstance.gamePause = true;
		CalculatePenalty();
		tm.text = greaterValue.ToString();
		// Needs ValueAtindex and greaterValue from CalculatePenalty; turns the penaltyGems price
		// red when stored plus earned gems are below deltaGems.
		RestartCheck();
		// Coroutines resume after Update, so objectName1 already names the object pressed in this
		// click. A release on NothingGO ends the wait; any other release goes to
		// GemsResourcesClickCheck, which reloads the scene itself when a payment succeeds.
		while (!Input.GetMouseButtonUp(0) || objectName1 != nothingGO.name)
		{
			yield return null;
			if (Input.GetMouseButtonUp(0))
				GemsResourcesClickCheck();
		}
		twoSwap 	= false;
		fourSwap	= false;
		chainMode 	= false;
		popMode		= false;
		selectswap 	= false;
		readyToPlay = false;
		Application.LoadLevel("MainGameScene");
		yield break;
	}
	
	public virtual void  Restart (){
		swapTypeInstance.restartCount = swapTypeInstance.restartCount + 1;
		twoSwap 		= false;
		fourSwap		= false;
		chainMode 		= false;
		popMode			= false;
		selectswap 		= false;
		readyToPlay 	= false;
		Application.LoadLevel("MainGameScene");
	}
	
	/// <summary>
	/// A tap on moneyRun pays with the resource, one on penaltyGems with a gem.
	/// </summary>
	public virtual void  GemsResourcesClickCheck()
	{
		resourcesClicked = objectName1 == "moneyRun";
		gemsClicked = objectName1 == "penaltyGems";
		CheckResourceorGems();
	}
	
	/// <summary>
	/// Each total is the stored currCurr value plus this game's counter (indices 0, 1, 2, and 4 for
	/// gems). The largest of the first three sets the price, ties going to the lower index: supply
	/// 4000, gold 9000, food 2000 picks gold, index 1.
	/// </summary>
	public virtual void  CalculatePenalty (){
		restartCheckArray = fileReadWriteInstance.ReadSpecific("currCurr");
		int gameSupply = scoreTextInstance.gameCounter[0];
		int gameGold = scoreTextInstance.gameCounter[1];
		int gameFood = scoreTextInstance.gameCounter[2];
		int gameGems = scoreTextInstance.gameCounter[4];
		int totalSupply = RuntimeServices.UnboxInt32(restartCheckArray[0]);
		int totalGold = RuntimeServices.UnboxInt32(restartCheckArray[1]);
		int totalFood = RuntimeServices.UnboxInt32(restartCheckArray[2]);
		int totalGems = RuntimeServices.UnboxInt32(restartCheckArray[4]);
		totalSupply+=gameSupply;
		totalGold+=gameGold;
		totalFood+=gameFood;
		totalGems+=gameGems;
		if (totalSupply>=totalGold && totalSupply>=totalFood)
		{
			greaterValue = ReturnFivePercent(totalSupply);
			ValueAtindex = 0;
		}
		else if (totalGold>=totalSupply && totalGold>=totalFood)
		{
			greaterValue = ReturnFivePercent(totalGold);
			ValueAtindex = 1;
		}
		else
		{
			greaterValue = ReturnFivePercent(totalFood);
			ValueAtindex = 2;
		}
	}
	
	/// <summary>
	/// The price is the larger of a level-tier floor and 5 percent of the total. The tier is
	/// levelNumber/10, with 10 pulled back to 9: level 23 gives tier 2 and floor 500, and a total
	/// of 9050 gives 90*5 = 450, so 500 is returned. The division runs first, so totals below 100
	/// give 0.
	/// </summary>
	public virtual int ReturnFivePercent (int val){
		Array minePenaltyArr = new int[]{200,300,500,750,1000,1500,2500,5000,7500,10000};
		int levelToIncrease = levelScriptInstance.levelNumber/10;
		if (levelToIncrease == 10)
			levelToIncrease--;	
		int minePenaltyVal = RuntimeServices.UnboxInt32(minePenaltyArr[levelToIncrease]);
		int toShrunkVal = val/100*5;
		if (minePenaltyVal>=toShrunkVal)
			return minePenaltyVal;
		else
			return toShrunkVal;
	}
	
	public virtual void  CheckResourceorGems (){
		if (resourcesClicked)
		{
			// Clears the saved-game flag sg in PlayerPrefs and on swapType before writing the
			// payment, so Spawn's saved-board branch does not apply to the restarted level.
			if (RestartCheckResources())
			{
				PlayerPrefs.SetInt("sg", 0);
				PlayerPrefs.Save();
				swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");
				
				
				int gameValue = scoreTextInstance.gameCounter[ValueAtindex];
				// Passes this game's counter minus the price at ValueAtindex in currCurr: 300
				// earned against a price of 500 passes −200. lvlRest1 gets 1 at the zero-based
				// level index.
				fileReadWriteInstance.WriteSpecific("currCurr",ValueAtindex,(gameValue-greaterValue));
				fileReadWriteInstance.WriteSpecific("lvlRest1",(levelScriptInstance.levelNumber-1),1);
				fileReadWriteInstance.WriteAll();
				Restart();
			}
		}
		else if (gemsClicked)
		{
			if (RestartCheckGems())
			{
				PlayerPrefs.SetInt("sg", 0);
				PlayerPrefs.Save();
				swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");
				
				// The gem payment passes −deltaGems at index 4 and marks lvlRest2 the same way.
				fileReadWriteInstance.WriteSpecific("currCurr",4,(0-deltaGems));
				fileReadWriteInstance.WriteSpecific("lvlRest2",(levelScriptInstance.levelNumber-1),1);
				fileReadWriteInstance.WriteAll();
				Restart();
			}
		}
	}
	
	/// <summary>
	/// True when stored plus earned units of the price's resource cover greaterValue; the array
	/// read from currCurr is emptied afterwards.
	/// </summary>
	public virtual bool  RestartCheckResources (){
		restartCheckArray 	= fileReadWriteInstance.ReadSpecific("currCurr");
		int gameValue 			= scoreTextInstance.gameCounter[ValueAtindex];
		int totalValue 			= RuntimeServices.UnboxInt32(restartCheckArray[ValueAtindex]);
		totalValue 				= totalValue+gameValue;
		int gameGems 			= scoreTextInstance.gameCounter[4];
		int totalGems 			= RuntimeServices.UnboxInt32(restartCheckArray[4]);
		totalGems 				= totalGems+gameGems;
		restartCheckArray.length = 0;
		if (totalValue>=greaterValue)
			return true;
		else
			return false;
	}
	
	public virtual bool  RestartCheckGems (){
		restartCheckArray = fileReadWriteInstance.ReadSpecific("currCurr");
		int gameGems = scoreTextInstance.gameCounter[4];
		int totalGems = RuntimeServices.UnboxInt32(restartCheckArray[4]);
		totalGems+=gameGems;
		restartCheckArray.length = 0;
		if (totalGems>=deltaGems)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// True when either payment is possible.
	/// </summary>
	public virtual bool  RestartCheck ()
	{
		restartCheckArray 	= fileReadWriteInstance.ReadSpecific("currCurr");
		int gameValue 			= scoreTextInstance.gameCounter[ValueAtindex];
		int gameGems 			= scoreTextInstance.gameCounter[4];
		int totalValue 			= RuntimeServices.UnboxInt32(restartCheckArray[ValueAtindex]);
		int totalGems 			= RuntimeServices.UnboxInt32(restartCheckArray[4]);
		totalValue = totalValue+gameValue;
		totalGems = totalGems+gameGems;
		restartCheckArray.length = 0;
		if (totalGems<deltaGems)
		{
			TextMesh tmGems = (TextMesh)GameObject.Find("penaltyGems").GetComponent(typeof(TextMesh));
			tmGems.renderer.material.color = Color.red;
		}
		if (totalValue>=greaterValue || totalGems>=deltaGems)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Parses the pressed cell from objectName1's first and last characters, also setting downi and
	/// downj, and returns the name of the orthogonal neighbour the swipe points to; a name that
	/// does not parse returns null.
	/// </summary>
	public virtual string  CheckSwipeDirection ( float iX, float iY, float fX, float fY  ){
		try {
		hitdowni = objectName1.Substring(0,1);
		hitdownj = objectName1.Substring(objectName1.Length-1,1);
		downi = UnityBuiltins.parseInt(hitdowni);
		downj = UnityBuiltins.parseInt(hitdownj);
		} catch (System.Exception e) {
			return null;
		}
		Vector2 swipe = new Vector2(fX-iX,fY-iY);
		
		// Under 10 pixels on both axes is a tap and returns empty. The larger axis wins and equal
		// magnitudes return empty; x moves along i, y along j. Example: a drag of (+40, +5) from
		// 3blueSquare2 looks at (4, 2), and if that holds code 3 the result is 4orangeCapsule2.
		if (Mathf.Abs(swipe.x)>10 || Mathf.Abs(swipe.y)>10)
		{
			int tempholder = 0;
			string name = string.Empty;
			if (Mathf.Abs(swipe.x)>Mathf.Abs(swipe.y))
			{
				if(swipe.x>0)
				{
					// Board edges and empty cells (code 0) leave the name empty.
					if(downi != (rows - 1))
					{
						tempholder = array[downi+1,downj];
						if (tempholder != 0)
						{
							name = RuntimeServices.Coerce(gameObjNameArray[tempholder-1], typeof(string)) as string;
							name = ((downi+1).ToString()+name) + downj.ToString();
						}
					}
				}
				else if(swipe.x<0)
				{
					if(downi != 0)
					{
						tempholder = array[downi-1,downj];
						if (tempholder != 0)
						{
							name = RuntimeServices.Coerce(gameObjNameArray[tempholder-1], typeof(string)) as string;
							name = ((downi-1).ToString()+name) + downj.ToString();
						}
					}
				}
			}
			else if (Mathf.Abs(swipe.x)<Mathf.Abs(swipe.y))
			{
				if(swipe.y>0)
				{
					if(downj != (cols-1))
					{
						tempholder = array[downi,downj+1];
						if (tempholder != 0)
						{
							name = RuntimeServices.Coerce(gameObjNameArray[tempholder-1], typeof(string)) as string;
							name = (downi.ToString()+name)+((downj+1).ToString());
						}
					}
				}
				else if(swipe.y<0)
				{
					if(downj != 0)
					{
						tempholder = array[downi,downj-1];
						if (tempholder != 0)
						{
							name = RuntimeServices.Coerce(gameObjNameArray[tempholder-1], typeof(string)) as string;
							name = (downi.ToString()+name)+((downj-1).ToString());
						}
					}
				}				
			}
			
			return name;
			
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Takes i and j from the first and last characters.
	/// </summary>
	public virtual void  ParseObjectNameToij ( string objName  ){
		if (objName.Length >=(1))
		{
			hitdowni = objName.Substring(0,1);
			hitdownj = objName.Substring(objectName1.Length-1,1);
		}
	}
	
	public virtual void  IjHit (){
		// Example: 3blueSquare2 and 4redSquare2 give cells (3, 2) and (4, 2), and dropping the
		// first and last characters gives blueSquare and redSquare.
		hitdowni = objectName1.Substring(0,1);
		hitdownj = objectName1.Substring(objectName1.Length-1,1);
		
		hitupi = objectName2.Substring(0,1);
		hitupj = objectName2.Substring(objectName2.Length-1,1);
		
		twoSwapArrayName[0] = (objectName1.Substring(1,objectName1.Length-2));
		twoSwapArrayName[1] = (objectName2.Substring(1,objectName2.Length-2));
	}
	
	/// <summary>
	/// Sums three cells in a line from each of the two given cells, in four directions, and
	/// compares the integer average with the starting cell. The bound checks keep the third cell on
	/// the board: tempdi below rows−2 allows tempdi+2 up to 7.
	/// </summary>
	public virtual void  whatToDo ( int tempdi, int tempdj, int tempui, int tempuj, object temp  ){
		int rowVal 			= 0;
		int matchFound				= 0;
		
		if (tempdi < (rows-2))
		{
			rowVal = array[tempdi,tempdj]+array[tempdi+1,tempdj]+array[tempdi+2,tempdj];
			if (rowVal/3 == array[tempdi,tempdj])
			{
				matchFound = 1;
			}
		}
		
		if (tempdj < (cols-2))
		{
			rowVal = array[tempdi,tempdj]+array[tempdi,tempdj+1]+array[tempdi,tempdj+2];
			if (rowVal/3 == array[tempdi,tempdj])
			{
				matchFound = 1;
			}
		}
		
		if (tempdj > 1)
		{
			rowVal = array[tempdi,tempdj]+array[tempdi,tempdj-1]+array[tempdi,tempdj-2];
			if (rowVal/3 == array[tempdi,tempdj])
			{
				matchFound = 1;
			}
		}
		if (tempdi > 1)
		{
			rowVal = array[tempdi,tempdj]+array[tempdi-1,tempdj]+array[tempdi-2,tempdj];
			if (rowVal/3 == array[tempdi,tempdj])
			{
				matchFound = 1;
			}
		}
		if (tempui < (rows-2))
		{
			rowVal = array[tempui,tempuj]+array[tempui+1,tempuj]+array[tempui+2,tempuj];
			if (rowVal/3 == array[tempui,tempuj])
			{
				matchFound = 1;
			}
		}
		
		if (tempuj < (cols-2))
		{
			rowVal = array[tempui,tempuj]+array[tempui,tempuj+1]+array[tempui,tempuj+2];
			if (rowVal/3 == array[tempui,tempuj])
			{
				matchFound = 1;
			}
		}
		
		if (tempuj > 1)
		{
			rowVal = array[tempui,tempuj]+array[tempui,tempuj-1]+array[tempui,tempuj-2];
			if (rowVal/3 == array[tempui,tempuj])
			{
				matchFound = 1;
			}
		}
		if (tempui > 1)
		{
			rowVal = array[tempui,tempuj]+array[tempui-1,tempuj]+array[tempui-2,tempuj];
			if (rowVal/3 == array[tempui,tempuj])
			{
				matchFound = 1;
			}
		}
	}
	
	/// <summary>
	/// Measures runs of equal codes in array from the cell (i, j): rightCounter along +i,
	/// leftCounter along −i, upCounter along +j, downCounter along −j. Each counter is the number
	/// of steps the run extends, so 2 means three in a line. Cells already zeroed in cloneArray are
	/// skipped.
	/// </summary>
	public virtual void  checkElement (){
		rightCounter = 0;
		leftCounter	 = 0;
		upCounter = 0;
		downCounter = 0;
		icord = i;
		jcord = j;
		if(cloneArray[icord,jcord] != 0)
		{
			if(i<(rows-2))
			if (array[icord,jcord]== array[icord+1,jcord])
			{
				while(true)
				{
				rightCounter++;
				icord++;
					if (icord >= (rows-2) || array[icord,jcord]!= array[icord+1,jcord] || icord <= 0)
						break;
				}
				// A run of two or more steps is zeroed in cloneArray walking back from its far
				// end: rows 0 to 3 equal in column j leave rightCounter 3 and icord 3, and cells
				// 3, 2, 1 and 0 are zeroed, one more than the counter.
				if (rightCounter >= 2)
				{
					zerocounter = rightCounter;
					while(true)
					{
						cloneArray[icord,jcord] = 0;
						icord--;
						zerocounter--;
						if(zerocounter < 0)
							
							break;
					}		
				}
				// Each direction starts again from the original cell.
				icord = i;
				jcord = j;
				
			}
			else
			{
				rightCounter = 0;
			}
			if(j<(cols-2))
			if (array[icord,jcord]	== array[icord,jcord+1])
			{
				while(true)
				{
				upCounter++;
				jcord = jcord + 1;
					if (array[icord,jcord]!= array[icord,jcord+1] || jcord >= (cols-2) || jcord <= 0)
						break; 
				}
				if (upCounter >= 2)
				{
					zerocounter = upCounter;
					while(true)
					{
						cloneArray[icord,jcord] = 0;
						jcord--;
						zerocounter--;
						if(zerocounter < 0)
							break;
					}
				}
				icord = i;
				jcord = j;		
			}	
			else
			{
				upCounter = 0;
			}
			if(j>(1))
			if (array[icord,jcord]	== array[icord,jcord-1])
			{
				while(true)
				{
					downCounter++;
					jcord = jcord -1;
					if (array[icord,jcord]!= array[icord,jcord-1] || jcord <= 1 || jcord >= (cols-1))
						break; 
				}
				if (downCounter >= 2)
				{
					zerocounter = downCounter;
					while(true)
					{
						cloneArray[icord,jcord] = 0;
						jcord++;
						zerocounter--;
						
						if(zerocounter < 0)
							break;
					}
				}
				icord = i;
				jcord = j;
			}
			else
			{
				downCounter = 0;
			}
			if (i>(1))
			if (array[icord,jcord]	== array[icord-1,jcord])
			{
				while(true)
				{
					leftCounter++;
					icord = icord - 1;
					if (array[icord,jcord]!= array[icord-1,jcord] || icord <= 1 || icord >= (rows-1))
						break; 
				}
				if (leftCounter >= 2)
				{
					zerocounter = leftCounter;
					while(true)
					{
						cloneArray[icord,jcord] = 0;
						icord = icord + 1;
						zerocounter--;
						if(zerocounter < 0)
							break;
					}
				}
				icord = i;
				jcord = j;
			}
			else
			{
				leftCounter = 0;
			}
		}

	}
	
	/// <summary>
	/// Counts match shapes over the whole board, then decides whether the cascade goes on.
	/// </summary>
	public virtual System.Collections.IEnumerator  checkRows (){
		count_b3 		= 0;
		count_b4 		= 0;
		count_b5 		= 0;
		count_b5L 		= 0;
		count_b5T 		= 0;
		count_b6T 		= 0;
		count_b7T		= 0;
		count_bCombo 	= 0;
		
		for ( i 				= 0; (i < rows); i ++ ){
			for ( j  				= 0; (j < cols); j ++ ){
				rightCounter 		= 0;
				leftCounter 		= 0;
				upCounter			= 0;
				downCounter 		= 0;
				// Since checkElement skips cells already zeroed in cloneArray, a run is counted
				// once, at the first of its cells in scan order (i outer, j inner); the
				// straight-line tests below look only along +i and +j from that cell.
				checkElement();
				// Shapes are tested from largest to smallest and each hit zeroes the counters, so
				// one cell yields at most one shape: three arms of 2 steps count as b7T and cannot
				// also count as b6T or b5L.
				if(upCounter == 2 && leftCounter == 2 && downCounter == 2 || downCounter == 2 && leftCounter == 2 && rightCounter == 2 || downCounter == 2 && rightCounter == 2 && upCounter == 2 || upCounter == 2 && rightCounter == 2 && leftCounter == 2) 
				{
					upCounter			= 0;
					leftCounter 		= 0;
					downCounter 		= 0;
					rightCounter 		= 0;
					count_b7T++;
					count_bCombo++;
				}
				if(upCounter == 2 && leftCounter == 2 && downCounter == 1 || upCounter == 2 && rightCounter == 2 && leftCounter == 1 || upCounter == 2 && rightCounter == 1 && leftCounter == 2 || upCounter == 1 && leftCounter == 2 && downCounter == 2 || downCounter == 2 && leftCounter == 2 && rightCounter == 1 || downCounter == 2 && rightCounter == 2 && upCounter == 1 || downCounter == 2 && leftCounter == 1 && rightCounter == 2 || downCounter == 1 && rightCounter == 2 && upCounter == 2) 
				{
					upCounter			= 0;
					downCounter 		= 0;
					leftCounter 		= 0;
					rightCounter 		= 0;
					count_b6T++;
					count_bCombo++;
				}
				if(upCounter == 2 && rightCounter == 1 && leftCounter == 1 || upCounter == 1 && leftCounter == 2 && downCounter == 1 || downCounter == 2 && leftCounter == 1 && rightCounter == 1 || downCounter == 1 && rightCounter == 2 && upCounter == 1) 
				{
					upCounter			= 0;
					downCounter 		= 0;
					leftCounter 		= 0;
					rightCounter 		= 0;
					count_b5T++;
					count_bCombo++;
				}
				if(upCounter == 2 && leftCounter == 2 || upCounter == 2 && rightCounter == 2 || downCounter == 2 && leftCounter == 2 || downCounter == 2 && rightCounter == 2) 
				{
					upCounter			= 0;
					downCounter 		= 0;
					leftCounter 		= 0;
					rightCounter 		= 0;
					count_b5L++;
					count_bCombo++;
				}
				if (rightCounter == 2 || upCounter == 2)
				{
					rightCounter		= 0;
					upCounter			= 0;
					count_b3++;
					count_bCombo++;
				}
				// Longer straight runs: 3 steps is four in a line (b4), 4 steps is five (b5).
				if (rightCounter == 3 || upCounter == 3)
				{
					rightCounter		= 0;
					upCounter			= 0;
					count_b4++;
					count_bCombo++;
				}
				if (rightCounter == 4 ||	upCounter == 4)
				{
					rightCounter		= 0;
					upCounter			= 0;
					count_b5++;
					count_bCombo++;
				}			
			}
		}
		
		// Any zero on an open cell, including a collected gift's cell, means pieces must go: the
		// power-up check starts and destroyGems.checkZeros is awaited. With no zero the move ends:
		// the bag is refilled if flagged, cascading clears, and score and achievements update.
		for ( i  = 0; (i  < rows); i ++ ){
			for ( j  = 0; (j < cols); j ++ ){
				if(cloneArray[i,j] == 0 && levelBuilderInstance.levelArray2[i,j] != 1)
				{
					checkRowsComplete = true;
					break;
				}
			}
			if (checkRowsComplete == true)
			{
				break;
			}
		}
		
		if (checkRowsComplete == true)
		{
			StartCoroutine(powerUpsInstance.PowerUpCheckFunction());
			checkRowsComplete = false;
			yield return StartCoroutine(destroyGemsInstance.checkZeros());
		}
		else
		{
			if (needToRefill)
			{
				needToRefill = false;
				yield return StartCoroutine(FillShuffleBag());
			}
			cascading = false;
			scoreTextInstance.CalculateScore();
			moveGemsInstance.count_bCascade = 0;
			StartCoroutine(achChkInstance.CheckAfterMove());
			checkRowsComplete = false;
		}
	}
	
	/// <summary>
	/// Ends a move without scanning for matches: refills the bag if flagged, clears cascading,
	/// updates the gift state using the shared i and j, and checks achievements.
	/// </summary>
	public virtual System.Collections.IEnumerator  SBagForPopChain (){
		if (needToRefill)
		{
			needToRefill = false;
			yield return StartCoroutine(FillShuffleBag());
		}
		cascading = false;
		checkGiftBox();
		StartCoroutine(achChkInstance.CheckAfterMove());
	}
	
	public virtual void  Main ()
	{
	}
}
