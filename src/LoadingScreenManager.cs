using UnityEngine;

/// <summary>
/// Scene changes that go through the loading screen.
/// </summary>
[System.Serializable]
public class LoadingScreenManager : MonoBehaviour
{
	//***LoadScene Start***//
	public static void LoadScene(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
	//***LoadScene End***//
}
