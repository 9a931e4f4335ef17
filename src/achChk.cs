/*
 * Tracks player achievements by loading progress counters from the fileReadWrite store on the same
 * object. It compares those counters and the current game's numbers against fixed thresholds, and
 * records each achievement earned by writing 1 into its slot of the "achs" record. Callers run one
 * of four grouped coroutines: after a move, after a power-up use, after a game, or in the city and
 * achievement scene. Each grouped coroutine starts its individual checks in a fixed order. Every
 * award is followed by ReUpdate, which flushes the file and reloads achArr and the counters. Some
 * awards are shown at once through achGame, while others are queued in showAfterGame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class achChk : MonoBehaviour
{
	public swapType swapTypeInstance;
	public powerUps powerUpsInstance;
	public mainGame mainGameInstance;
	public levelScript levelScriptInstance;
	public scoreText scoreTextInstance;
	public levelBuilder levelBuilderInstance;
	public fileReadWrite dbFile;
	public achGame achGameInstance;
	public int i;
	public int[] puUsed = new int[8];
	public int[] lvlSession = new int[4];
	public int[] puSession = new int[16];
	public int[] numSwaps = new int[2];
	public int[] timeSwaps = new int[2];
	public int[] suppCriteria = new int[4];
	public int[] goldCriteria = new int[4];
	public int[] foodCriteria = new int[4];
	public int[] axmCriteria = new int[4];
	public int[] gemsCriteria = new int[3];
	public int[] gemRestartCriteria = new int[3];
	public int[] lvlResRsrc = new int[100];
	public int[] lvlResGems = new int[100];
	public int[] lvlCompArr = new int[100];
	public int[] pop1Arr = new int[100];
	public int[] pop2Arr = new int[100];
	public int[] pop3Arr = new int[100];
	public int[] pop4Arr = new int[100];
	public int lvlRstGem;
	public int[] puUsedArr = new int[8];
	/// <summary>
	/// One flag per achievement, where 0 means not yet earned. The checks below use these slots:
	/// 0–15 for resource tiers, 16 and 23–26 for level completion, 17 for the exact-1000 game,
	/// 18–22 for levels in a session, 27–42 for power-ups per session, 43–44 for swaps, 45–48 for
	/// level time, 49–56 for lifetime power-up use, 57–62 for epochs, 63–65 for gems, 66–69 for
	/// restarts, 70–71 for gem builds and 72–75 for social actions.
	/// </summary>
	public int[] achArr = new int[78];
	public int gameSupply;
	public int gameAxm;
	public int gameGold;
	public int gameFood;
	public int tempTotalLvl;
	public int tempTotalPT1;
	public int tempTotalPT2;
	public int tempTotalPT3;
	public int tempTotalPT4;
	public int restartCount;
	public int halfTimeLevel;
	public int fiveSecondLevel;
	public int k;
	public int gemBuiltCount;
	public int[] lifetimeArr = new int[5];
	public int[] gameArr = new int[5];
	public int fbScoreCount;
	public int fbSentGifts;
	public int fbReceivedGifts;
	public int[] facebookCriteria = new int[2];
	public int isFriendPoked;
	public int isRateReview;
	public int isRecommended;
	public int isAvatarMade;
	/// <summary>
	/// Achievement indices earned during a game that are to be shown once the game ends, rather
	/// than straight away through ShowAnAchievement.
	/// </summary>
	public UnityScript.Lang.Array showAfterGame = new UnityScript.Lang.Array();
	
	public virtual  void Awake()
	{
		// Only the two components on this object are fetched here; the references on the Main
		// Camera are filled later by GameInstances.
		dbFile = (fileReadWrite) gameObject.GetComponent(typeof(fileReadWrite));
		swapTypeInstance = (swapType) gameObject.GetComponent(typeof(swapType));
	}
	
	/// <summary>
	/// Must run before any check that touches achGameInstance, powerUpsInstance, mainGameInstance,
	/// scoreTextInstance, levelBuilderInstance or levelScriptInstance, because those fields are
	/// read without a null test.
	/// </summary>
	public virtual  void GameInstances()
	{
		GameObject go = GameObject.Find("Main Camera");
		achGameInstance = (achGame) go.GetComponent(typeof(achGame));
		powerUpsInstance = (powerUps) go.GetComponent(typeof(powerUps));
		mainGameInstance = (mainGame) go.GetComponent(typeof(mainGame));
		scoreTextInstance = (scoreText) go.GetComponent(typeof(scoreText));
		levelBuilderInstance = (levelBuilder) go.GetComponent(typeof(levelBuilder));
		levelScriptInstance = (levelScript) go.GetComponent(typeof(levelScript));
	}
	
	public virtual  IEnumerator Start()
	{
		// The thresholds are constants, so they are set before waiting for the file.
		AchCriteria();
		if ( ! dbFile.fileReady )
		{
			while ( true )
			{
				// Polls one frame at a time until the store reports it is ready, because Init and
				// GetAchievementsFromFile read from it.
				yield return typeof(WaitForEndOfFrame);
				if ( dbFile.fileReady )
				{
					break;
				}
			}
		}
		Init();
		GetAchievementsFromFile();
	}
	
	/// <summary>
	/// Reloads the counters from the store. ReUpdate calls it again after each write, so these
	/// arrays reflect the file as of the last award.
	/// </summary>
	public virtual  void Init()
	{
		UnityScript.Lang.Array hLvlArray = dbFile.ReadSpecific("hLvlCnt");
		halfTimeLevel = RuntimeServices.UnboxInt32(hLvlArray[0]);
		UnityScript.Lang.Array fLvlArray = dbFile.ReadSpecific("fLvlCnt");
		fiveSecondLevel = RuntimeServices.UnboxInt32(fLvlArray[0]);
		puUsedArr = (int[]) dbFile.ReadSpecific("puUse").ToBuiltin(typeof(int));
		lifetimeArr = (int[]) dbFile.ReadSpecific("lifeCurr").ToBuiltin(typeof(int));
		lvlCompArr = (int[]) dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int));
		pop1Arr = (int[]) dbFile.ReadSpecific("lvlPop1").ToBuiltin(typeof(int));
		pop2Arr = (int[]) dbFile.ReadSpecific("lvlPop2").ToBuiltin(typeof(int));
		pop3Arr = (int[]) dbFile.ReadSpecific("lvlPop3").ToBuiltin(typeof(int));
		pop4Arr = (int[]) dbFile.ReadSpecific("lvlPop4").ToBuiltin(typeof(int));
		lvlResRsrc = (int[]) dbFile.ReadSpecific("lvlRest1").ToBuiltin(typeof(int));
		lvlResGems = (int[]) dbFile.ReadSpecific("lvlRest2").ToBuiltin(typeof(int));
	}
	
	public virtual  void AchCriteria()
	{
		// Session level thresholds. Entry i maps to achievement 18 + i in CheckLvlsInSession.
		lvlSession = new int[]{
			25, 
			50, 
			75, 
			100};
		// Pairs of lower and higher per-session use thresholds, one pair per power-up. Power-up i
		// uses entries 2i and 2i+1.
		puSession = new int[]{
			5, 
			10, 
			5, 
			10, 
			5, 
			10, 
			5, 
			10, 
			5, 
			10, 
			5, 
			10, 
			5, 
			10, 
			5, 
			10};
		numSwaps = new int[]{
			5, 
			10};
		timeSwaps = new int[]{
			8, 
			15};
		// The four resource tiers share one scale. Tier i of resource r maps to achievement 4 * i
		// + r in CheckUnitsAchievement.
		suppCriteria = new int[]{
			10000, 
			100000, 
			1000000, 
			10000000};
		goldCriteria = new int[]{
			10000, 
			100000, 
			1000000, 
			10000000};
		foodCriteria = new int[]{
			10000, 
			100000, 
			1000000, 
			10000000};
		axmCriteria = new int[]{
			10000, 
			100000, 
			1000000, 
			10000000};
		gemsCriteria = new int[]{
			10, 
			25, 
			50};
		gemRestartCriteria = new int[]{
			1, 
			5, 
			10};
		facebookCriteria = new int[]{
			1, 
			50};
	}
	
	public virtual  IEnumerator CheckInCityAndAchScene()
	{
		yield return StartCoroutine(CheckEpochVals());
		yield return StartCoroutine(CheckBuiltWithGemAch());
		yield return StartCoroutine(CheckFacebookAchivements());
	}
	
	public virtual  IEnumerator CheckAfterMove()
	{
		yield return StartCoroutine(CheckSwapAchieve());
		yield return StartCoroutine(CheckUnitsAchievement());
	}
	
	public virtual  IEnumerator CheckAfterUse()
	{
		yield return StartCoroutine(CheckPUInSession());
		yield return StartCoroutine(CheckTimesUsedPowerUpAch());
	}
	
	public virtual  IEnumerator CheckAfterGame()
	{
		yield return StartCoroutine(Check1000Achieve());
		yield return StartCoroutine(LevelTimeAchievement());
		yield return StartCoroutine(CheckLvlsInSession());
		yield return StartCoroutine(AddCurrentValues());
		yield return StartCoroutine(AddLifeTimeValues());
		yield return StartCoroutine(UpdateLevelCompPopArray());
		yield return StartCoroutine(PopTypeAllLevelCompleted());
		yield return StartCoroutine(UpdatePowerUps());
		yield return StartCoroutine(ReUpdate());
	}
	
	/// <summary>
	/// Has no yield, so its body runs as soon as it is called and StartCoroutine only receives an
	/// empty enumerator. achArr is therefore refreshed before the next check reads it, so a slot
	/// cannot be awarded twice in one pass.
	/// </summary>
	public virtual  IEnumerator ReUpdate()
	{
		dbFile.WriteAll();
		achArr = (int[]) dbFile.ReadSpecific("achs").ToBuiltin(typeof(int));
		Init();
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  void GetAchievementsFromFile()
	{
		achArr = (int[]) dbFile.ReadSpecific("achs").ToBuiltin(typeof(int));
	}
	
	public virtual  IEnumerator AddCurrentValues()
	{
		// Slots 0–3 hold supply, gold, food and the fourth resource in that order, matching the
		// gameCounter order used in Check1000Achieve.
		dbFile.WriteSpecific("currCurr", 0, gameSupply);
		dbFile.WriteSpecific("currCurr", 1, gameGold);
		dbFile.WriteSpecific("currCurr", 2, gameFood);
		dbFile.WriteSpecific("currCurr", 3, gameAxm);
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator AddLifeTimeValues()
	{
		// Writes this game's counts into the lifetime record. Init reloads lifetimeArr from it on
		// the next ReUpdate.
		dbFile.WriteSpecific("lifeCurr", 0, gameSupply);
		dbFile.WriteSpecific("lifeCurr", 1, gameGold);
		dbFile.WriteSpecific("lifeCurr", 2, gameFood);
		dbFile.WriteSpecific("lifeCurr", 3, gameAxm);
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator LevelTimeAchievement()
	{
		// Example: a levelTime of 60 with 31 remaining meets the 30 half-time mark. The "hLvlCnt"
		// slot is set whether or not achievement 45 was already earned.
		if ( levelBuilderInstance.timeRemaining >= (levelScriptInstance.levelTime * 0.5f) )
		{
			if ( achArr[45] == 0 )
			{
				showAfterGame.Push(45);
				dbFile.WriteSpecific("achs", 45, 1);
			}
			dbFile.WriteSpecific("hLvlCnt", 0, 1);
			StartCoroutine(ReUpdate());
		}
		// halfTimeLevel is the value loaded by Init from "hLvlCnt", not a count kept here.
		if ( halfTimeLevel >= 10 && achArr[46] == 0 )
		{
			showAfterGame.Push(46);
			dbFile.WriteSpecific("achs", 46, 1);
			StartCoroutine(ReUpdate());
		}
		// Any finish with under 5 units remaining counts, including a finish with exactly 0.
		if ( levelBuilderInstance.timeRemaining < 5 )
		{
			if ( achArr[47] == 0 )
			{
				showAfterGame.Push(47);
				dbFile.WriteSpecific("achs", 47, 1);
			}
			dbFile.WriteSpecific("fLvlCnt", 0, 1);
			StartCoroutine(ReUpdate());
		}
		if ( fiveSecondLevel >= 10 && achArr[48] == 0 )
		{
			showAfterGame.Push(48);
			dbFile.WriteSpecific("achs", 48, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckSwapAchieve()
	{
		// Example: 6 swaps with temp minus start equal to 7 meets tier one (at least 5 within 8)
		// but not tier two (at least 10 within 15). Each tier is tested on its own.
		if ( mainGameInstance.swapCount >= numSwaps[0] && (mainGameInstance.swapTimeTemp - mainGameInstance.swapTimeStart) <= timeSwaps[0] && achArr[43] == 0 )
		{
			achGameInstance.ShowAnAchievement(43);
			dbFile.WriteSpecific("achs", 43, 1);
			StartCoroutine(ReUpdate());
		}
		if ( mainGameInstance.swapCount >= numSwaps[1] && (mainGameInstance.swapTimeTemp - mainGameInstance.swapTimeStart) <= timeSwaps[1] && achArr[44] == 0 )
		{
			achGameInstance.ShowAnAchievement(44);
			dbFile.WriteSpecific("achs", 44, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckLvlsInSession()
	{
		// Example: 60 levels this session meets lvlSession[0]=25 and lvlSession[1]=50, awarding 18
		// and 19.
		for ( i = 0; i < lvlSession.Length; ++i )
		{
			if ( swapTypeInstance.lvlsCompCurrSess >= lvlSession[i] && achArr[18 + i] == 0 )
			{
				showAfterGame.Push(18 + i);
				dbFile.WriteSpecific("achs", 18 + i, 1);
				StartCoroutine(ReUpdate());
			}
		}
		// Uses the top threshold of 100 again, awarding slot 22.
		if ( swapTypeInstance.lvlsCompCurrSess >= lvlSession[3] && achArr[22] == 0 )
		{
			showAfterGame.Push(22);
			dbFile.WriteSpecific("achs", 22, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckPUInSession()
	{
		// The second tier is tested only when the first threshold is met. Example: power-up 2 used
		// 7 times meets puSession[4]=5 and awards 31, but not puSession[5]=10, so 32 stays
		// unearned.
		for ( i = 0; i < powerUpsInstance.powerUpUsedReset.Length; ++i )
		{
			if ( powerUpsInstance.powerUpUsedReset[i] >= puSession[2 * i] )
			{
				if ( achArr[27 + 2 * i] == 0 )
				{
					achGameInstance.ShowAnAchievement(27 + 2 * i);
					dbFile.WriteSpecific("achs", 27 + 2 * i, 1);
					StartCoroutine(ReUpdate());
				}
				if ( powerUpsInstance.powerUpUsedReset[i] >= puSession[2 * i + 1] && achArr[28 + 2 * i] == 0 )
				{
					achGameInstance.ShowAnAchievement(28 + 2 * i);
					dbFile.WriteSpecific("achs", 28 + 2 * i, 1);
					StartCoroutine(ReUpdate());
				}
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckEpochVals()
	{
		// Counts the buildings with a positive value inside the current epoch's five-slot block of
		// "bldArr".
		int[] valArray = new int[25];
		var tot = 0;
		var epoch = 0;
		var bldValue = 0;
		UnityScript.Lang.Array epochArr = dbFile.ReadSpecific("epoch");
		epoch = RuntimeServices.UnboxInt32(epochArr[0]);
		UnityScript.Lang.Array epochSum = new UnityScript.Lang.Array();
		// Block boundaries: epoch e covers slots from epochSum[e-1] up to but not including
		// epochSum[e]. Example: epoch 2 covers slots 5–9. Epoch must be between 1 and 5 for both
		// lookups to land inside this six-entry table.
		epochSum = new int[]{
				0, 
				5, 
				10, 
				15, 
				20, 
				25};
		valArray = (int[]) dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
		var epochStart = RuntimeServices.UnboxInt32(epochSum[epoch - 1]);
		var epochEnd = RuntimeServices.UnboxInt32(epochSum[epoch]);
		for ( k = epochStart; k < epochEnd; ++k )
		{
			bldValue = valArray[k];
			if ( bldValue > 0 )
			{
				tot++;
			}
		}
		// Slot 57 is shared by all epochs and awarded for the first building in any of them.
		// Filling all five buildings of epoch e awards 57 + e, which gives slots 58–62.
		if ( tot >= 1 && achArr[57] == 0 )
		{
			dbFile.WriteSpecific("achs", 57, 1);
			StartCoroutine(ReUpdate());
		}
		if ( tot >= 5 && achArr[57 + epoch] == 0 )
		{
			dbFile.WriteSpecific("achs", 57 + epoch, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckBuiltWithGemAch()
	{
		UnityScript.Lang.Array gemBuiltArray = dbFile.ReadSpecific("gemBCnt");
		gemBuiltCount = RuntimeServices.UnboxInt32(gemBuiltArray[0]);
		// The limits 1 and 5 are written inline here and do not come from any criteria array.
		if ( gemBuiltCount >= 1 )
		{
			if ( achArr[70] == 0 )
			{
				dbFile.WriteSpecific("achs", 70, 1);
				StartCoroutine(ReUpdate());
			}
			if ( gemBuiltCount >= 5 && achArr[71] == 0 )
			{
				dbFile.WriteSpecific("achs", 71, 1);
				StartCoroutine(ReUpdate());
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator Check1000Achieve()
	{
		// gameCounter entries 0–3 are taken as supply, gold, food and the fourth resource, the
		// same order written to "currCurr" and "lifeCurr".
		gameSupply = scoreTextInstance.gameCounter[0];
		gameGold = scoreTextInstance.gameCounter[1];
		gameFood = scoreTextInstance.gameCounter[2];
		gameAxm = scoreTextInstance.gameCounter[3];
		gameArr = new int[]{
				gameSupply, 
				gameGold, 
				gameFood, 
				gameAxm, 
				0};
		// Requires each of the four totals to equal 1000 exactly. A total of 1001 in any resource
		// does not qualify.
		if ( gameArr[0] == 1000 && gameArr[1] == 1000 && gameArr[2] == 1000 && gameArr[3] == 1000 && achArr[17] == 0 )
		{
			showAfterGame.Push(17);
			dbFile.WriteSpecific("achs", 17, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckGemsAchieve()
	{
		UnityScript.Lang.Array gems = dbFile.ReadSpecific("currCurr");
		// Slot 4 of "currCurr" is read as the gem count. Tiers 10, 25 and 50 map to slots 63–65.
		var currGems = RuntimeServices.UnboxInt32(gems[4]);
		var cnt = 0;
		for ( cnt = 0; cnt < gemsCriteria.Length; ++cnt )
		{
			var gemGoal = gemsCriteria[cnt];
			if ( currGems >= gemGoal && achArr[63 + cnt] == 0 )
			{
				dbFile.WriteSpecific("achs", 63 + cnt, 1);
				StartCoroutine(ReUpdate());
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckUnitsAchievement()
	{
		gameSupply = scoreTextInstance.gameCounter[0];
		gameGold = scoreTextInstance.gameCounter[1];
		gameFood = scoreTextInstance.gameCounter[2];
		gameAxm = scoreTextInstance.gameCounter[3];
		gameArr = new int[]{
				gameSupply, 
				gameGold, 
				gameFood, 
				gameAxm, 
				0};
		for ( i = 0; i < suppCriteria.Length; ++i )
		{
			// Compares the lifetime total plus the current game against every tier. Example: a
			// lifetime gold of 95000 plus 6000 this game gives 101000, which meets tiers 0 and 1
			// and awards slots 1 and 5.
			if ( lifetimeArr[0] + gameArr[0] >= suppCriteria[i] && achArr[4 * i] == 0 )
			{
				achGameInstance.ShowAnAchievement(4 * i);
				dbFile.WriteSpecific("achs", 4 * i, 1);
				StartCoroutine(ReUpdate());
			}
		}
		for ( i = 0; i < goldCriteria.Length; ++i )
		{
			if ( lifetimeArr[1] + gameArr[1] >= goldCriteria[i] && achArr[4 * i + 1] == 0 )
			{
				achGameInstance.ShowAnAchievement(4 * i + 1);
				dbFile.WriteSpecific("achs", 4 * i + 1, 1);
				StartCoroutine(ReUpdate());
			}
		}
		for ( i = 0; i < foodCriteria.Length; ++i )
		{
			if ( lifetimeArr[2] + gameArr[2] >= foodCriteria[i] && achArr[4 * i + 2] == 0 )
			{
				achGameInstance.ShowAnAchievement(4 * i + 2);
				dbFile.WriteSpecific("achs", 4 * i + 2, 1);
				StartCoroutine(ReUpdate());
			}
		}
		for ( i = 0; i < axmCriteria.Length; ++i )
		{
			if ( lifetimeArr[3] + gameArr[3] >= axmCriteria[i] && achArr[4 * i + 3] == 0 )
			{
				achGameInstance.ShowAnAchievement(4 * i + 3);
				dbFile.WriteSpecific("achs", 4 * i + 3, 1);
				StartCoroutine(ReUpdate());
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator UpdateLevelCompPopArray()
	{
		// levelNumber is 1-based, so level 1 goes to slot 0. A flag is set for each mode that is
		// active for the level.
		dbFile.WriteSpecific("lvlComp", swapTypeInstance.levelNumber - 1, 1);
		if ( mainGameInstance.twoSwap )
		{
			dbFile.WriteSpecific("lvlPop1", swapTypeInstance.levelNumber - 1, 1);
		}
		if ( mainGameInstance.fourSwap )
		{
			dbFile.WriteSpecific("lvlPop2", swapTypeInstance.levelNumber - 1, 1);
		}
		if ( mainGameInstance.popMode )
		{
			dbFile.WriteSpecific("lvlPop3", swapTypeInstance.levelNumber - 1, 1);
		}
		if ( mainGameInstance.chainMode )
		{
			dbFile.WriteSpecific("lvlPop4", swapTypeInstance.levelNumber - 1, 1);
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator PopTypeAllLevelCompleted()
	{
		// The totals are reset on each call and rebuilt only from the arrays last loaded by Init.
		tempTotalLvl = 0;
		tempTotalPT1 = 0;
		tempTotalPT2 = 0;
		tempTotalPT3 = 0;
		tempTotalPT4 = 0;
		restartCount = 0;
		lvlRstGem = 0;
		for ( var cntOne = 0; cntOne < lvlCompArr.Length; ++cntOne )
		{
			if ( lvlCompArr[cntOne] > 0 )
			{
				tempTotalLvl++;
			}
		}
		for ( var cntTwo = 0; cntTwo < pop1Arr.Length; ++cntTwo )
		{
			if ( pop1Arr[cntTwo] > 0 )
			{
				tempTotalPT1++;
			}
		}
		for ( var cntThree = 0; cntThree < pop2Arr.Length; ++cntThree )
		{
			if ( pop2Arr[cntThree] > 0 )
			{
				tempTotalPT2++;
			}
		}
		for ( var cntFour = 0; cntFour < pop3Arr.Length; ++cntFour )
		{
			if ( pop3Arr[cntFour] > 0 )
			{
				tempTotalPT3++;
			}
		}
		for ( var cntFive = 0; cntFive < pop4Arr.Length; ++cntFive )
		{
			if ( pop4Arr[cntFive] > 0 )
			{
				tempTotalPT4++;
			}
		}
		// Each of the 100 slots must be nonzero, because each array read at startup has 100
		// entries.
		if ( tempTotalLvl >= 100 && achArr[16] == 0 )
		{
			showAfterGame.Push(16);
			dbFile.WriteSpecific("achs", 16, 1);
			StartCoroutine(ReUpdate());
		}
		if ( tempTotalPT1 >= 100 && achArr[23] == 0 )
		{
			showAfterGame.Push(23);
			dbFile.WriteSpecific("achs", 23, 1);
			StartCoroutine(ReUpdate());
		}
		if ( tempTotalPT2 >= 100 && achArr[24] == 0 )
		{
			showAfterGame.Push(24);
			dbFile.WriteSpecific("achs", 24, 1);
			StartCoroutine(ReUpdate());
		}
		if ( tempTotalPT3 >= 100 && achArr[25] == 0 )
		{
			showAfterGame.Push(25);
			dbFile.WriteSpecific("achs", 25, 1);
			StartCoroutine(ReUpdate());
		}
		if ( tempTotalPT4 >= 100 && achArr[26] == 0 )
		{
			showAfterGame.Push(26);
			dbFile.WriteSpecific("achs", 26, 1);
			StartCoroutine(ReUpdate());
		}
		// restartCount adds up both restart arrays, while lvlRstGem counts only the levels with at
		// least one gem restart.
		for ( var zeroRestartNum = 0; zeroRestartNum < lvlResRsrc.Length; ++zeroRestartNum )
		{
			restartCount += lvlResRsrc[zeroRestartNum];
		}
		for ( var restForGemNum = 0; restForGemNum < lvlResGems.Length; ++restForGemNum )
		{
			restartCount += lvlResGems[restForGemNum];
			if ( lvlResGems[restForGemNum] > 0 )
			{
				lvlRstGem++;
			}
		}
		// Requires all levels completed with a combined restart total of exactly zero.
		if ( tempTotalLvl >= 100 && restartCount == 0 && achArr[69] == 0 )
		{
			dbFile.WriteSpecific("achs", 69, 1);
			StartCoroutine(ReUpdate());
		}
		for ( var rstgemcount = 0; rstgemcount < gemRestartCriteria.Length; ++rstgemcount )
		{
			// Example: 6 levels with gem restarts meet the thresholds 1 and 5, which awards slots
			// 66 and 67.
			if ( lvlRstGem >= gemRestartCriteria[rstgemcount] && achArr[66 + rstgemcount] == 0 )
			{
				dbFile.WriteSpecific("achs", 66 + rstgemcount, 1);
				StartCoroutine(ReUpdate());
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator UpdatePowerUps()
	{
		// Copies the session use counts into the "puUse" record, which Init reloads into puUsedArr
		// for CheckTimesUsedPowerUpAch.
		for ( var n = 0; n < powerUpsInstance.timesPUUsed.Length; ++n )
		{
			dbFile.WriteSpecific("puUse", n, powerUpsInstance.powerUpUsedReset[n]);
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckTimesUsedPowerUpAch()
	{
		var puNum = 0;
		for ( puNum = 0; puNum < puUsedArr.Length; ++puNum )
		{
			// Reaching 100 uses of power-up n awards slot 49 + n. The slots run from 49 to 56 for
			// the eight entries of puUsedArr.
			if ( puUsedArr[puNum] >= 100 && achArr[49 + puNum] == 0 )
			{
				achGameInstance.ShowAnAchievement(49 + puNum);
				dbFile.WriteSpecific("achs", 49 + puNum, 1);
				StartCoroutine(ReUpdate());
			}
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  IEnumerator CheckFacebookAchivements()
	{
		// Read again: facebookCity has just written its slot to the file, so the copy taken at Start is stale.
		GetAchievementsFromFile();
		UnityScript.Lang.Array fFriendPoke = dbFile.ReadSpecific("isPoked");
		isFriendPoked = RuntimeServices.UnboxInt32(fFriendPoke[0]);
		UnityScript.Lang.Array fRateReview = dbFile.ReadSpecific("isRev");
		isRateReview = RuntimeServices.UnboxInt32(fRateReview[0]);
		UnityScript.Lang.Array fRecommended = dbFile.ReadSpecific("isRec");
		isRecommended = RuntimeServices.UnboxInt32(fRecommended[0]);
		UnityScript.Lang.Array fAvatarMade = dbFile.ReadSpecific("isMade");
		isAvatarMade = RuntimeServices.UnboxInt32(fAvatarMade[0]);
		// Each social flag awards its slot only when it equals 1. Flag values other than 0 and 1
		// are not counted.
		if ( isFriendPoked == 1 && achArr[72] == 0 )
		{
			dbFile.WriteSpecific("achs", 72, 1);
			StartCoroutine(ReUpdate());
		}
		if ( isRateReview == 1 && achArr[73] == 0 )
		{
			dbFile.WriteSpecific("achs", 73, 1);
			StartCoroutine(ReUpdate());
		}
		if ( isRecommended == 1 && achArr[74] == 0 )
		{
			dbFile.WriteSpecific("achs", 74, 1);
			StartCoroutine(ReUpdate());
		}
		if ( isAvatarMade == 1 && achArr[75] == 0 )
		{
			dbFile.WriteSpecific("achs", 75, 1);
			StartCoroutine(ReUpdate());
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual  void Main()
	{
	}
	
}
