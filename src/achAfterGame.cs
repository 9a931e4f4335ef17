using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

/// <summary>
/// The AchAfterGame scene (on its "Main Camera", beside achGame): runs the city and achievement
/// scene checks, shows the achievements queued during the level on achGame's banner, one after
/// another, empties the queue and goes on to the city.
/// </summary>
[System.Serializable]
public class achAfterGame : MonoBehaviour
{
	public achChk achChkInstance;
	public achGame achGameInstance;

	//***Awake Start***//
	public virtual void Awake()
	{
		achChkInstance = (achChk)GameObject.Find("FileManager").GetComponent(typeof(achChk));
		achGameInstance = (achGame)gameObject.GetComponent(typeof(achGame));
	}
	//***Awake End***//

	//***Start Start***//
	public virtual IEnumerator Start()
	{
		// By the time the checks are done achGame's Start has filled its titles.
		yield return StartCoroutine(achChkInstance.CheckInCityAndAchScene());
		for (int i = 0; i < achChkInstance.showAfterGame.length; i++)
		{
			achGameInstance.achName.text = (string)achGameInstance.titleArr[RuntimeServices.UnboxInt32(achChkInstance.showAfterGame[i])];
			achGameInstance.achGO.animation.Play("achShow");
			yield return new WaitForSeconds(achGameInstance.achGO.animation["achShow"].clip.length);
			yield return new WaitForSeconds(2);
		}
		achChkInstance.showAfterGame.Clear();
		Application.LoadLevel("cityScene");
	}
	//***Start End***//
}
