using System.Collections.Generic;
using UnityEngine;

public partial class facebookCity
{
	// Friend i of fbWrapper's lists goes on row i + 1 of its board ("Pic" + (i + 1) and
	// "Name" + (i + 1)), the row whose "Recommend" + (i + 1) button invites that friend.
	public virtual void  DisplayUserFriendsProfilePictureInstalled()
	{
		DisplayPictures(fbWrapperObject.Pics, goDisplay);
	}
	
	public virtual void  DisplayUserFriendsProfileNameInstalled()
	{
		DisplayNames(fbWrapperObject.Name, goDisplay);
	}
	
	public virtual void  DisplayUserFriendsProfilePictureNotInstalled()
	{
		DisplayPictures(fbWrapperObject.PicsNotInstalled, goDisplayNotInstalled);
	}
	
	public virtual void  DisplayUserFriendsProfileNameNotInstalled()
	{
		DisplayNames(fbWrapperObject.NameNotInstalled, goDisplayNotInstalled);
	}
	
	public virtual void  DisplayPictures(List<Texture2D> pictures, GameObject board)
	{
		for (count = pictures.Count, i = 0; i < count; i++)
		{
			myTexture = pictures[i];
			board.transform.Find("Pic" + (i + 1)).gameObject.renderer.material.mainTexture = myTexture;
		}
	}
	
	public virtual void  DisplayNames(List<string> names, GameObject board)
	{
		for (count = names.Count, i = 0; i < count; i++)
		{
			TextMesh nameText = (TextMesh) board.transform.Find("Name" + (i + 1)).gameObject.GetComponent(typeof(TextMesh));
			nameText.text = names[i];
		}
	}
}
