using UnityEngine;

/// <summary>
/// The city's third-person camera ("ThirdPersonCamera"): stays behind TPCLookAt at its distance,
/// raised by height, and looks at it. LeftJoystick2 turns TPCLookAt and changes the height.
/// </summary>
[System.Serializable]
public class ThirdPersonScript : MonoBehaviour
{
	public float height = 100f;
	public float distance = 100f;
	public Transform target;

	//***Awake Start***//
	public virtual void Awake()
	{
		target = GameObject.Find("TPCLookAt").transform;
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
