/*
 * Shows the splash scene and fades to black before loading the main menu. When the stored isMade
 * flag is 1 and a network connection is present, Start first requests the social user info.
 * IsReady starts the fade: Update raises the alpha and OnGUI draws the black overlay. That overlay
 * stays fully drawn after the load is triggered.
 */
using UnityEngine;

[System.Serializable]
public class splashScreen : MonoBehaviour
{
	public fbWrapper fbWrapperObject;
	public fileReadWrite dbFile;
    public int isSocial;
	
	public float alphaFadeValue = 0;
	public Texture2D blackTexture;
	
	public bool ready;

    //***Awake Start***//
    public virtual void Awake()
    {
        // FB wrapper stuff
        fbWrapperObject = GameObject.Find("FileManager").GetComponent(typeof(fbWrapper)) as fbWrapper;

        //DB/File manager stuff
        dbFile = GameObject.Find("FileManager").GetComponent(typeof(fileReadWrite)) as fileReadWrite;
    }
    //***Awake End***//

	//***Start Start***//
	public virtual void Start()
	{
        UnityScript.Lang.Array valueArray = dbFile.ReadSpecific("isMade");
        isSocial = System.Convert.ToInt32(valueArray[0]);

        if (isSocial == 1)
        {
            if (fbWrapperObject.checkNetworkConnection())
            {
                fbWrapperObject.getUserInfoUnity();
            }
        }

		alphaFadeValue = 0;
	}
	//***Start End***//

	//***Update Start***//
	public virtual void Update()
	{
		if(ready)
		{
			if(alphaFadeValue < 1)
				alphaFadeValue += Mathf.Clamp01(Time.deltaTime/5);
			
			if(alphaFadeValue >= 1)
			{
				ready = false;
				Application.LoadLevel("MainMenuScene");
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			Time.timeScale = 5;
		}
	}
	//***Update End***//
	
	//***OnGUI Start***//
	public virtual void OnGUI()
	{
		if(ready)
		{
			if(alphaFadeValue < 1)
			{
				GUI.color = new Color(0,0,0, alphaFadeValue);
				GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), blackTexture);
			}
		}		
		else
		{
			if(alphaFadeValue >= 1)
			{
				GUI.color = new Color(0,0,0,1);
				GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), blackTexture);
			}
		}
	}
	//***OnGUI End***//

	//***IsReady Start***//
	public virtual void IsReady()
	{
		ready = true;
	}
	//***IsReady End***//
}
