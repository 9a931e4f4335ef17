/*
 * Runs a store screen: the player drags to scroll along z, and taps on colliders leave for the
 * menu, start an in-app purchase through iabWrapper, or trade one saved currency for another.
 * Start hides the pop-up, waits until the file component reports fileReady, and caches the current
 * currencies in currCurr. TradeSomething checks and decrements that cache and writes the change to
 * the file. A trade opens a pop-up through PlayAnim(23); popUpBool then stops scrolling and limits
 * taps to the pop-up buttons, which close it through PlayAnim(31) or PlayAnim(32). The Add methods
 * write a parsed purchase amount into both the current and lifetime records.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;
using System;

[System.Serializable]
public class storeDisplay : UnityEngine.MonoBehaviour
{
 public fileReadWrite dbFile;
 /// <summary>
 /// Local copy of the stored current currencies, taken once in Start. Slot 3 is AxM and slot 4 is
 /// gems, the same mapping the stats screen uses.
 /// </summary>
 public UnityScript.Lang.Array currCurr;
 public UnityEngine.TextMesh goname;
 /// <summary>
 /// Name of the collider hit by the last tap; PlayAnim(23) passes it to ActivatePop to choose which
 /// pop-up child to show.
 /// </summary>
 public string objectName1;
 public sceneManager sceneManagerInstance;
 public stateMaintainMusicScript stateMaintainScripMusicInstance;
 public UnityEngine.GameObject popUp;
 public UnityEngine.GameObject tradeSuccGO;
 public UnityEngine.GameObject tradeFailedGem;
 public UnityEngine.GameObject tradeFailedAxm;
 /// <summary>
 /// True while a trade pop-up is open; it stops scrolling and routes taps only to the pop-up
 /// buttons.
 /// </summary>
 public bool popUpBool;
 public bool buying;
 public UnityEngine.Vector3 mousePositionXYZ;
 public bool doit;
 /// <summary>
 /// Result of the last supplies, food or gold trade; ActivatePop uses it to pick the success or the
 /// failure child.
 /// </summary>
 public bool tradeSuccessful;
 public UnityEngine.GameObject backGO;
 public iabWrapper iabWrapperObject;
 public  storeDisplay()
{
	    currCurr = new UnityScript.Lang.Array();
}
 public virtual void Awake(){
UnityEngine.GameObject fileManager = UnityEngine.GameObject.Find("FileManager");
iabWrapperObject = ((iabWrapper)(fileManager.GetComponent(typeof(iabWrapper))));
dbFile = ((fileReadWrite)(fileManager.GetComponent(typeof(fileReadWrite))));
sceneManagerInstance = ((sceneManager)(fileManager.GetComponent(typeof(sceneManager))));
stateMaintainScripMusicInstance = ((stateMaintainMusicScript)(fileManager.GetComponent(typeof(stateMaintainMusicScript))));
popUp = UnityEngine.GameObject.Find("PopUp");
tradeSuccGO = popUp.transform.Find("TradeSucc").gameObject;
tradeFailedGem = popUp.transform.Find("GemFailed").gameObject;
tradeFailedAxm = popUp.transform.Find("AxmFailed").gameObject;
// Hidden while a pop-up is open and shown again by DeactivatePop.
backGO = this.gameObject.transform.Find("backStore").gameObject;
}
 public virtual IEnumerator Start(){
this.gameObject.transform.position = new UnityEngine.Vector3(0, 15, -24);
// The scroll step in Update is multiplied by Time.deltaTime, which stays zero while timeScale is
// 0.
UnityEngine.Time.timeScale = 1;
tradeSuccGO.SetActive(false);
tradeFailedGem.SetActive(false);
tradeFailedAxm.SetActive(false);
popUp.SetActive(false);
// Waits one frame at a time until fileReady is set, so currCurr is read only after the file
// component has loaded.
if ((!dbFile.fileReady))
{
     for (;;)
{
	yield return  typeof(UnityEngine.WaitForEndOfFrame);
     if ((dbFile.fileReady))
{
	    break;
}
}
}
	    currCurr = dbFile.ReadSpecific("currCurr");
}
 public virtual void Update()
{
	 // Scrolling works like the stats screen but within -109 to -9, and not at all while a pop-up
	 // is open; the clamps below still run either way.
	 if ((doit && !popUpBool))
{
	 if ((UnityEngine.Input.mousePosition.y > mousePositionXYZ.y))
{
	 if ((this.gameObject.transform.position.z >= -109))
{
		 float newZ;
				 // Step size is the absolute pointer height × deltaTime × 0.25; for example, y 400
				 // at 0.02 s moves 2 units.
				 newZ = (this.gameObject.transform.position.z - ((UnityEngine.Input.mousePosition.y * UnityEngine.Time.deltaTime) * 0.25f));
				 UnityEngine.Vector3 pos;
				 pos = this.gameObject.transform.position;
				 pos.z = newZ;
				 this.gameObject.transform.position = pos;
}
}
else{
    if ((UnityEngine.Input.mousePosition.y < mousePositionXYZ.y))
{
	 if ((this.gameObject.transform.position.z <= -9))
{
		 float newZ;
				 newZ = (this.gameObject.transform.position.z + ((UnityEngine.Input.mousePosition.y * UnityEngine.Time.deltaTime) * 0.25f));
				 UnityEngine.Vector3 pos;
				 pos = this.gameObject.transform.position;
				 pos.z = newZ;
				 this.gameObject.transform.position = pos;
}
}
}
}
if ((UnityEngine.Input.GetMouseButtonUp(0)))
{
     mousePositionXYZ.y = UnityEngine.Input.mousePosition.y;
doit = false;
}
// Clamping runs every frame, so z ends each frame between -109 and -9.
if ((this.gameObject.transform.position.z > -9))
{
UnityEngine.Vector3 topPos;
topPos = this.gameObject.transform.position;
topPos.z = -9;
this.gameObject.transform.position = topPos;
}
if ((this.gameObject.transform.position.z < -109))
{
UnityEngine.Vector3 bottomPos;
bottomPos = this.gameObject.transform.position;
bottomPos.z = -109;
this.gameObject.transform.position = bottomPos;
}
// A press that hits a collider within 100 units counts as a button tap. Only a press that hits
// nothing starts a drag, so a drag must begin on empty space.
if ((UnityEngine.Input.GetMouseButtonDown(0)))
{
	 UnityEngine.RaycastHit hit;
 UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
 if ((UnityEngine.Physics.Raycast(ray, out hit, 100f)))
{
	 objectName1 = hit.collider.gameObject.name;
 // backStore loads the menu scene whether or not a pop-up is open.
 if ((objectName1 == "backStore"))
{
	 UnityEngine.Application.LoadLevel("MenuScene");
}
 // With a pop-up open, only these three buttons respond. BuyAxm and BuyGems close it with
 // PlayAnim(31), which also resets the scroll position; TradeSuccButton uses 32, which keeps the
 // position.
 if ((popUpBool))
{
	 if ((objectName1 == "BuyAxm"))
{
	 PlaySound();
 popUpBool = false;
 backGO.SetActive(false);
 PlayAnim(31);
}
 if ((objectName1 == "BuyGems"))
{
	 PlaySound();
 popUpBool = false;
 backGO.SetActive(false);
 PlayAnim(31);
}
 if ((objectName1 == "TradeSuccButton"))
{
	 PlaySound();
 popUpBool = false;
 backGO.SetActive(false);
 PlayAnim(32);
}
}
else{
   // Otherwise, taps are routed by the first four characters of the name: BuyGems30 gives BuyG and
   // goes to BuyGems, and TradeFood gives Trad. Names of four characters or fewer are ignored.
   if ((objectName1.Length > 4))
{
	 string prefix = objectName1.Substring(0, 4);
 if ((prefix == "BuyG"))
{
	 buying = true;
 BuyGems(objectName1);
}
else{
   if ((prefix == "BuyA"))
{
	 buying = true;
 BuyAxM(objectName1);
}
else{
   if ((prefix == "Trad"))
{
	 buying = true;
 TradeSomething(objectName1);
}
}
}
}
}
}
else{
   mousePositionXYZ.y = UnityEngine.Input.mousePosition.y;
 doit = true;
}
}
}
 /// <summary>
 /// Only codes 23, 31 and 32 do anything. Code 23 narrows the camera to size 20 and far plane 40
 /// and opens the pop-up for objectName1; codes 31 and 32 restore size 40 and far plane 100 and
 /// close it. This object must carry a Camera component.
 /// </summary>
 public virtual   void PlayAnim(int playing)
{
	 if ((((playing == 31)) || ((playing == 32))))
{
	 this.gameObject.camera.orthographicSize = 40;
 this.gameObject.camera.farClipPlane = 100;
 DeactivatePop();
 if ((playing == 31))
{
	 this.gameObject.transform.position = new UnityEngine.Vector3(0, 15, -28);
}
}
if ((playing == 23))
{
	 this.gameObject.camera.orthographicSize = 20;
 this.gameObject.camera.farClipPlane = 40;
 ActivatePop(objectName1);
}
}
 /// <summary>
 /// TradeGiftBox reaches here only when no gem was available, so it always shows the gem failure
 /// child. For any other name, only the pop-up frame becomes active.
 /// </summary>
 public virtual   void ActivatePop(string objName)
{
	 popUp.SetActive(true);
if ((objName == "TradeGiftBox"))
{
	 tradeFailedGem.SetActive(true);
}
if ((((((objName == "TradeSupplies")) || ((objName == "TradeFood")))) || ((objName == "TradeGold"))))
{
	 if ((tradeSuccessful))
{
	 tradeSuccGO.SetActive(true);
}
else{
   tradeFailedAxm.SetActive(true);
}
}
}
 /// <summary>
 /// Hides all three result children as well as the frame, so the next ActivatePop starts with none
 /// of them showing.
 /// </summary>
 public virtual   void DeactivatePop()
{
	 tradeSuccGO.SetActive(false);
 tradeFailedGem.SetActive(false);
 tradeFailedAxm.SetActive(false);
 popUp.SetActive(false);
 backGO.SetActive(true);
}
 /// <summary>
 /// popUpBool is set before any branch runs. Supplies, food and gold each cost 100 from slot 3 and
 /// grant 200 to slot 0, 2 or 1 respectively.
 /// </summary>
 public virtual   void TradeSomething(string objName)
{
	 int amount = 0;
 popUpBool = true;
 if ((objName == "TradeGiftBox"))
{
	 PlaySound();
 amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(currCurr[4]);
 // Spending one gem from slot 4 sets the store as sceneManager's previous scene and saves before
 // giftBoxScene loads; with no gem, the failure pop-up opens instead.
 if ((amount >= 1))
{
	 amount--;
 currCurr[4] = amount;
 sceneManagerInstance.prevScene = "StoreMenuScene";
 dbFile.WriteSpecific("currCurr", 4, -1);
 dbFile.WriteAll();
 UnityEngine.Application.LoadLevel("giftBoxScene");
}
else{
   backGO.SetActive(false);
 PlayAnim(23);
}
}
 if ((objName == "TradeSupplies"))
{
	 PlaySound();
 amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(currCurr[3]);
 backGO.SetActive(false);
 // With 250 in slot 3, the cache drops to 150, and the file writes are given -100 and 200 as
 // values, not the new totals. Below 100, the failure pop-up opens and nothing is saved.
 if ((amount >= 100))
{
	 amount -= 100;
 currCurr[3] = amount;
 tradeSuccessful = true;
 PlayAnim(23);
 dbFile.WriteSpecific("currCurr", 3, -100);
 dbFile.WriteSpecific("currCurr", 0, 200);
 dbFile.WriteAll();
}
else{
   tradeSuccessful = false;
 PlayAnim(23);
}
}
 if ((objName == "TradeFood"))
{
	 PlaySound();
 amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(currCurr[3]);
 backGO.SetActive(false);
 if ((amount >= 100))
{
	 amount -= 100;
 currCurr[3] = amount;
 tradeSuccessful = true;
 PlayAnim(23);
 dbFile.WriteSpecific("currCurr", 3, -100);
 dbFile.WriteSpecific("currCurr", 2, 200);
 dbFile.WriteAll();
}
else{
   tradeSuccessful = false;
 PlayAnim(23);
}
}
 if ((objName == "TradeGold"))
{
	 PlaySound();
 amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(currCurr[3]);
 backGO.SetActive(false);
 if ((amount >= 100))
{
	 amount -= 100;
 currCurr[3] = amount;
 tradeSuccessful = true;
 PlayAnim(23);
 dbFile.WriteSpecific("currCurr", 3, -100);
 dbFile.WriteSpecific("currCurr", 1, 200);
 dbFile.WriteAll();
}
else{
   tradeSuccessful = false;
 PlayAnim(23);
}
}
}
 /// <summary>
 /// Matches the exact object name against four iabWrapper purchase calls; any other name starting
 /// with BuyG does nothing, not even play the sound.
 /// </summary>
 public virtual   void BuyGems(string objName)
{
	 if ((objName == "BuyGems5"))
{
	 PlaySound();
 iabWrapperObject.BuyGems5();
}
 if ((objName == "BuyGems30"))
{
	 PlaySound();
 iabWrapperObject.BuyGems30();
}
 if ((objName == "BuyGems70"))
{
	 PlaySound();
 iabWrapperObject.BuyGems70();
}
 if ((objName == "BuyGems150"))
{
	 PlaySound();
 iabWrapperObject.BuyGems150();
}
}
 /// <summary>
 /// Same matching as BuyGems, for the four AxM packages.
 /// </summary>
 public virtual   void BuyAxM(string objName)
{
	 if ((objName == "BuyAxM5000"))
{
	 PlaySound();
 iabWrapperObject.BuyAxM5000();
}
 if ((objName == "BuyAxM50000"))
{
	 PlaySound();
 iabWrapperObject.BuyAxM50000();
}
 if ((objName == "BuyAxM250000"))
{
	 PlaySound();
 iabWrapperObject.BuyAxM250000();
}
 if ((objName == "BuyAxM500000"))
{
	 PlaySound();
 iabWrapperObject.BuyAxM500000();
}
}
 /// <summary>
 /// Stops the buy sound when the music state's sound field equals 1, and plays it for any other
 /// value.
 /// </summary>
 public virtual   void PlaySound()
{
	 if ((stateMaintainScripMusicInstance.sound == 1))
{
	 sceneManagerInstance.soundBuy.Stop();
}
else{
   sceneManagerInstance.soundBuy.Play();
}
}
 /// <summary>
 /// If parsing throws, amount stays 0 and that zero is still written. The value goes to slot 3 of
 /// both currCurr and lifeCurr in the file, then everything is saved; the local currCurr cache is
 /// not changed.
 /// </summary>
 public virtual   void AddAxm5000(string axm)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(axm);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 3, amount);
 dbFile.WriteSpecific("lifeCurr", 3, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddAxm5000; the written value comes from the string, not from the number in the
 /// method name.
 /// </summary>
 public virtual   void AddAxm50000(string axm)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(axm);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 3, amount);
 dbFile.WriteSpecific("lifeCurr", 3, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddAxm5000, writing slot 3 of both records.
 /// </summary>
 public virtual   void AddAxm250000(string axm)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(axm);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 3, amount);
 dbFile.WriteSpecific("lifeCurr", 3, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddAxm5000, writing slot 3 of both records.
 /// </summary>
 public virtual   void AddAxm500000(string axm)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(axm);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 3, amount);
 dbFile.WriteSpecific("lifeCurr", 3, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as the AxM methods, but writes slot 4 of both currCurr and lifeCurr.
 /// </summary>
 public virtual   void AddGems5(string gems)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(gems);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 4, amount);
 dbFile.WriteSpecific("lifeCurr", 4, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddGems5, writing slot 4 of both records.
 /// </summary>
 public virtual   void AddGems30(string gems)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(gems);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 4, amount);
 dbFile.WriteSpecific("lifeCurr", 4, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddGems5, writing slot 4 of both records.
 /// </summary>
 public virtual   void AddGems70(string gems)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(gems);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 4, amount);
 dbFile.WriteSpecific("lifeCurr", 4, amount);
 dbFile.WriteAll();
}
 /// <summary>
 /// Same steps as AddGems5, writing slot 4 of both records.
 /// </summary>
 public virtual   void AddGems150(string gems)
{
	 int amount = 0;
 try
{
	 amount = UnityScript.Lang.UnityBuiltins.parseInt(gems);
}
 catch (System.Exception)
{
}
 dbFile.WriteSpecific("currCurr", 4, amount);
 dbFile.WriteSpecific("lifeCurr", 4, amount);
 dbFile.WriteAll();
}
 public virtual   void UpdateCurrText(string someStr)
{
}
}
