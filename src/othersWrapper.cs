/*
 * Creates an Android-side Java helper in Start and lets other scripts ask it, through inst, to
 * start an activity for a package name.
 */
using UnityEngine;

public class othersWrapper : MonoBehaviour {

		private AndroidJavaObject othersWrapperObj;
		public static othersWrapper inst;

		void Start()
		{	
				inst = this;
				this.init();
		}
		
		public void init() {
				if (othersWrapperObj == null) {
						othersWrapperObj = new AndroidJavaObject("com.ixritec.jote.othersWrapper");
				}
		}
		
		public void startActivity(string packageName)
		     {	
				// This call does no null check, so init must have run first.
				othersWrapperObj.Call ("startActivity", packageName);
		}
		
		// Update is called once per frame
		void Update () {
	
		}
}
