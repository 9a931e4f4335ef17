/*
 * Gives Unity in-app purchase actions by forwarding each call by name to an Android-side Java
 * helper created in Start from a public key. Each Buy method, RestoreTransaction and JOTEPremium
 * does nothing until that helper exists. None of them returns a value, so the outcome of a
 * purchase is not reported through this class.
 */
using UnityEngine;

/// <summary>
/// Iab wrapper.
/// </summary>


public class iabWrapper : MonoBehaviour {

		/// <summary>
		/// Set in Start so other scripts can reach this component statically.
		/// </summary>
		public static iabWrapper instiab;
		private AndroidJavaObject iabWrapperObj;
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{	
			instiab = this;
			this.initiab("YOUR_BASE64_ENCODED_PUBLIC_KEY");
		}
    
		public void initiab(string base64EncodedPublicKey) {
				// A second call keeps the existing helper, so only the first key passed takes
				// effect.
				if (iabWrapperObj == null) {
						iabWrapperObj = new AndroidJavaObject("com.ixritec.jote.iabWrapper", base64EncodedPublicKey);
				}
		}
    
		public void BuyAxM5000() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyAxM5000");
				}
		}
		
		public void BuyAxM50000() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyAxM50000");
				}
		}
		
		public void BuyAxM250000() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyAxM250000");
				}
		}
		
		public void BuyAxM500000() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyAxM500000");
				}
		}
		
		public void BuyGems5() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyGems5");
				}
		}
		
		public void BuyGems30() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyGems30");
				}
		}
		
		public void BuyGems70() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyGems70");
				}
		}
		
		public void BuyGems150() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("BuyGems150");
				}
		}
		
		public void RestoreTransaction() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("RestoreTransaction");
				}
		}
		
		public void JOTEPremium() {
				if (iabWrapperObj != null) {
						iabWrapperObj.Call ("JOTEPremium");
				}
		}
    
		// Update is called once per frame
		void Update () {
	
		}
}
