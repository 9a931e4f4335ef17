/*
 * Scrolls the credits list upward each frame unless the left mouse button is held, and wraps it
 * back to the bottom once it passes the top. A click on the "backCredits" object switches the menu
 * sound through the sceneManager on the FileManager object and loads the menu scene.
 */
using UnityEngine;

[ System.Serializable ]
public class credits : MonoBehaviour
{  
	public 	GameObject	listGO;
	
	public	float	currTime;	
	public	float	prevTime;
	public	float	prev2Time;
	public	float	prev3Time;
	public	float	prev4Time;
	public	float	prev5Time;
	public	float	avgTime;

	public 	bool click;
	
	
	public	sceneManager				sceneManagerInstance;
	public	stateMaintainMusicScript	stateMaintainScripMusicInstance;


	
	public	virtual	void Awake()
	{	
		listGO					=	GameObject.Find("GameObject");
		
		GameObject	fileManager	=	GameObject.Find("FileManager");
		sceneManagerInstance =	fileManager.GetComponent<sceneManager>();
		stateMaintainScripMusicInstance =	fileManager.GetComponent<stateMaintainMusicScript>();
	}
	
	public	virtual	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			click 				=	 true;
			RaycastHit hit;
	        Ray ray				=	 Camera.main.ScreenPointToRay(Input.mousePosition);		
			// Check whether the user has clicked on the back icon
			if(Physics.Raycast(ray, out hit, 100))
	        {
	        	string objName					=    hit.collider.gameObject.name;
				if(objName	== "backCredits")
				{	
					if (stateMaintainScripMusicInstance.sound == 1)			sceneManagerInstance.audioSound1.Stop();
					else													sceneManagerInstance.audioSound1.Play();
					Application.LoadLevel("MenuScene");
				}
			}	
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			click = false;
		}
		if (! click)	MoveCredits();
	}
	
	public 	virtual void MoveCredits()
	{   
        prev5Time	=	prev4Time;
        prev4Time	=	prev3Time;
        prev3Time	=	prev2Time;
        prev2Time	=	prevTime;
        prevTime	=	currTime;
        currTime    =   Time.deltaTime;
        // A six-frame moving average of the frame time smooths out spikes. The history fields
        // start at zero, so on the first frame the list moves only one sixth as far.
        avgTime		=   ( prev5Time + prev4Time + prev3Time + prev2Time + prevTime + currTime ) / 6;
        
        Vector3 pos = listGO.transform.position;
        // The list rises about 4 units per second; at 60 frames per second each frame moves it
        // about 0.067.
        pos.y       =   listGO.transform.position.y + ( avgTime * 4 );
        listGO.transform.position = pos;
        // Once the list passes y 125 it jumps back to -30 and scrolls in again.
        if ( listGO.transform.position.y > 125)
		{
			pos		=	listGO.transform.position;
			pos.y	=	-30;
			listGO.transform.position = pos;
		}
		
	}
}
