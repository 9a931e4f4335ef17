/*
 * Caches the BoxCollider on its own object in Awake and lets other code switch it on or off;
 * physics raycasts ignore a disabled collider.
 */
using UnityEngine;

[ System.Serializable ]
public class achGameColliders : MonoBehaviour
{
	public  BoxCollider colliderAch;
	
	public virtual void Awake() 
	{
		colliderAch      =  gameObject.GetComponent<BoxCollider>();
	}

	public virtual void Start() 
	{
		
	}

	public virtual void Update ()
	{
		
	}

	public virtual void ActivateCollider()
	{	
		colliderAch.enabled = true;
	}

	public virtual void DeactivateCollider()
	{
		colliderAch.enabled = false;
	}
}
