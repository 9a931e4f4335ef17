/*
 * Gives clicked objects a press effect. On left mouse down it raycasts from the main camera,
 * remembers the hit object's scale and shrinks it by 0.05 on each axis; on release it restores
 * that scale.
 */
using UnityEngine;

[ System.Serializable ]
public class buttonEffect : MonoBehaviour
{
	public GameObject currentGO;
	public Vector3 currentPos;
	
	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			string objName	=	null;
	       	RaycastHit hit;

	        Ray ray		=	Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 5000))
	        {
	        	objName   	=	hit.collider.gameObject.name;
	        	ButtonToScale(objName);
	        }
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(currentGO!=null)
			{
				ResetToOrigin();
			}
		}
	}
	public virtual void ButtonToScale(string ObjName)
	{
		if(ObjName == null)	return;
		currentGO					=	GameObject.Find(ObjName );
		currentPos					=	currentGO.transform.localScale;
		// For example, a scale of (1, 1, 1) becomes (0.95, 0.95, 0.95) until the button is
		// released.
		currentGO.transform.localScale	=	new Vector3(currentPos.x - 0.05f, currentPos.y - 0.05f, currentPos.z - 0.05f);
	}
	
	public virtual void ResetToOrigin()
	{
		if(currentGO!=null)
		{
			currentGO.transform.localScale	= 	currentPos;
		}
	}
}
