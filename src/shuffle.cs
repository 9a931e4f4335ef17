/*
 * Runs a cooldown-gated shuffle of an 8 by 8 board. Update counts shuffletime down while play is
 * on and the game is neither paused nor frozen. It drives the meter material's _Cutoff from that
 * count and swaps the meter for the full indicator once the time runs out. ShuffleArray copies the
 * gem values into a flat array and clears the board through destroyGems. It then shuffles the
 * values while leaving blocked cells in place, respawns each gem in turn through mainGame, and
 * restarts the cooldown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shuffle : MonoBehaviour
{
	#region Variables
	public int i;
	public int j;
	public int temp;
	public int[] tempArray = new int[64];
	public int boardSize = 8;
	public bool shuffleClicked;
	public levelBuilder levelBuilderInstance;
	public mainGame mainGameInstance;
	public destroyGems destroyGemsInstance;
	
	public int shuffleCount;
	public float shuffleCoolDown = 30f;
	public float shuffletime;
	public bool shuffleReady;
	
	public GameObject shuffleMeter;
	public GameObject shuffleFull;
	#endregion
	
	//***Awake Start***//
	public virtual void Awake()
	{
        shuffleMeter = GameObject.Find("shuffle").transform.Find("ShuffleMeter").gameObject;
        shuffleFull = GameObject.Find("shuffle").transform.Find("ShuffleFull").gameObject;
		levelBuilderInstance = GameObject.Find("Main Camera").GetComponent( typeof(levelBuilder) )as levelBuilder;
		mainGameInstance = GameObject.Find("Main Camera").GetComponent( typeof(mainGame) )as mainGame;

		destroyGemsInstance = gameObject.GetComponent( typeof(destroyGems) )as destroyGems;
	}
	//***Awake End***//
	
	//***Start Start***//
	public virtual void Start() 
	{
		shuffleCoolDown = 30f;
		shuffletime = shuffleCoolDown;
		tempArray = new int[64];
		shuffleMeter.SetActive(true);
		shuffleFull.SetActive(false);
	}
	//***Start End***//
	
	//***Update Start***//
	public virtual void Update()
	{
		if(mainGameInstance.readyToPlay)
		{
			if(shuffletime >= 0 && levelBuilderInstance.timeFrzPU == false && levelBuilderInstance.gamePause == false)
			{
				shuffletime -= Time.deltaTime;
				
				if(this.shuffleMeter.renderer.material.GetFloat("_Cutoff") > 0.05f)
				{
					// Cutoff follows the fraction of the cooldown still remaining, so 15 of 30
					// seconds left gives 0.5; once it falls to 0.05 or below it is held at 0.05.
					this.shuffleMeter.renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(0, shuffleCoolDown, shuffletime));
					print("Cutoff is" + this.shuffleMeter.renderer.material.GetFloat("_Cutoff"));
				}
				else
				{
					this.shuffleMeter.renderer.material.SetFloat("_Cutoff", 0.05f);
					print("Inside If");
				}
				
				
				
				if(shuffletime < 0)
				{
					shuffleReady = true;
					shuffleMeter.SetActive(false);
					shuffleFull.SetActive(true);
				}
			}
		}
	}
	//***Update End***//

	//***ShuffleArray Coroutine Start***//
	public virtual IEnumerator ShuffleArray() 
	{
		shuffleClicked = true;
		
		shuffleReady = false;
        shuffleMeter.SetActive(true);
        shuffleFull.SetActive(false);

		//Generates an int array from left to right that are the values of each respective cell
		for (i = 0; i < tempArray.Length; i++)
		{
			// Flat index i maps to row i / 8 and column i % 8, so 19 is row 2, column 3. Cells
			// marked 1 in levelArray2 become -1 and keep their place.
			if(levelBuilderInstance.levelArray2[i/boardSize,i%boardSize] == 1)
			{
				tempArray[i] = -1;
			}
			else
			{
				tempArray[i] = mainGameInstance.array[i/boardSize,i%boardSize];
				mainGameInstance.cloneArray[i/boardSize,i%boardSize] = 0;
			}
		}
		// Reordering waits until destroyGems.checkZeros has finished.
		yield return StartCoroutine( destroyGemsInstance.checkZeros() );
		
		//Shuffle the int array.
		for (i = tempArray.Length - 1; i >= 0; i--)
		{
			if(tempArray[i] == -1)
			{
				continue;
			}
			
			// Random.Range with integers excludes its upper bound, so j is below i, or 0 when i is
			// 0. The swap is skipped whenever either side is a blocked cell.
			j = Mathf.Abs(Random.Range(0, i));
			
			if(tempArray[j] == -1)
			{
				continue;
			}
			temp = tempArray[i];
			tempArray[i] = tempArray[j];
			tempArray[j] = temp;
		}
		
		//Converts the int value into gem spawns.
		for (i = 0; i < tempArray.Length; i++)
		{
			if(tempArray[i] == -1)
			{
				continue;
			}
			
			mainGameInstance.randomNumber = tempArray[i];
			mainGameInstance.SpawnCount = tempArray[i] - 1;
			mainGameInstance.i = i / boardSize;
			mainGameInstance.j = i % boardSize;
			// Gems spawn at x = 2 * row + 1 and z = 2 * column + 1, so row 2, column 3 sits at (5,
			// 1.8, 7). Each spawn coroutine finishes before the next cell starts.
			mainGameInstance.location = new Vector3((2*mainGameInstance.i+1), 1.8f, (2*mainGameInstance.j+1));
			mainGameInstance.rotation = new Quaternion(0, 0, 0, 0);
			mainGameInstance.array[i / boardSize, i % boardSize] = tempArray[i];
			mainGameInstance.cloneArray[i / boardSize, i % boardSize] = tempArray[i];
			yield return StartCoroutine(mainGameInstance.SpawnAfterShuffle());
		}
		shuffleClicked = false;
		// Setting the cutoff back to 1 and refilling shuffletime restarts the countdown in Update.
		this.shuffleMeter.renderer.material.SetFloat("_Cutoff", 1);
		shuffletime = shuffleCoolDown;
		shuffleCount++;
	}
	//***Shuffle Coroutine End***//
}
