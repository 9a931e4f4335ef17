using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

public partial class facebookCity
{
	// Friend i of fbWrapper's lists goes on row i + 1 of its board ("Pic" + (i + 1) and
	// "Name" + (i + 1)), the row whose "Recommend" + (i + 1) button invites that friend.
	public virtual void  DisplayUserFriendsProfilePictureInstalled()
	{
		for (count = fbWrapperObject.Pics.Count, i = 0; i < count; i++)
		{
			myTexture = fbWrapperObject.Pics[i];
			goDisplay.transform.Find("Pic" + (i + 1)).gameObject.renderer.material.mainTexture = myTexture;
		}
	}
	
	public virtual void  DisplayUserFriendsProfileNameInstalled()
	{
		for (count = fbWrapperObject.Name.Count, i = 0; i < count; i++)
		{
			TextMesh nameText = (TextMesh) goDisplay.transform.Find("Name" + (i + 1)).gameObject.GetComponent(typeof(TextMesh));
			nameText.text = fbWrapperObject.Name[i];
		}
	}
	
	public virtual void  DisplayUserFriendsProfilePictureNotInstalled()
	{
		for (count = fbWrapperObject.PicsNotInstalled.Count, i = 0; i < count; i++)
		{
			myTexture = fbWrapperObject.PicsNotInstalled[i];
			goDisplayNotInstalled.transform.Find("Pic" + (i + 1)).gameObject.renderer.material.mainTexture = myTexture;
		}
	}
	
	public virtual void  DisplayUserFriendsProfileNameNotInstalled()
	{
		for (count = fbWrapperObject.NameNotInstalled.Count, i = 0; i < count; i++)
		{
			TextMesh nameText = (TextMesh) goDisplayNotInstalled.transform.Find("Name" + (i + 1)).gameObject.GetComponent(typeof(TextMesh));
			nameText.text = fbWrapperObject.NameNotInstalled[i];
		}
	}
}
