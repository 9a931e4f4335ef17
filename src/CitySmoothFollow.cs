using UnityEngine;

/// <summary>
/// The city's first-person camera ("Main Camera"): stays behind the LookAt object at distance,
/// raised by height, and looks at it, so LookAt's turn and tilt are the view's. newBuybuild sets
/// height 0 and distance 5 when it moves LookAt to the poke or facebook spot.
/// </summary>
[System.Serializable]
public class CitySmoothFollow : MonoBehaviour
{
	public float height = 0f;
	public float distance = 5f;
	public Transform target;

	//***Awake Start***//
	public virtual void Awake()
	{
		target = GameObject.Find("LookAt").transform;
	}
	//***Awake End***//

	//***LateUpdate Start***//
	public virtual void LateUpdate()
	{
		transform.position = target.position - target.rotation * Vector3.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
	//***LateUpdate End***//
}
