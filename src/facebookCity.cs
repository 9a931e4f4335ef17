/*
 * Runs the social panel of the city scene. When element 0 of the isMade record is 1 and the
 * network is up, it asks fbWrapper for the user and for friends with and without the game
 * installed. Update then polls fbWrapper's ready flags every frame, draws each part as it arrives,
 * and turns a click on a panel button into a request to that friend. The first successful request
 * of each kind marks an achievement in the save file and plays a banner that slides in, holds and
 * slides back out.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class facebookCity : MonoBehaviour
{
	public fbWrapper fbWrapperObject;
	
	public Texture2D userProfilePicture;
	
	public int isSocial;
	
	public int i;
	
	public int count;
	
	public string recommendButton;
	
	public Texture2D myTexture;
	
	public fileReadWrite dbFile;
	
	public GameObject goDisplay;
	
	public GameObject goDisplayNotInstalled;
	
	public achChk achChkInstance;
	
	public GameObject achBorder;
	
	public virtual void  Awake()
	{
		GameObject fileManager = GameObject.Find("FileManager");
		fbWrapperObject = (fbWrapper) fileManager.GetComponent(typeof(fbWrapper));
		dbFile = (fileReadWrite) fileManager.GetComponent(typeof(fileReadWrite));
		achChkInstance = (achChk) fileManager.GetComponent(typeof(achChk));
		// The banner is a child of Main Camera; Start hides it until an achievement fires.
		achBorder = GameObject.Find("Main Camera").transform.Find("MainCameraAch1").gameObject;
	}
	
	public virtual void  Start()
	{
		achBorder.SetActive(false);
		goDisplay = GameObject.Find("DisplayBoard");
		goDisplayNotInstalled = GameObject.Find("DisplayBoardNotInstalled");
		Array soc = dbFile.ReadSpecific("isMade");
		isSocial = RuntimeServices.UnboxInt32(soc[0]);
		// isSocial is set even when the network check fails, so Update still polls the flags but
		// no requests are sent.
		if (isSocial == 1 && fbWrapperObject.checkNetworkConnection())
		{
			fbWrapperObject.getUserInfoUnity();
			fbWrapperObject.getFriendsInfoInstalledUnity();
			fbWrapperObject.getFriendsInfoNotInstalledUnity();
		}
	}
	
	public virtual void  Update()
	{
		if (isSocial == 1)
		{
			// Each flag is cleared before it is handled, so a result that fbWrapper sets once is
			// drawn once.
			if (fbWrapperObject.gotUserInfo)
			{
				fbWrapperObject.gotUserInfo = false;
				userProfilePicture = fbWrapperObject.displayUserProfilePicture();
				DisplayUserProfilePicture();
			}
			if (fbWrapperObject.gotFriendsProfilePictureInstalled)
			{
				fbWrapperObject.gotFriendsProfilePictureInstalled = false;
				DisplayUserFriendsProfilePictureInstalled();
			}
			if (fbWrapperObject.gotFriendsProfileNameInstalled)
			{
				fbWrapperObject.gotFriendsProfileNameInstalled = false;
				DisplayUserFriendsProfileNameInstalled();
			}
			if (fbWrapperObject.gotFriendsProfilePictureNotInstalled)
			{
				fbWrapperObject.gotFriendsProfilePictureNotInstalled = false;
				DisplayUserFriendsProfilePictureNotInstalled();
			}
			if (fbWrapperObject.gotFriendsProfileNameNotInstalled)
			{
				fbWrapperObject.gotFriendsProfileNameNotInstalled = false;
				DisplayUserFriendsProfileNameNotInstalled();
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = default(RaycastHit);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The ray reaches 100 units, and the name of whatever it hits is kept in
			// recommendButton for the coroutines to match.
			if (Physics.Raycast(ray, out hit, 100))
			{
				recommendButton = hit.collider.gameObject.name;
				// Names containing RecommendNotInstalled go to the not-installed list. Every other
				// hit starts the installed coroutine, which does nothing unless the name is
				// exactly Recommend followed by a number in range.
				if (recommendButton.Contains("RecommendNotInstalled"))
				{
					StartCoroutine_Auto(RecommendFriendsNotInstalled());
				}
				else
				{
					StartCoroutine_Auto(RecommendFriendsInstalled());
				}
			}
		}
	}
	
	public virtual void  DisplayUserProfilePicture()
	{
		GameObject go = GameObject.Find("FBPicture");
		go.renderer.material.mainTexture = userProfilePicture;
	}
	
	public virtual IEnumerator RecommendFriendsInstalled()
	{
		// Buttons are numbered from 1, so Recommend3 maps to Ids[2]. With three ids, i runs from 1
		// to 3, and Recommend4 matches nothing.
		for (int count = fbWrapperObject.Ids.Count, i = 1; i <= count; i++)
			if (recommendButton.Equals("Recommend" + i))
			{
				string id = fbWrapperObject.Ids[i - 1];
				bool check = fbWrapperObject.sendRequestUnity("Check Out Jewels Of The East", true, id);
				if (check)
				{
					Array poke = dbFile.ReadSpecific("isPoked");
					int poked = RuntimeServices.UnboxInt32(poke[0]);
					// isPoked limits the achievement to the first successful request; later
					// requests are still sent but change nothing here.
					if (poked == 0)
					{
						dbFile.WriteSpecific("isPoked", 0, 1);
						// Index 72 of achs is set to 1, and the save is written out before achChk
						// checks the Facebook achievements.
						dbFile.WriteSpecific("achs", 72, 1);
						dbFile.WriteAll();
						StartCoroutine_Auto(achChkInstance.CheckFacebookAchivements());
						achBorder.SetActive(true);
						TextMesh headText = (TextMesh) achBorder.transform.Find("Head").gameObject.GetComponent(typeof(TextMesh));
						headText.text = "A Pig In A Poke";
						TextMesh tailText = (TextMesh) achBorder.transform.Find("Tail").gameObject.GetComponent(typeof(TextMesh));
						tailText.text = "Poke a Friend";
						// The last banner left the clip reversed and the animation disabled.
						achBorder.animation.enabled = true;
						achBorder.animation["ShowFBCityAch"].speed = 1;
						achBorder.animation.Play("ShowFBCityAch");
						// The banner holds for the clip length plus one second before it reverses.
						yield return new WaitForSeconds(achBorder.animation["ShowFBCityAch"].clip.length);
						yield return new WaitForSeconds(1);
						// Sample applies the pose at time 0.5 at once, and speed -1 then plays the
						// clip backwards from there.
						achBorder.animation["ShowFBCityAch"].time = 0.5f;
						achBorder.animation.Sample();
						achBorder.animation["ShowFBCityAch"].speed = - 1;
						achBorder.animation.Play("ShowFBCityAch");
						yield return new WaitForSeconds(achBorder.animation["ShowFBCityAch"].clip.length);
						// Disabling the animation and hiding the banner leaves it as the next call
						// expects, and that call enables both again.
						achBorder.animation.enabled = false;
						achBorder.SetActive(false);
					}
				}
			}
	}
	
	public virtual IEnumerator RecommendFriendsNotInstalled()
	{
		// Uses the same numbering as the installed list, with RecommendNotInstalled as the prefix
		// and IdsNotInstalled as the source of ids.
		for (int count = fbWrapperObject.IdsNotInstalled.Count, i = 1; i <= count; i++)
			if (recommendButton.Equals("RecommendNotInstalled" + i))
			{
				string id = fbWrapperObject.IdsNotInstalled[i - 1];
				bool check = fbWrapperObject.sendRequestUnity("Check Out Jewels Of The East", true, id);
				if (check)
				{
					Array recommend = dbFile.ReadSpecific("isRec");
					int rec = RuntimeServices.UnboxInt32(recommend[0]);
					// isRec plays the part isPoked plays above, and the achs entry set here is
					// index 74.
					if (rec == 0)
					{
						dbFile.WriteSpecific("isRec", 0, 1);
						dbFile.WriteSpecific("achs", 74, 1);
						dbFile.WriteAll();
						StartCoroutine_Auto(achChkInstance.CheckFacebookAchivements());
						achBorder.SetActive(true);
						TextMesh headText = (TextMesh) achBorder.transform.Find("Head").gameObject.GetComponent(typeof(TextMesh));
						headText.text = "What's Not to Like?";
						TextMesh tailText = (TextMesh) achBorder.transform.Find("Tail").gameObject.GetComponent(typeof(TextMesh));
						tailText.text = "Recommend Jewels Of The East to a friend";
						achBorder.animation.enabled = true;
						achBorder.animation["ShowFBCityAch"].speed = 1;
						achBorder.animation.Play("ShowFBCityAch");
						yield return new WaitForSeconds(achBorder.animation["ShowFBCityAch"].clip.length);
						yield return new WaitForSeconds(1);
						achBorder.animation["ShowFBCityAch"].time = 0.5f;
						achBorder.animation.Sample();
						achBorder.animation["ShowFBCityAch"].speed = - 1;
						achBorder.animation.Play("ShowFBCityAch");
						yield return new WaitForSeconds(achBorder.animation["ShowFBCityAch"].clip.length);
						achBorder.animation.enabled = false;
						achBorder.SetActive(false);
					}
				}
			}
	}
	
	public virtual void  Main()
	{
	}
	
	public facebookCity()
	{
	}
}
