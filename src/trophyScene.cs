/*
 * Shows a trophy room and turns the camera between its walls. ShowTrophies hides each trophy whose
 * database entry is 0, and Update turns horizontal drags into small rotations about the camera's
 * starting position. Releasing over a wall makes FinalCamPos pick that wall's angle and light its
 * spotlights, after which Update eases the camera there through FinalCamRotate, while releasing on
 * BackButton loads MenuScene. The flags isSwiping and camIsMoving, with finalY and targetY, carry
 * this state between frames.
 */
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Trophy scene.
/// </summary>
[System.Serializable]
public class trophyScene : MonoBehaviour 
{
public	GameObject camera;
public	Vector3 cameraInitPos;
public	Vector3 cameraInitRot;
public	Vector3 cameraCurrRot;
public 	bool isSwiping;
public	bool camIsMoving;
public	float currX;
public	float prevX;
public	float deltaX;
/// <summary>
/// wallArray, rotationArray and lightArray are parallel: index i pairs a wall name with its camera
/// yaw and its light object.
/// </summary>
public	Array wallArray = new Array();
public	Array rotationArray = new Array();
public	Array lightArray = new Array();
public	float finalY;
public	float targetY;
public	string targetLight;
public	GameObject backButton;
public	fileReadWrite dbFile;
public	sceneManager sceneManagerInstance;
public	stateMaintainMusicScript stateMaintainScripMusicInstance;

/// <summary>
/// Requires a FileManager object with the three components and a child named BackButton under this
/// object.
/// </summary>
public virtual void  Awake (){
	var fileManager = GameObject.Find("FileManager");
	dbFile = fileManager.GetComponent<fileReadWrite>();

	backButton = transform.gameObject.transform.Find("BackButton").gameObject;

	sceneManagerInstance = fileManager.GetComponent<sceneManager>();

	stateMaintainScripMusicInstance = fileManager.GetComponent<stateMaintainMusicScript>();
}

public virtual void  ShowTrophies (){
	GameObject trophy; //the trohhy object

				//Read from the Trophy column from the database
				Array output = dbFile.ReadSpecific("trophy");

				//Assign the 2.0 number of objects in the scene into the array
				Array trophyArray = new Array();

				//Count to check all levels in the database
				int trophyLev = 0;

				//Iterate through corressponding objects in the scene and assign it to the array
				 trophy = GameObject.Find("Trophy1Charkha"); 
				 trophyArray.Push(trophy);

				trophy = GameObject.Find("Trophy2KeepSafeBox"); 
				 trophyArray.Push(trophy);    

				trophy = GameObject.Find("Trophy3Sword");
				 trophyArray.Push(trophy);

				 trophy = GameObject.Find("Trophy4DancingGirl");
				 trophyArray.Push(trophy);
           
				 trophy = GameObject.Find("Trophy5Kohinoor");
				 trophyArray.Push(trophy);

				 trophy = GameObject.Find("Trophy6Sceptre");
				 trophyArray.Push(trophy);

				 trophy = GameObject.Find("Trophy7Brooch");
				 trophyArray.Push(trophy);

				 trophy = GameObject.Find("Trophy8SpiceBag");
				 trophyArray.Push(trophy);
             
				// The database column is read by the same index as the push order above, so it
				// needs at least eight entries.
				for(trophyLev = 0; trophyLev < trophyArray.length; trophyLev++)
				{
					if((System.Convert.ToInt32(output[trophyLev])) == 0)
					{
						var hiddenTrophy = (GameObject) trophyArray[trophyLev];
						hiddenTrophy.SetActive(false);

					}

				}
				
     }
	
public virtual void  Start (){
	ShowTrophies ();    
	// This starting position is the pivot for every drag and easing rotation.
	cameraInitPos = gameObject.transform.position;
	cameraInitRot = gameObject.transform.rotation.eulerAngles;
	wallArray = new string[] {"Wall1Charka","Wall2KeepSafe","Wall3Tipu","Wall4DancingGirl","Wall5Kohinoor","Wall6Sceptre","Wall7Brooch","Wall8SpiceBag"};
	lightArray = new string[] {"Light1Charkha","Light2KeepSafe","Light3Tipu","Light4DancingGirl","Light5Kohinoor","Light6Sceptre","Light7Brooch","Light8SpiceBag"};
	rotationArray = new int[] {0,45,90,135,180,225,270,315};
}

public virtual void  Update (){
string hitName = null;
	// Swipe
if (Input.GetMouseButtonDown(0)) 
		{
	RaycastHit hitD;
	Ray rayD = Camera.main.ScreenPointToRay(Input.mousePosition);
			
	if (Physics.Raycast(rayD, out hitD, 100)) 
			{
		string hitNameD = hitD.collider.gameObject.name;
		// Presses that hit nothing within 100 units, or hit BackButton, do not start a drag.
		if (hitNameD != "BackButton"){
			backButton.SetActive(false);
			isSwiping = true;
			camIsMoving = false;
		}
	}
}

if (Input.GetMouseButtonUp(0)) 
		{
	isSwiping = false;
	// Zeroing currX makes the first drag frame compute a delta equal to the full mouse x, which
	// the width check below usually discards, so the camera does not jump.
	prevX = 0;
	currX = 0;

	RaycastHit hitBP;
	Ray rayBP = Camera.main.ScreenPointToRay(Input.mousePosition);
	if (Physics.Raycast(rayBP, out hitBP, 100))     
	hitName = hitBP.collider.gameObject.name;


	if (hitName == "BackButton") 
			{
			if (stateMaintainScripMusicInstance.sound == 1)
				sceneManagerInstance.audioSound1.Stop();
			else
				sceneManagerInstance.audioSound1.Play();
				Application.LoadLevel("MenuScene");
			}
			
	
	else
			{
				cameraCurrRot = gameObject.transform.rotation.eulerAngles;
				// hitName is null when nothing was hit; FinalCamPos then matches no wall and the
				// camera eases back to the last targetY.
				FinalCamPos(cameraCurrRot, hitName);
			}
}

if (isSwiping) 
		{
	prevX = currX;
	
	currX = Input.mousePosition.x;

	deltaX = currX - prevX;

	// Per-frame moves of 2% of the screen width or more are ignored; on a 1000-pixel screen a
	// 15-pixel move turns the camera 1.5 degrees.
	if (Mathf.Abs(deltaX) < 0.02f * Screen.width)
		RotateCam(deltaX);
}

float targetOffset;
if (camIsMoving) 
		{
	// For the 0-degree wall approached from above 180, the offset runs forward through 360, e.g.
	// finalY 300 gives 60 rather than -300.
	if (targetY == 0 && finalY > 180)
				targetOffset = 360-targetY-finalY;
	else
				targetOffset = targetY-finalY;
	FinalCamRotate (targetOffset);
}

}

// ROTATING CAMERA
public virtual void FinalCamRotate (float rot){
if (Mathf.Abs(rot) < 0.05f)
	{
		gameObject.transform.rotation = Quaternion.Euler(13.03914f, targetY, 0f);
		backButton.SetActive(true);
		camIsMoving = false;
	}
	else
	{
		gameObject.transform.RotateAround (cameraInitPos, Vector3.up, rot / 20);
		finalY = gameObject.transform.rotation.eulerAngles.y;
	}

}

public virtual void RotateCam (float rot){
	gameObject.transform.RotateAround (cameraInitPos, Vector3.up, rot /10);

}

public virtual void FinalCamPos (Vector3 rot, string hitName){
	finalY = Mathf.Abs(rot.y % 360);
	int i = 0;
	
	for (i = 0; i < wallArray.length; i++)
	{
		var wall = wallArray[i];
		// If no wall matches, targetY and targetLight keep their previous values.
		if (hitName == (wall as string)) {
			targetY = System.Convert.ToSingle(rotationArray[i]);
			targetLight = (string) lightArray[i];
			break;
		}
	}

	//LightsParticlesEffect
	for (i = 0; i < lightArray.length; i++)
	{
		
		string lightName = (string) lightArray[i];
		var tableLightObj = GameObject.Find (lightName);

		// Each light object needs children Spotlight1 to Spotlight3; the chosen wall's three are
		// set to 2.6 and all others to 0.
		if (lightName == targetLight) {
			((Light) tableLightObj.transform.Find ("Spotlight1").GetComponent (typeof(Light))).intensity = 2.6f;
			((Light) tableLightObj.transform.Find ("Spotlight2").GetComponent (typeof(Light))).intensity = 2.6f;
			((Light) tableLightObj.transform.Find ("Spotlight3").GetComponent (typeof(Light))).intensity = 2.6f;
		}
		else{
			((Light) tableLightObj.transform.Find ("Spotlight1").GetComponent (typeof(Light))).intensity = 0f;
			((Light) tableLightObj.transform.Find ("Spotlight2").GetComponent (typeof(Light))).intensity = 0f;
			((Light) tableLightObj.transform.Find ("Spotlight3").GetComponent (typeof(Light))).intensity = 0f;
		}

	}

	camIsMoving = true;


}

public virtual void Main (){}
}
