using UnityEngine;

/// <summary>
/// The epoch menu's camera ("EpochMenuCamera"): turns toward its target, the "epoch" object of
/// the era newBuybuild shows (leftCube / rightCube step through them).
/// </summary>
[System.Serializable]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	//***LateUpdate Start***//
	public virtual void LateUpdate()
	{
		if (target != null)
			transform.LookAt(target);
	}
	//***LateUpdate End***//
}
