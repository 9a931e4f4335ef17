/*
 * Drives the main menu's Login button and profile picture. Start waits for the save file, then
 * hides the button if the isMade record shows an earlier login. Update draws the picture whenever
 * fbWrapper flags user info. A click on Login logs in, records the login and its achievement, and
 * plays a banner. User info is requested once more than five seconds have passed after a login.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class facebookMainMenu : MonoBehaviour
{
	public fbWrapper fbWrapperObject;
	
	public string facebookButton;
	
	private GameObject go;
	
	public int isSocial;
	
	public Texture2D userProfilePicture;
	
	public Texture2D userDefaultProfilePicture;
	
	public bool loggedIn;
	
	public float timer;
	
	public fileReadWrite dbFile;
	
	public virtual void  Awake()
	{
		GameObject fileManager = GameObject.Find("FileManager");
		fbWrapperObject = (fbWrapper) fileManager.GetComponent(typeof(fbWrapper));
		dbFile = (fileReadWrite) fileManager.GetComponent(typeof(fileReadWrite));
	}
	
	public virtual IEnumerator Start()
	{
		// The isMade record is read only once fileReady is true; until then the coroutine yields
		// once per loop.
		if (!dbFile.fileReady)
		{
			while (true)
			{
				yield return typeof(WaitForEndOfFrame);
				if (dbFile.fileReady)
				{
					break;
				}
			}
		}
		Array soc = dbFile.ReadSpecific("isMade");
		isSocial = RuntimeServices.UnboxInt32(soc[0]);
		if (isSocial == 1)
		{
			go = GameObject.Find("Login");
			go.SetActive(false);
			// Setting the flag here makes the next Update draw the stored picture without sending
			// a fresh request.
			fbWrapperObject.gotUserInfo = true;
		}
	}
	
	public virtual void  Update()
	{
		if (isSocial == 1)
		{
			if (fbWrapperObject.gotUserInfo)
			{
				fbWrapperObject.gotUserInfo = false;
				userProfilePicture = fbWrapperObject.displayUserProfilePicture();
				DisplayUserProfilePicture();
			}
		}
		if (loggedIn)
		{
			timer += Time.deltaTime;
			// The timer counts up only after a login. Once it passes 5, for example 5.02 after a
			// 0.02 frame, user info is requested once and loggedIn is cleared.
			if (!(timer <= 5))
			{
				fbWrapperObject.getUserInfoUnity();
				loggedIn = false;
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				facebookButton = hit.collider.gameObject.name;
				Onclick();
			}
		}
	}
	
	public virtual void  DisplayUserProfilePicture()
	{
		go = GameObject.Find("FBPicture");
		if (isSocial == 1)
            if (fbWrapperObject.checkNetworkConnection()) {
				// With isSocial at 1, a missing picture falls back to the default and asks for
				// user info again, and being offline shows the default.
				if (userProfilePicture != null)
                    go.renderer.material.mainTexture = userProfilePicture;
                else {
                    go.renderer.material.mainTexture = userDefaultProfilePicture;
					fbWrapperObject.getUserInfoUnity();
                }
			}
            else
                go.renderer.material.mainTexture = userDefaultProfilePicture;
	}
	
	public virtual void  Onclick()
	{
		if (facebookButton.Equals("Login") && fbWrapperObject.checkNetworkConnection())
		{
			if (fbWrapperObject.loginUnity())
			{
				dbFile.WriteSpecific("isMade", 0, 1);
				dbFile.WriteSpecific("achs", 75, 1);
				dbFile.WriteAll();
				go = GameObject.Find("Login");
				go.SetActive(false);
				loggedIn = true;
				// Reading isMade again after the write sets isSocial to 1, which both Update and
				// ShowAchievement require.
				Array soc = dbFile.ReadSpecific("isMade");
				isSocial = RuntimeServices.UnboxInt32(soc[0]);
				StartCoroutine_Auto(ShowAchievement());
			}
		}
	}
	
	public virtual IEnumerator ShowAchievement()
	{
		if (isSocial == 1)
		{
			GameObject achBorder = gameObject.transform.Find("Ach1").gameObject;
			achBorder.animation.Play("ShowFBAchievement");
			// The banner holds for the clip length plus two seconds, then plays backwards from 0.5
			// seconds for one second before its animation is disabled.
			yield return new WaitForSeconds(achBorder.animation["ShowFBAchievement"].clip.length);
			yield return new WaitForSeconds(2);
			achBorder.animation["ShowFBAchievement"].time = 0.5f;
			achBorder.animation.Sample();
			achBorder.animation["ShowFBAchievement"].speed = - 1;
			achBorder.animation.Play("ShowFBAchievement");
			yield return new WaitForSeconds(1);
			achBorder.animation.enabled = false;
		}
	}
	
	public virtual void  Main()
	{
	}
	
	public facebookMainMenu()
	{
	}
}
