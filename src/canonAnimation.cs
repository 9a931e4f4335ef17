using UnityEngine;
using System.Collections;

/// <summary>
/// The cannon ball of the row power-up (on "PU312"). It flies along the row the cannon aims at,
/// the tapped gem's row, breaks every piece it passes and then lets the board refill.
/// </summary>
[System.Serializable]
public class canonAnimation : MonoBehaviour
{
	public mainGame mainGameInstance;
	public powerUps powerUpsInstance;
	public destroyGems destroyGemsInstance;

	//***Awake Start***//
	public virtual void Awake()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		mainGameInstance = (mainGame)mainCamera.GetComponent(typeof(mainGame));
		powerUpsInstance = (powerUps)mainCamera.GetComponent(typeof(powerUps));
		destroyGemsInstance = (destroyGems)mainCamera.GetComponent(typeof(destroyGems));
	}
	//***Awake End***//

	//***CanonBallAnimation Start***//
	public virtual void CanonBallAnimation()
	{
		StartCoroutine(FireCanonBall());
	}
	//***CanonBallAnimation End***//

	//***FireCanonBall Start***//
	public virtual IEnumerator FireCanonBall()
	{
		// The row is the tapped gem's column index, as the cannon aims at that gem's z.
		int row = powerUpsInstance.newj;
		gameObject.animation.Play("canonBall");
		float timePerCell = gameObject.animation["canonBall"].clip.length / mainGameInstance.rows;
		for (int cell = 0; cell < mainGameInstance.rows; cell++)
		{
			yield return new WaitForSeconds(timePerCell);
			// Empty and null cells hold 0 and are passed over.
			if (mainGameInstance.cloneArray[cell, row] != 0)
			{
				powerUpsInstance.RowPowerUpFunction(cell, row);
				yield return StartCoroutine(destroyGemsInstance.CheckSingleZero(cell, row));
			}
		}
		powerUpsInstance.RemoveCanonAnimation();
	}
	//***FireCanonBall End***//
}
