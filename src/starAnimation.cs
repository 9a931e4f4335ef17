using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// The stars of the same-gems power-up (on "PU51"). A star shines over every piece of the tapped
/// piece's kind; those pieces are then cleared and the board refills.
/// </summary>
[System.Serializable]
public class starAnimation : MonoBehaviour
{
	public mainGame mainGameInstance;
	public powerUps powerUpsInstance;
	public GameObject star;
	public Array stars = new Array();

	//***Awake Start***//
	public virtual void Awake()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		mainGameInstance = (mainGame)mainCamera.GetComponent(typeof(mainGame));
		powerUpsInstance = (powerUps)mainCamera.GetComponent(typeof(powerUps));
		star = (GameObject)Resources.Load("Star", typeof(GameObject));
	}
	//***Awake End***//

	//***InstantiateStar Start***//
	public virtual void InstantiateStar(int i, int j)
	{
		StartCoroutine(ShineStars(i, j));
	}
	//***InstantiateStar End***//

	//***ShineStars Start***//
	public virtual IEnumerator ShineStars(int i, int j)
	{
		int gem = mainGameInstance.array[i, j];
		for (int x = 0; x < mainGameInstance.rows; x++)
		{
			for (int y = 0; y < mainGameInstance.cols; y++)
			{
				if (mainGameInstance.array[x, y] == gem && mainGameInstance.cloneArray[x, y] != 0)
				{
					// Over the piece, placed as Spawn places pieces: cell x, y at (2x+1, 2y+1).
					GameObject newStar = (GameObject)Instantiate(star, new Vector3(2*x+1, 5, 2*y+1), Quaternion.identity);
					newStar.animation.Play("starShine");
					stars.Push(newStar);
					powerUpsInstance.DestroySameGemsPowerUpFunction(x, y);
				}
			}
		}
		yield return new WaitForSeconds(1);
		for (int count = 0; count < stars.length; count++)
			Destroy((GameObject)stars[count]);
		stars.length = 0;
		powerUpsInstance.CallCheckZeros();
	}
	//***ShineStars End***//
}
