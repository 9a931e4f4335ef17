/*
 * Bridges a Unity scene to an Android-side Java helper object for social login, profile data,
 * friend requests and timeline posts. Start registers the component in the static inst field and
 * creates the Java object, and most public actions first check that the object exists and ask it
 * whether the network is available. Friend data comes in two sets, installed and not installed. A
 * public request clears that set's lists, then the single-string private methods append ids,
 * pictures and names and raise the got flags that callers poll.
 */
using UnityEngine;
using System.Collections.Generic;

public class fbWrapper : MonoBehaviour {

		/// <summary>
		/// Java-side peer object. It is null until init runs and again after dispose, which the
		/// null checks rely on.
		/// </summary>
		private AndroidJavaObject fbWrapperObj;
		/// <summary>
		/// Set in Start and cleared on quit, so other scripts can reach the wrapper through it only
		/// while this component is alive.
		/// </summary>
		public static fbWrapper inst;
		private Texture2D userProfilePicture;
		private Texture2D userFriendsProfilePicture;
		private byte[] byteArray;
		/// <summary>
		/// Each flag is raised only when its matching check method receives exactly "true". Nothing
		/// here sets them back to false, so a caller that polls them has to clear them itself.
		/// </summary>
		public bool gotFriendsProfilePictureInstalled = false;
		public bool gotFriendsProfileNameInstalled = false;
		public bool gotFriendsProfilePictureNotInstalled = false;
		public bool gotFriendsProfileNameNotInstalled = false;
		/// <summary>
		/// Set once the user's picture bytes have been loaded into userProfilePicture.
		/// </summary>
		public bool gotUserInfo = false;
		
		/// <summary>
		/// Installed set. Ids and Pics grow together in one method and Name in another, so entries
		/// line up by index only if names arrive in the same order as pictures.
		/// </summary>
		public List<Texture2D> Pics = new List<Texture2D>();
		public List<string> Name = new List<string>();
		public List<string> Score = new List<string>();
		public List<string> Ids = new List<string>();
		
		/// <summary>
		/// Same layout for the not-installed set, filled by the NotInstalled methods.
		/// </summary>
		public List<Texture2D> PicsNotInstalled = new List<Texture2D>();
		public List<string> NameNotInstalled = new List<string>();
		public List<string> ScoreNotInstalled = new List<string>();
		public List<string> IdsNotInstalled = new List<string>();

		/// <summary>
		/// Passed with the score to postToTimeline, and being public they can be set in the
		/// Inspector.
		/// </summary>
		public string name = "Jewels Of The East";
		public string caption = "Score";
		public string link = "Jewels Of The East";
		public string pictureLink = "Jewels Of The East";


		void OnApplicationQuit()
		{
				// Releases the Java object and drops the static reference, so nothing reaches a
				// disposed wrapper after quit.
				dispose ();
				fbWrapper.inst = null;
		}


		void Start ()
		{
				fbWrapper.inst = this;
				this.init("YOUR_FACEBOOK_APP_ID");	// PLACE YOUR FACEBOOK APP ID HERE
		}
		
		public void init(string fb_app_id) {
				// Disposing first means a later init call replaces the Java object with a fresh
				// one for the new app id instead of keeping the old one.
				dispose();
				if (fbWrapperObj == null) {
						fbWrapperObj = new AndroidJavaObject("com.ixritec.jote.fbWrapper", fb_app_id);
				}
		}
		
		public void dispose() {
				if (fbWrapperObj != null) {
						fbWrapperObj.Dispose();
						fbWrapperObj = null;
				}
		}
		
		public bool checkNetworkConnection()
		{	
				// This method does no null check, so init must have run first.
				if(fbWrapperObj.Call<bool>("isNetworkAvailable"))
						return true;
				else
						return false;
		}
		
		public bool loginUnity() {
				// Returns true once login has been requested, and false when there is no network.
				if(fbWrapperObj.Call<bool>("isNetworkAvailable"))
				{	
						if (fbWrapperObj != null) {
								fbWrapperObj.Call("login");
								return true;
						}	  
						fbWrapperObj.Call("toastMessage");
				}
				return false;
		}
		
		public bool logoutUnity() {
				if(fbWrapperObj != null)
				{	
						// With no network it calls toastMessage on the Java side and returns
						// false.
						if(fbWrapperObj.Call<bool>("isNetworkAvailable"))
						{	
						fbWrapperObj.Call("logout");
						return true;	
						}
						else 
						fbWrapperObj.Call("toastMessage");
				}
				return false;
		}
		
		public void getUserInfoUnity()
		{	
			if (fbWrapperObj != null && fbWrapperObj.Call<bool>("isNetworkAvailable"))
			{	
				fbWrapperObj.Call("getUserInfo");
			}
		}
				
