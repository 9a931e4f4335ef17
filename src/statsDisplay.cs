/*
 * Loads saved progress through the fileReadWrite component, packs it into one fourteen-slot
 * summary array, and writes that array into pairs of TextMesh labels and an era picture. The
 * player can then drag vertically to scroll the object along z. Awake finds every label by scene
 * object name. Start then runs GetStatsFromFile, ShowStats, ShowStatsOnScene and LoadEraPic in
 * that order, because the last two index statsValueArr, which only ShowStats fills. After that,
 * Update only handles scrolling and keeps z between -147 and 0.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System;

[System.Serializable]
public class statsDisplay : UnityEngine.MonoBehaviour
{
 /// <summary>
 /// Only y is used: the pointer's screen height when the button last went down or up, compared each
 /// frame to choose the scroll direction.
 /// </summary>
 public UnityEngine.Vector3 mousePositionXYZ;
 /// <summary>
 /// True from a mouse press until release; while true, Update moves the object along z.
 /// </summary>
 public bool doit;
 public int[] lifeCurrArr;
 public int[] currCurrArr;
 public int epoch;
 /// <summary>
 /// One entry per building; bldCnt counts the entries above zero, so 0 or a negative value counts
 /// as not built.
 /// </summary>
 public int[] bldArr;
 public int bldCnt;
 /// <summary>
 /// One entry per level; lvlComp counts the entries above zero.
 /// </summary>
 public int[] lvlCompArr;
 public int lvlComp;
 public UnityScript.Lang.Array trophyArr;
 public int trophyCnt;
 /// <summary>
 /// Summary filled by ShowStats: slots 0-4 take lifeCurrArr, 5-9 currCurrArr, 10 bldCnt, 11
 /// lvlComp, 12 epoch and 13 trophyCnt. It stays empty until ShowStats runs, so the display methods
 /// must come after it.
 /// </summary>
 public UnityScript.Lang.Array statsValueArr;
 public fileReadWrite dbFile;
 public UnityEngine.TextMesh epochText;
 public UnityEngine.TextMesh lvlCompText;
 public UnityEngine.TextMesh currAxM;
 public UnityEngine.TextMesh currGold;
 public UnityEngine.TextMesh currFood;
 public UnityEngine.TextMesh currSupp;
 public UnityEngine.TextMesh currGem;
 public UnityEngine.TextMesh lifeAxM;
 public UnityEngine.TextMesh lifeGold;
 public UnityEngine.TextMesh lifeFood;
 public UnityEngine.TextMesh lifeSupp;
 public UnityEngine.TextMesh lifeGem;
 public UnityEngine.TextMesh trophy;
 public UnityEngine.TextMesh building;
 /// <summary>
 /// Each label with a 2 suffix receives the same value as its unsuffixed partner in
 /// ShowStatsOnScene.
 /// </summary>
 public UnityEngine.TextMesh epochText2;
 public UnityEngine.TextMesh lvlCompText2;
 public UnityEngine.TextMesh currAxM2;
 public UnityEngine.TextMesh currGold2;
 public UnityEngine.TextMesh currFood2;
 public UnityEngine.TextMesh currSupp2;
 public UnityEngine.TextMesh currGem2;
 public UnityEngine.TextMesh lifeAxM2;
 public UnityEngine.TextMesh lifeGold2;
 public UnityEngine.TextMesh lifeFood2;
 public UnityEngine.TextMesh lifeSupp2;
 public UnityEngine.TextMesh lifeGem2;
 public UnityEngine.TextMesh trophy2;
 public UnityEngine.TextMesh building2;
 public  statsDisplay()
{
	    lifeCurrArr = new int[5];
   currCurrArr = new int[5];
   bldArr = new int[25];
   lvlCompArr = new int[100];
   trophyArr = new UnityScript.Lang.Array();
   statsValueArr = new UnityScript.Lang.Array();
}
 /// <summary>
 /// GameObject.Find looks up top-level objects by name, and transform.Find looks up children.
 /// GameObject.Find returns null for a missing or inactive object, so a renamed or disabled object
 /// makes the following GetComponent call throw.
 /// </summary>
 public virtual void Awake(){
dbFile = ((fileReadWrite)(UnityEngine.GameObject.Find("FileManager").GetComponent(typeof(fileReadWrite))));
epochText = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("EpochText").GetComponent(typeof(UnityEngine.TextMesh))));
epochText2 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("EpochText2").GetComponent(typeof(UnityEngine.TextMesh))));
lvlCompText = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("LevelsCompleteText").GetComponent(typeof(UnityEngine.TextMesh))));
lvlCompText2 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("LevelsCompleteText2").GetComponent(typeof(UnityEngine.TextMesh))));
// The search runs only under this group, so the current and lifetime groups can both use child
// names such as TextAxM.
UnityEngine.GameObject currentGOs = UnityEngine.GameObject.Find("CurrentCurrencyGOs");
currAxM = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextAxM").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currGold = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextGold").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currFood = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextFood").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currSupp = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextSupp").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currGem = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextGem").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currAxM2 = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextAxM2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currGold2 = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextGold2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currFood2 = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextFood2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currSupp2 = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextSupp2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
currGem2 = ((UnityEngine.TextMesh)(currentGOs.transform.Find("TextGem2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
UnityEngine.GameObject lifetimeGOs = UnityEngine.GameObject.Find("LifetimeCurrencyGOs");
lifeAxM = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextAxM").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeGold = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextGold").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeFood = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextFood").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeSupp = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextSupp").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeGem = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextGem").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeAxM2 = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextAxM2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeGold2 = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextGold2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeFood2 = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextFood2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeSupp2 = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextSupp2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
lifeGem2 = ((UnityEngine.TextMesh)(lifetimeGOs.transform.Find("TextGem2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
trophy = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("TrophyGO").transform.Find("TextTrophy").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
trophy2 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("TrophyGO").transform.Find("TextTrophy2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
building = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("BuildingsGO").transform.Find("TextBuilding").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
building2 = ((UnityEngine.TextMesh)(UnityEngine.GameObject.Find("BuildingsGO").transform.Find("TextBuilding2").gameObject.GetComponent(typeof(UnityEngine.TextMesh))));
}
 public virtual void Start(){
// Fixed starting position; its z of -25.8 lies inside the 0 to -147 range that Update enforces.
this.gameObject.transform.position = new UnityEngine.Vector3(0, 7.754489f, -25.8f);
GetStatsFromFile();
ShowStats();
ShowStatsOnScene();
LoadEraPic();
}
 public virtual   void ShowStatsOnScene()
{
	    // Labels read the summary slots, not the source arrays, so a changed count or currency
	    // shows only after ShowStats rebuilds the summary.
	    epochText.text = "Era : " + statsValueArr[12].ToString();
   epochText2.text = "Era : " + statsValueArr[12].ToString();
   lvlCompText.text = "Levels Completed : " + statsValueArr[11].ToString();
   lvlCompText2.text = "Levels Completed : " + statsValueArr[11].ToString();
   // Current currencies map by slot: supplies 5, gold 6, food 7, AxM 8, gems 9. The lifetime block
   // below uses the same order in slots 0 to 4.
   currAxM.text = statsValueArr[8].ToString();
   currGold.text = statsValueArr[6].ToString();
   currFood.text = statsValueArr[7].ToString();
   currSupp.text = statsValueArr[5].ToString();
   currGem.text = statsValueArr[9].ToString();
   currAxM2.text = statsValueArr[8].ToString();
   currGold2.text = statsValueArr[6].ToString();
   currFood2.text = statsValueArr[7].ToString();
   currSupp2.text = statsValueArr[5].ToString();
   currGem2.text = statsValueArr[9].ToString();
   lifeAxM.text = statsValueArr[3].ToString();
   lifeGold.text = statsValueArr[1].ToString();
   lifeFood.text = statsValueArr[2].ToString();
   lifeSupp.text = statsValueArr[0].ToString();
   lifeGem.text = statsValueArr[4].ToString();
   lifeAxM2.text = statsValueArr[3].ToString();
   lifeGold2.text = statsValueArr[1].ToString();
   lifeFood2.text = statsValueArr[2].ToString();
   lifeSupp2.text = statsValueArr[0].ToString();
   lifeGem2.text = statsValueArr[4].ToString();
   trophy.text = statsValueArr[13].ToString();
   trophy2.text = statsValueArr[13].ToString();
   building.text = statsValueArr[10].ToString();
   building2.text = statsValueArr[10].ToString();
}
 public virtual   void GetStatsFromFile()
{
	    // ToBuiltin turns the untyped stored array into an int[]. ShowStats later reads five
	    // entries from each currency array, so a shorter stored array makes it throw an index
	    // error.
	    lifeCurrArr = ((int[])(dbFile.ReadSpecific("lifeCurr").ToBuiltin(typeof(int))));
   currCurrArr = ((int[])(dbFile.ReadSpecific("currCurr").ToBuiltin(typeof(int))));
   UnityScript.Lang.Array epochData = dbFile.ReadSpecific("epoch");
   // Only the first element of the epoch record is used.
   epoch = (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(epochData[0]));
   bldArr = ((int[])(dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int))));
   // The counters are not reset before counting, so each call adds to the totals left by the
   // previous call; Start calls this once.
   for (int bldIndex = 0; (bldIndex < bldArr.Length); bldIndex++)
{
		int bldValue;
bldValue = bldArr[bldIndex];
// For example, bldArr {3, 0, 1, 0} adds 2 to bldCnt.
if ((bldValue > 0))
{
	 bldCnt++;
}
}
   lvlCompArr = ((int[])(dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int))));
   for (int lvlIndex = 0; (lvlIndex < lvlCompArr.Length); lvlIndex++)
{
		int lvlValue;
lvlValue = lvlCompArr[lvlIndex];
if ((lvlValue > 0))
{
	 lvlComp++;
}
}
   UnityScript.Lang.Array epochData2 = dbFile.ReadSpecific("epoch");
   epoch = (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(epochData2[0]));
   trophyArr = dbFile.ReadSpecific("trophy");
   int trophyValue;
   trophyValue = 0;
   // Trophy entries stay boxed in the UnityScript array, so each one is unboxed to int before the
   // greater-than-zero test.
   for (int trophyIndex = 0; (trophyIndex < (this.trophyArr).length); trophyIndex++)
{
			trophyValue = Boo.Lang.Runtime.RuntimeServices.UnboxInt32((this.trophyArr)[trophyIndex]);
   if ((trophyValue > 0))
{
	 trophyCnt++;
}
	  }
}
 public virtual   void ShowStats()
{
	 // Builds a fresh array in fixed slot order. For example, lifeCurrArr {10, 20, 30, 40, 50}
	 // fills slots 0 to 4 in that order, and bldCnt lands in slot 10.
	 statsValueArr = new int[] {lifeCurrArr[0], lifeCurrArr[1], lifeCurrArr[2], lifeCurrArr[3], lifeCurrArr[4], currCurrArr[0], currCurrArr[1], currCurrArr[2], currCurrArr[3], currCurrArr[4], bldCnt, lvlComp, epoch, trophyCnt};
}
 public virtual void Update()
{
	     // Pressing records the pointer height as the reference point and starts a drag; no
	     // raycast is made here.
	     if (UnityEngine.Input.GetMouseButtonDown(0))
{
		 mousePositionXYZ.y = UnityEngine.Input.mousePosition.y;
doit = true;
}
if ((doit))
{
  // The press height sets the direction, but the step uses the absolute pointer height. With the
  // pointer at y 400 and a 0.02 s frame, z changes by 400 × 0.02 × 0.25 = 2 units that frame.
  if ((UnityEngine.Input.mousePosition.y > mousePositionXYZ.y))
{
	 // The bound is checked before moving, so one step can pass -147; the clamp at the end of
	 // Update pulls z back.
	 if ((this.gameObject.transform.position.z >= -147))
{
		 float newZ;
				 newZ = this.gameObject.transform.position.z - ((UnityEngine.Input.mousePosition.y * UnityEngine.Time.deltaTime) * 0.25f);
				 UnityEngine.Vector3 pos;
				 pos = this.gameObject.transform.position;
				 pos.z = newZ;
				 this.gameObject.transform.position = pos;
}
}
else{
    // A pointer below the press height moves z toward 0; at equal heights the object stays still.
    if ((UnityEngine.Input.mousePosition.y < mousePositionXYZ.y))
{
	 if ((this.gameObject.transform.position.z <= 0))
{
		 float newZ;
				 newZ = this.gameObject.transform.position.z + ((UnityEngine.Input.mousePosition.y * UnityEngine.Time.deltaTime) * 0.25f);
				 UnityEngine.Vector3 pos;
				 pos = this.gameObject.transform.position;
				 pos.z = newZ;
				 this.gameObject.transform.position = pos;
}
}
}
}
// Releasing resets the reference height and ends the drag.
if ((UnityEngine.Input.GetMouseButtonUp(0)))
{
     mousePositionXYZ.y = UnityEngine.Input.mousePosition.y;
doit = false;
}
// Clamping runs every frame, drag or not, so z ends each frame between -147 and 0.
if ((this.gameObject.transform.position.z > 0))
{
UnityEngine.Vector3 topPos;
topPos = this.gameObject.transform.position;
topPos.z = 0;
this.gameObject.transform.position = topPos;
}
if ((this.gameObject.transform.position.z < -147))
{
UnityEngine.Vector3 bottomPos;
bottomPos = this.gameObject.transform.position;
bottomPos.z = -147;
this.gameObject.transform.position = bottomPos;
}
}
 public virtual   void LoadEraPic()
{
	    // EraPic must be a child of a top-level EraFrame object and must have a renderer.
	    UnityEngine.GameObject eraPic = UnityEngine.GameObject.Find("EraFrame").transform.Find("EraPic").gameObject;
   // The path comes from the era slot; for example, era 3 gives SkyBoxes/skyEpoch3Render.
   // Resources.Load returns null when no such texture exists, and the material then gets no main
   // texture.
   UnityEngine.Texture2D eraTexture = UnityEngine.Resources.Load("SkyBoxes/skyEpoch" + statsValueArr[12].ToString() + "Render", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
   eraPic.renderer.material.mainTexture = eraTexture;
}
}
