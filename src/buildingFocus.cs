/*
 * Steps a camera through fixed viewpoints of 25 buildings plus one extra Taj Mahal view. Start
 * runs InitValues to fill four arrays whose entries line up by index (name, position, Euler
 * rotation, field of view), then frames building 0. Each frame Update reads the mouse buttons:
 * left moves to the next building, right to the previous one, and middle jumps to the Taj Mahal
 * view. FocusBuilding and FocusTajMahal both write position, rotation and field of view to this
 * object's transform and camera.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[ System.Serializable ]
public class buildingFocus : MonoBehaviour
{
	
	public  Array bldNames	=	new Array();
	public  Array camPos	=	new Array();
	public  Array camRot	=	new Array();
	public  Array camFOV	=	new Array();

	public	Vector3 tajPos;
	public	Vector3 tajRot;
	public	float tajFOV;

	/// <summary>
	/// Index of the building currently framed. Update keeps it in 0..24, which are exactly the
	/// valid indexes of the 25-entry arrays.
	/// </summary>
	public  int count;	
	
	public	virtual	IEnumerator Start()
	{	
		yield return StartCoroutine(InitValues());
		FocusBuilding(0); // initial Hut way.
	}
	
	public	virtual	void Update()
	{

		// A left click at 24 does nothing, so the view stops at the last building instead of
		// wrapping; for example, count 23 becomes 24 and frames the Fountain.
		if(Input.GetMouseButtonDown(0) && count < 24)
		{
			count = count + 1;
			FocusBuilding(count);
		}
	
		if(Input.GetMouseButtonDown(1) && count > 0)
		{
			count = count - 1;
			FocusBuilding(count);
		}		
		// A middle click leaves count unchanged, so the next left or right click continues from
		// the building shown before the jump.
		if(Input.GetMouseButtonDown(2))
		{
			FocusTajMahal();
		}
	}
	
	public	virtual	void FocusBuilding(int i)
	{
		
		// The Array elements are boxed, so each cast must match the stored type: Vector3 for
		// position and rotation, float for field of view.
		Vector3 pos = (Vector3)camPos[i];
		Vector3 rot = (Vector3)camRot[i];
		float fov   = (float)camFOV[i];
		
		gameObject.transform.position = pos;		
		// Stored rotations are Euler angles in degrees and are converted to a quaternion here.
		gameObject.transform.rotation = Quaternion.Euler(rot);
		gameObject.camera.fieldOfView = fov;
	}

	public	virtual	void FocusTajMahal()
	{
		Vector3 pos = tajPos;
		Vector3 rot = tajRot;
		float fov   = tajFOV;
		
		gameObject.transform.position = pos;		
		gameObject.transform.rotation = Quaternion.Euler(rot);
		gameObject.camera.fieldOfView = fov;
	}
	
	public	virtual	IEnumerator InitValues()
	{
		tajPos = new Vector3(-123.8878f, 33.92635f, 28);
		tajRot = new Vector3(30, 90, 0);
		tajFOV = 30.28125f;
		
		// All four arrays must keep 25 entries in the same order; index 0 is Hut and index 24 is
		// Fountain.
		bldNames 		=	new string[] {"Hut", "Field", "PashupatiTemple", "SawMill" ,
		 				 "TheGreatBath", "QutubMinar", "GoldenTemple", "Mine", "Granary" ,
						 "Claypit", "Redfort", "Smithy", "Well" , "Townsquare" ,
						 "Pottery", "JamaMasjid", "Quarry" , "Tavern" , "School",
						 "Windmill", "GatewayofIndia", "Market", "Boats", "Lighthouse", "Fountain"};
		camPos	 		=	new Vector3[] {new Vector3(23.75751f, -0.7928054f, 31.7159f), new Vector3(20.16677f, 0.4104362f, 41.50141f), new Vector3(-40.96967f, 14.50254f, -78.45609f), new Vector3(9.277367f, 8.175028f, -72.30786f),
							new Vector3(-90.52036f, 9.368776f, 87.67126f), new Vector3(-91.33446f, 3.725756f, -20.20554f), new Vector3(-67.25195f, 19.14622f, 98.60629f), new Vector3(28.34155f, 17.48773f, -1.957245f), new Vector3(17.19721f, -2.333425f, 26.75141f),
							new Vector3(14.23704f, 29.4778f, 88.79142f), new Vector3(-86.59568f, 21.08687f, -52.4265f), new Vector3(-3.983613f, 3.967287f, 17.76958f), new Vector3(19.86773f, 6.688988f, 21.56869f), new Vector3(-54.51651f, 15.89197f, 31.36923f),
							new Vector3(-20.16391f, 0.3921155f, 90.10047f), new Vector3(-78.23374f, 25.47969f, -15.72028f), new Vector3(15.75642f, 23.94157f, 88.17453f), new Vector3(19.98573f, 14.84402f, 71.93159f), new Vector3(-118.833f, 5.108042f, 20.83372f),
							new Vector3(7.982507f, 6.922854f, -5.618043f), new Vector3(-60.82233f, 10.81855f, 82.74123f), new Vector3(-98.19456f, 2.45874f, -14.15549f), new Vector3(-20, 9, 103), new Vector3(17, 18, 60), new Vector3(-90, 9, 29)};
	
		camRot			=	new Vector3[] {new Vector3(25.54221f, 132.4692f, 0.0001068115f), new Vector3(39.51862f, 178.8374f, -0.6782379f), new Vector3(20.45256f, 119.3422f, 0.1674042f), new Vector3(30.04724f, 51.05077f, 0.0003662109f),
							 new Vector3(25.54225f, -26.75771f, 0), new Vector3(-5.136398f, 151.7086f, 0.0004577637f), new Vector3(23.49997f, 251.478f, 1.022293f), new Vector3(40.82451f, 134.1951f, 4.314194f), new Vector3(4.106369f, 32.72247f, -0.3451385f),
							 new Vector3(70.74849f, 48.19828f, -0.002502441f), new Vector3(20.90117f, 180.2102f, 0.0001678467f), new Vector3(19.12085f, 146.7408f, -1.563629f), new Vector3(26.0578f, 51.98254f, 0.0008544922f),
							 new Vector3(30.18309f, 90, 0), new Vector3(13.68192f, 103.033f, 0.001266479f), new Vector3(28.97984f, 114.8933f, 0.0008239746f), new Vector3(40, 90, 0), new Vector3(31.38628f, 265.1228f, 0.0005493164f), new Vector3(20, 180, 0),
							 new Vector3(20.90114f, 81.03141f, 0.0007324219f), new Vector3(17, 5, 0), new Vector3(14, 90, 0), new Vector3(30, 260, 0), new Vector3(0.6f, 343, 0), new Vector3(31, 272, 0)};
							 
		camFOV			=	new float[] {50, 50, 40, 40, 40, 37.7625f, 27.45144f, 27.45144f, 27, 27, 33.5f, 26.68718f, 17.20043f, 32.933f, 17.22977f, 39.40953f, 31.30532f, 
							 27.98407f, 25.26306f, 25.26306f, 25.26306f, 25, 25, 38, 23.82842f};
		
		// Everything is assigned before the first yield, so the arrays are already filled when
		// StartCoroutine(InitValues()) returns.
		yield break;
	}
	
}