		public void getUserProfilePicture(string userId) {
			if (fbWrapperObj != null)
			{	
					// The Java side returns the encoded image bytes directly from this call.
					byte[] pictureBytes = fbWrapperObj.Call<byte[]>("getProfilePicture",userId);
					// The 10x10 size is only a starting size. LoadImage resizes the texture to the
					// decoded image; a later picture reuses the same texture.
					if (userProfilePicture == null) userProfilePicture = new Texture2D(10,10);
					userProfilePicture.LoadImage(pictureBytes);
					gotUserInfo = true;
			}
		}
		
		public Texture2D displayUserProfilePicture()
		{
				return userProfilePicture;
		}
	
	private void getUserName(string name) {
		}
	
	private void getUserScore(string score)
	{	
		}
		
		public void getFriendsInfoInstalledUnity()
		{	
				if (fbWrapperObj != null && fbWrapperObj.Call<bool>("isNetworkAvailable"))
				{	
						// The wrapper is kept across scenes and the city asks on every visit, so each
						// request starts its lists afresh.
						clearIdsInstalled();
						clearNameInstalled();
						clearPicsInstalled();
						fbWrapperObj.Call("getFriendsInfoInstalled");		
				}
		}
		
		private void getUserFriendsProfilePictureInstalled(string friendsId) {
				// Each friend gets a new texture because every one is kept in Pics, while the
				// field only holds the latest.
				byte[] pictureBytes = fbWrapperObj.Call<byte[]>("getProfilePicture",friendsId);
				// The id and the picture are added in the same call, so Ids and Pics each gain one
				// entry per call.
				Ids.Add(friendsId);	
				userFriendsProfilePicture = new Texture2D(10,10);
				userFriendsProfilePicture.LoadImage(pictureBytes);
				Pics.Add(userFriendsProfilePicture);
		}
		
		private void getUserFriendsProfileNameInstalled(string name) {
				Name.Add(name);
		}
			
		/// <summary>
		/// Any string other than exactly "true" leaves the flag as it was.
		/// </summary>
		private void gotFriendsProfilePictureCheckInstalled(string check) {
				if(check == "true")
						gotFriendsProfilePictureInstalled = true;
		}
		
		private void gotFriendsProfileNameCheckInstalled(string check)
		{	
				if(check == "true")
						gotFriendsProfileNameInstalled = true;	
		}
		
		public void getFriendsInfoNotInstalledUnity()
		{
				if (fbWrapperObj != null && fbWrapperObj.Call<bool>("isNetworkAvailable"))
				{	
						// Same reset as the installed request, done here by clearing the lists
						// directly.
						IdsNotInstalled.Clear();
						NameNotInstalled.Clear();
						PicsNotInstalled.Clear();
						fbWrapperObj.Call("getFriendsInfoNotInstalled");
				}
		}
		
		/// <summary>
		/// Works like the installed picture method but writes into the NotInstalled lists.
		/// </summary>
		private void getUserFriendsProfilePictureNotInstalled(string friendsId) {
				byte[] pictureBytes = fbWrapperObj.Call<byte[]>("getProfilePicture",friendsId);
				IdsNotInstalled.Add(friendsId);	
				userFriendsProfilePicture = new Texture2D(10,10);
				userFriendsProfilePicture.LoadImage(pictureBytes);
				PicsNotInstalled.Add(userFriendsProfilePicture);
		}
		
		private void getUserFriendsProfileNameNotInstalled(string name) {
				NameNotInstalled.Add(name);
		}
		
		private void gotFriendsProfilePictureCheckNotInstalled(string check)
		{	
				if(check == "true")
						gotFriendsProfilePictureNotInstalled = true;
		}
		
		private void gotFriendsProfileNameCheckNotInstalled(string check)
		{	
				if(check == "true")
						gotFriendsProfileNameNotInstalled = true;
		}
		
		/// <summary>
		/// message, idCheck and id are passed unchanged to the Java sendRequest. Returns true when
		/// the request was handed over, and false when the Java object is missing or there is no
		/// network.
		/// </summary>
		public bool sendRequestUnity(string message, bool idCheck, string id)
		{	
				if(fbWrapperObj != null)
				{
						if(fbWrapperObj.Call<bool>("isNetworkAvailable"))
						{	
						fbWrapperObj.Call("sendRequest", message, idCheck, id);
				return true;
						}
						else 
						fbWrapperObj.Call("toastMessage");
				}
				return false;
		}
		
		
		/// <summary>
		/// Only the score changes per call. The other four values come from the public fields, and
		/// with no network toastMessage is called instead.
		/// </summary>
		public void postToTimelineUnity(string score) {
		 	if(fbWrapperObj != null)
				if(fbWrapperObj.Call<bool>("isNetworkAvailable"))
				{
						fbWrapperObj.Call("postToTimeline", name, caption, score, link, pictureLink);
				}
				else fbWrapperObj.Call("toastMessage");
		}
		
		/// <summary>
		/// Public so callers can empty the installed lists without making a new request.
		/// </summary>
		public void clearIdsInstalled()
		{
				Ids.Clear();
		}
		
		public void clearNameInstalled()
		{
				Name.Clear();
		}
		
		public void clearPicsInstalled()
		{
				Pics.Clear();
		}
}
