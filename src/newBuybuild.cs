using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class newBuybuild : MonoBehaviour {

/// <summary>
/// Filled in Awake from components on the FileManager object. The music component's sound flag
/// picks the click behaviour used before the button actions: 1 stops
/// sceneManagerInstance.audioSound1, any other value plays it.
/// </summary>
public sceneManager sceneManagerInstance;
public stateMaintainMusicScript stateMaintainScripMusicInstance;

/// <summary>
/// Achievement banner under EpochMenuCamera. The purchase coroutines fill its Head and Tail text
/// meshes and play its showEpochAch clip forward and then backward; Start hides it.
/// </summary>
public GameObject epochAch;

public Texture2D build;
public Texture2D fb;
public Texture2D poke;
public Texture2D cameraSwitch;
/// <summary>
/// Replaced in Start with a texture from Resources that matches the scene chosen in whatToLoad.
/// </summary>
public Texture2D nextLevel;

/// <summary>
/// Set in Start. The next-level button loads MainGameScene or MainMenuScene when it holds those
/// names, and MenuScene for anything else.
/// </summary>
public string whatToLoad;

public Texture2D tutorialTexture;
public achChk achChkInstance;

public GameObject tempGO;

/// <summary>
/// Shared loop counter: Purchased, ToBuildTajMahal and FinishBoardToDisplay assign it, and
/// ShowTimerUnderConst reads it as an index, so its value at the time of that call matters.
/// </summary>
public int i = 0;
public int j = 0;

public GameObject TajMahalGO;

/// <summary>
/// Per-slot board objects, found by a base name plus the slot number (axmGO7, BuyButton7 and so
/// on). UnderConstruction, UnderConstructionUpg and FindAndStoreGO overwrite them, and the board
/// layout methods act on whichever slot was found last.
/// </summary>
GameObject axmGO;
GameObject suppGO;
GameObject goldGO;
GameObject foodGO;
GameObject gemGO;
GameObject timeGO;
GameObject buyBldButton;
GameObject buyInstaButton;
GameObject buyPlansButton;
GameObject buyUpgButton;

GameObject cancelButton;

GameObject parentButton;

TextMesh axmText;
TextMesh foodText;
TextMesh goldText;
TextMesh suppText;
TextMesh gemText;
TextMesh timeText;
TextMesh buyText;
TextMesh cancelText;

/// <summary>
/// Text objects for the cached slot's cost, time, gem and heading labels; a cost label turns red
/// when the matching currency is short.
/// </summary>
GameObject axmTextGO;
GameObject foodTextGO;
GameObject goldTextGO;
GameObject suppTextGO;
GameObject timeTextGO;
GameObject gemTextGO;
GameObject headTextGO;

/// <summary>
/// objectName holds the collider name from the last mouse-up hit in Update, and GetCurrVals also
/// overwrites it with the chosen building name.
/// </summary>
public string objectName;
public string bldClickOn;

public bool clicked;

public bool ticktock = false;

public int x;
public fileReadWrite dbFile;

/// <summary>
/// Epoch number, read from slot 0 of the store's epoch array. The code treats epochs as 1 to 5,
/// each covering five building slots and two upgrade slots.
/// </summary>
public int currEpch;
public Array fsgPowerArray = new Array();

/// <summary>
/// Currencies by index, as Start writes them to the HUD: 0 supp, 1 gold, 2 food, 3 axm, 4 gem.
/// </summary>
public int[] currCurr = new int[5];

/// <summary>
/// Building costs per slot, filled by BuildingPrices. GetCostOfBld packs sBC, gBC, fBC and axmBC in
/// that order, matching currCurr indices 0 to 3, and gemBC is the instant-finish price.
/// </summary>
public int[] sBC = new int[25];
public int[] gBC = new int[25];
public int[] fBC = new int[25];
public int[] axmBC = new int[25];
public int[] gemBC = new int[25];

/// <summary>
/// Upgrade costs per upgrade slot (0 to 9); gemUC is the instant-finish price.
/// </summary>
public int[] sUC = new int[10];
public int[] gUC = new int[10];
public int[] fUC = new int[10];
public int[] gemUC = new int[10];

public Array bldNames = new Array();
/// <summary>
/// Maps a building slot to its upgrade slot, or to -1 when the building has none.
/// </summary>
public int[] doesBldHaveUpg = new int[25];

public int bldupgrade = 0;

/// <summary>
/// Purchase flags from the store: 1 means bought and 0 means not. blds and schemas are indexed by
/// building slot, upgrades by upgrade slot.
/// </summary>
public int[] blds = new int[25];
public int[] schemas = new int[25];
public int[] upgrades = new int[10];

public Array rewardForBldArr = new Array();
public Array rewardForUpgArr = new Array();

/// <summary>
/// Filled by GetCurrVals. returnResCost is supp, gold, food, axm for the chosen slot, and
/// returnBldState is {schema bought, building bought}, which ShowCertainBoard uses to pick a board.
/// </summary>
public int[] returnResCost = new int[4];
public int[] returnBldState = new int[2];

/// <summary>
/// Times are whole seconds counted from timeSinceZero. bldTime is the build duration, bldConst the
/// start time from the store, and bldFinTime their sum, or 0 when the slot was never started.
/// rewardGivenBld marks slots whose reward was paid.
/// </summary>
public int[] bldTime = new int[25];
public int[] bldConst = new int[25];
public int[] bldFinTime = new int[25];
public int[] rewardGivenBld = new int[25];

/// <summary>
/// Upgrade counterparts of the building timing arrays, indexed by upgrade slot.
/// </summary>
public int[] upgTime = new int[10];
public int[] upgConst = new int[10];
public int[] upgFinTime = new int[10];
public int[] rewardGivenUpg = new int[10];

/// <summary>
/// Set in Start. Elapsed seconds are (DateTime.Now.Ticks - timeSinceZero) / 10000000, since one
/// tick is 100 nanoseconds; the start and finish times this class writes use that same scale.
/// </summary>
public long timeSinceZero;

/// <summary>
/// Frame-time accumulator for the three-second poll in Update.
/// </summary>
public float cdt=0;

public swapType swapTypeInstance;
public CitySmoothFollow CitySmoothFollowInstance;
public Fpc FpcInstance;

public SmoothLookAt SmoothLookAtInstance;

public buildingFocus buildingFocusInstance;

public buildingMainMenu buildingMainMenuInstance;

public bool desktop;

/// <summary>
/// True while a city camera is in use and false while the building menu camera (index 1) is up.
/// OnGUI shows the camera, poke and share buttons only when it is true.
/// </summary>
public bool switchScene = true;

public int count;

public Vector3 initpos;
public Quaternion initrot;

/// <summary>
/// inFPC records which city view the build button returns to: true for first-person camera 0 with
/// the twin joysticks, false for camera 3 with LeftJoystick2.
/// </summary>
public bool inTPC;
public bool inFPC;

/// <summary>
/// True while the building menu camera is up. Update then handles mouse-up hits on menu objects;
/// when it is false, mouse-down hits go to CheckWhichBoard instead.
/// </summary>
public bool nowMove;

/// <summary>
/// Name and slot of the building the board currently offers; getIndexOfBuildThis turns the name
/// into the slot.
/// </summary>
public string buildThis;
public int buildThisIndex;

/// <summary>
/// Countdown in seconds for the construction or upgrade on show. Update lowers it while startTime
/// is true and puts its floor into seconds for display.
/// </summary>
public float timer=30;
public int seconds;

public bool startTime;

public string sub;

public Array buildingsGO = new Array();

/// <summary>
/// Index 1 to 5 of the epoch object the menu camera looks at. prelookAt keeps the previous value so
/// that EpochCameraLookAt can roll back an out-of-range step.
/// </summary>
public int lookAt = 1;
public int prelookAt = 1;

/// <summary>
/// True while FocusCamera (index 2) shows one building; Update then treats a click as a request to
/// leave that view.
/// </summary>
public bool focusCamera;

/// <summary>
/// Built in Awake from camera1 to camera5, so SelectCamera index 0 is Main Camera, 1
/// EpochMenuCamera, 2 FocusCamera, 3 ThirdPersonCamera and 4 PokeCamera.
/// </summary>
public GameObject[] cameras;

public GameObject camera1;
public GameObject camera2;
public GameObject camera3;
public GameObject camera4;
public GameObject camera5;
public GameObject camera6;

public GameObject curraxmText;
public GameObject currfoodText;
public GameObject currsuppText;
public GameObject currgoldText;
public GameObject currgemText;

/// <summary>
/// Scratch reference to the purr object of the slot being handled.
/// </summary>
public GameObject purrBld;

/// <summary>
/// Filled in Start in slot order, so list index equals building slot.
/// </summary>
public Array purrGO = new Array();

/// <summary>
/// Filled by HideRewards in slot order. An entry is null when no bldrewardN or upgrewardN object
/// exists, and the show and hide helpers skip those entries.
/// </summary>
public Array BldRewardGO = new Array();
public Array UpgRewardGO = new Array();

/// <summary>
/// Level completion flags. Only the run of nonzero entries from index 0 counts as completed levels.
/// </summary>
public int[] lvlCompArr = new int[100];

/// <summary>
/// Result of ToBuildTajMahal: true when none of the five checked arrays holds a zero.
/// </summary>
public bool TajMahal = true;

public int counter;

/// <summary>
/// Set when an upgrade countdown is shown. FinallySaveAllGO uses it to swap the building reward for
/// the upgrade reward and then clears it.
/// </summary>
public bool toUpgrade;

/// <summary>
/// Set by WhichBuildingToBuild once all 25 building flags are set and upgrade slots 8 and 9 are
/// bought; RepeatThis then stops offering a board.
/// </summary>
public bool allCompleted;

public GameObject tutorialGO;

public GameObject tutorialText1;
public GameObject tutorialText2;

public GameObject tutorialLeft;
public GameObject tutorialRight;

/// <summary>
/// Set once the "Now Go To" tutorial board is shown after an instant purchase. It keeps the board
/// prompts in ShowCertainBoard from reappearing until a click in the focus view clears it.
/// </summary>
public bool gotoBoolean;
/// <summary>
/// Lets OnGUI draw the tutorial window, which is drawn only while the firstrun preference is 0 and
/// the previous scene was mainGameScene.
/// </summary>
public bool guiTutorial;

public bool tappedONLeft;
public bool tappedONRight;

/// <summary>
/// Position, text and background of the first-run tutorial window. Awake, the button handlers and
/// the Invoke chain move it from step to step.
/// </summary>
public Rect windowPos = new Rect(60, 70, 300, 50);
public string windowText="Lets Build A City!";
public Texture2D rightWindowTexture;
public Texture2D leftWindowTexture;


/// <summary>
/// Set by the first pass in Purchased. True lets the second pass look at upgrades; false means a
/// building countdown was already shown.
/// </summary>
public bool nowRepeat;

/// <summary>
/// True while an end-of-game board is shown; OnGUI draws nothing then.
/// </summary>
public bool gameComp;

/// <summary>
/// Unity calls this for GUI events. GUI.Button returns true on the event that completes a click, so
/// each if-block below is one button's action.
/// </summary>
public virtual void OnGUI() {
if(!gameComp){
  // The camera, poke and share buttons exist only while switchScene is true, so they are hidden
  // while the building menu is up.
  if (switchScene == true){
  // Toggles between the two city views, using desktop as the current mode: false means the
  // overhead camera 3 is active, and the press switches to first-person camera 0.
  if (GUI.Button(new Rect(20,20,50,50),cameraSwitch,GUIStyle.none)){
  
  

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

    // The first-person setup enables LeftJoystick, RightJoystick and both joystick textures and
    // disables LeftJoystick2. The overhead setup below is the reverse, except that the
    // LeftJoystick texture stays on in both.
    if(desktop == false){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = true;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = true;

    inFPC = true;
    SelectCamera(0);
    desktop = true;

    // First-run tutorial step. Invoke calls ChangeToRight after 5 seconds, and that method in turn
    // schedules ChangeToPoke.
    if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene"){
      tutorialTexture = leftWindowTexture;
      windowPos = new Rect(300, Screen.height - 100, 250, 50);
      windowText = " Move Forward & Back ";
      guiTutorial = true;
      Invoke("ChangeToRight",5);
    }

    }else if(desktop == true){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = true;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;

    inFPC = false;
    SelectCamera(3);
    desktop = false;

    }

  }
  // Poke button: forces first-person camera 0 and moves the LookAt object to a fixed pose. desktop
  // becomes true, so the next camera-switch press goes to the overhead view.
  if(GUI.Button(new Rect(Screen.width-140,20,50,50),poke,GUIStyle.none)){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();
  
  SelectCamera(0);
    CitySmoothFollowInstance.height = 0;
    CitySmoothFollowInstance.distance = 5;

    GameObject.Find("LookAt").transform.position = new Vector3(0, 10, 130);
    GameObject.Find("LookAt").transform.rotation = Quaternion.Euler(0, 45, 0);


    inFPC = true;
    desktop = true;

    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = true;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = true;

    
    if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene"){
      tutorialTexture = rightWindowTexture;
      windowPos = new Rect(Screen.width - 300, 70, 250, 50);
      windowText = " Recommend to Friends! ";
    }



  }
  // Share button: the same view change as the poke button, with a different LookAt pose and the
  // last tutorial text.
  if(GUI.Button(new Rect(Screen.width-70,20,50,50),fb,GUIStyle.none)){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();
  
  SelectCamera(0);
    CitySmoothFollowInstance.height = 0;
    CitySmoothFollowInstance.distance = 5;

    GameObject.Find("LookAt").transform.position = new Vector3(8.50f, 10, -92);
    GameObject.Find("LookAt").transform.rotation = Quaternion.Euler(0, 135, 0);


    inFPC = true;
    desktop = true;

    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = true;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = true;

    
    if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene"){
      tutorialTexture = leftWindowTexture;
      windowPos = new Rect(Screen.width/2 + 50, 70, 250, 50);
      windowText = "Great!! Start Next Level!";
    }



  }
}


// Build button with three cases: close the focus view back to the menu camera, open the menu from
// a city view, or leave the menu for the city view that inFPC names.
if (GUI.Button(new Rect(90,20,50,50),build,GUIStyle.none)){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

  // Leaving the focus view returns to menu camera 1. The tutorial text is set here, but OnGUI
  // draws it only under the first-run condition.
  if(focusCamera == true){
    SelectCamera(1);
    focusCamera = false;
      tutorialTexture = leftWindowTexture;
      windowPos = new Rect(120, 70, 250, 50);
      windowText = "Return To The City";
      guiTutorial = true;
  }else if(inFPC == true){
    // Opening the menu disables all five joystick components, so touches go to the menu raycasts
    // in Update; nowMove set to true routes those hits.
    if(switchScene == true){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;
    guiTutorial = false;
    SelectCamera(1);
    switchScene = false;
    nowMove = true;
    }else if(switchScene == false){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = true;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = true;
    // Back to first-person: the joysticks are re-enabled and the tutorial window may show again.
    guiTutorial = true;
    SelectCamera(0);
    switchScene = true;
    nowMove = false;
    }
  }else if(inFPC == false){
    // The same menu toggle for the overhead case; leaving the menu restores LeftJoystick2 and
    // camera 3.
    if(switchScene == true){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;
    guiTutorial = false;
    SelectCamera(1);
    switchScene = false;
    nowMove = true;
    }else if(switchScene == false){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = true;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;
    SelectCamera(3);
    switchScene = true;
    guiTutorial = true;

    // First-run hint pointing at the camera-switch button.
    if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene"){
      windowPos = new Rect(55, 70, 250, 50);
      windowText = " Change Camera View ";
      guiTutorial = true;
    }

    nowMove = false;
    }
  }

}

// Next-level button; Start chose whatToLoad and the icon.
if(GUI.Button(new Rect(Screen.width/2 - 50,20,100,50),nextLevel,GUIStyle.none)){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

// Before leaving for MainGameScene, the store is flushed with WriteAll, the sg preference is set
// to 0 and saved, and swapTypeInstance.savedGame is synced to it.
if(whatToLoad == "MainGameScene"){

  dbFile.WriteAll();
  PlayerPrefs.SetInt("sg",0);
  PlayerPrefs.Save();   
  swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");

  // Setting firstrun to 1 here ends the tutorial branches on later loads, since they test for
  // firstrun == 0.
  if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene")
  PlayerPrefs.SetInt("firstrun",1);

  Application.LoadLevel("MainGameScene");
}else if(whatToLoad == "MainMenuScene"){
  Application.LoadLevel("MainMenuScene");
}else{
  Application.LoadLevel("MenuScene");
}
}

// Draws the tutorial background texture, then a window with ID 0 and no style over the same
// rectangle, so that DoMyWindow can print the text.
if(PlayerPrefs.GetInt("firstrun") == 0 && guiTutorial == true && sceneManagerInstance.prevScene == "mainGameScene"){

 GUI.DrawTexture(windowPos, tutorialTexture);
 Rect r = GUI.Window(0, windowPos, DoMyWindow,"",GUIStyle.none);
}

}//if gameComp
}//on gui


/// <summary>
/// Window callback: the label rectangle is relative to the window, and the text is drawn in black.
/// </summary>
public virtual void DoMyWindow(int windowID) {
 GUI.color = Color.black;
 GUI.Label(new Rect(60, 13, 300, 40), windowText);

}

/// <summary>
/// Second first-run step, run by Invoke from the camera-switch button; it schedules ChangeToPoke
/// five seconds later.
/// </summary>
public virtual void ChangeToRight(){
      tutorialTexture = rightWindowTexture;
      windowPos = new Rect(Screen.width - 550, Screen.height - 100, 250, 50);
      windowText = " Look Up, Down & Rotate ";
      guiTutorial = true;
      Invoke("ChangeToPoke",5);
}

/// <summary>
/// Last step of the chain. guiTutorial is left as it was, so the window stays visible if it already
/// was.
/// </summary>
public virtual void ChangeToPoke(){
      tutorialTexture = rightWindowTexture;
      windowPos = new Rect(Screen.width - 350, 70, 250, 50);
      windowText = " Poke your Friends! ";
}

/// <summary>
/// Caches scene objects and components by name. GameObject.Find returns only active objects, so the
/// Tutorial object is found before it is deactivated and is reached through tutorialGO afterwards.
/// </summary>
public virtual void Awake()
{   
camera1 = GameObject.Find("Main Camera");
camera2 = GameObject.Find("EpochMenuCamera");
camera3 = GameObject.Find("FocusCamera");
camera4 = GameObject.Find("ThirdPersonCamera");
camera5 = GameObject.Find("PokeCamera");

epochAch = GameObject.Find("EpochMenuCamera").transform.Find("EpochCameraAch1").gameObject;
// The order here fixes the SelectCamera indices.
cameras = new GameObject[]{camera1, camera2, camera3,camera4,camera5};

curraxmText = GameObject.Find("curraxmText");
currfoodText = GameObject.Find("currfoodText");
currsuppText = GameObject.Find("currsuppText");
currgoldText = GameObject.Find("currgoldText");
currgemText = GameObject.Find("currgemText");

tutorialGO = GameObject.Find("Tutorial");
tutorialText1 =  GameObject.Find("Tutorialtext1");
tutorialText2 =  GameObject.Find("Tutorialtext2");
tutorialGO.SetActive(false);
gotoBoolean = false;

TajMahalGO = GameObject.Find("TajMahal");

// The store, scene manager, achievement checker, music state and swap component are all read from
// this one object.
GameObject fileManager = GameObject.Find("FileManager");
stateMaintainScripMusicInstance = fileManager.GetComponent(typeof(stateMaintainMusicScript))as stateMaintainMusicScript;
achChkInstance = fileManager.GetComponent(typeof(achChk)) as achChk;
sceneManagerInstance = fileManager.GetComponent(typeof(sceneManager)) as sceneManager;

dbFile = fileManager.GetComponent(typeof(fileReadWrite))as fileReadWrite;
swapTypeInstance = fileManager.GetComponent(typeof(swapType))as swapType;

buildingMainMenuInstance = this.gameObject.GetComponent(typeof(buildingMainMenu))as buildingMainMenu;

SmoothLookAtInstance = camera2.GetComponent(typeof(SmoothLookAt))as SmoothLookAt;

buildingFocusInstance = GameObject.Find("FocusCamera").GetComponent(typeof(buildingFocus))as buildingFocus;


((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = true;
((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;
// Awake leaves the overhead joystick set on; Start then selects camera 3 and sets desktop to
// false.
desktop = true;

// Both components sit on Main Camera; the poke and share buttons adjust CitySmoothFollowInstance.
CitySmoothFollowInstance = camera1.GetComponent(typeof(CitySmoothFollow))as CitySmoothFollow;
FpcInstance = camera1.GetComponent(typeof(Fpc))as Fpc;

// Opening tutorial text for a first run that came from mainGameScene.
if(PlayerPrefs.GetInt("firstrun") == 0 && sceneManagerInstance.prevScene == "mainGameScene"){

      tutorialTexture = leftWindowTexture;
      windowPos = new Rect(120, 70, 250, 50);
      windowText = "Lets Build The City!";
      guiTutorial = true;
}

}

/// <summary>
/// Activates the camera at index and deactivates the rest; an index outside 0 to 4 leaves all five
/// off.
/// </summary>
public virtual void SelectCamera(int index) {
 for(int i = 0; i < cameras.Length; i++) {
 if(i == index)
 cameras[i].camera.active = true;
 else
cameras[i].camera.active = false;
 }
}

/// <summary>
/// Unity runs an IEnumerator Start as a coroutine, so this method can wait for the store before
/// loading state.
/// </summary>
public virtual IEnumerator Start () {

      epochAch.SetActive(false);
      inFPC = false;
      SelectCamera(3);
      desktop = false;

      // Read before the fileReady wait below, to pick the next-level target.
      lvlCompArr = (int[])dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int));

      // Counts leading completed levels: flags 1,1,1,0,1 give 3, because the loop stops at the
      // first 0.
      int levelsCompleted = 0;
      for(int lvl = 0; lvl < lvlCompArr.Length; lvl++){
              if(lvlCompArr[lvl] == 0){
              break;
              }
              levelsCompleted++;
      }

      // Branch order matters: non-premium with 15 or more levels goes to the main menu first, even
      // when gameContinue is set. Example: premium, coming from mainGameScene with 42 levels,
      // loads MainGameScene; premium from another scene with gameContinue false falls to the last
      // case and loads MenuScene.
      if(sceneManagerInstance.isPremium == false && levelsCompleted >= 15){
        nextLevel = Resources.Load("NewGame", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MainMenuScene";
      }else if(sceneManagerInstance.prevScene == "mainGameScene" && sceneManagerInstance.isPremium == true && levelsCompleted < 100){
        nextLevel = Resources.Load("NextLevelIcon", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MainGameScene";
      }else if(sceneManagerInstance.prevScene == "mainGameScene" && sceneManagerInstance.isPremium == true && levelsCompleted >= 100){
        nextLevel = Resources.Load("NewGame", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MainMenuScene";
      }else if(sceneManagerInstance.gameContinue == true){
        nextLevel = Resources.Load("NextLevelIcon", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MainGameScene";
      }else if(sceneManagerInstance.isPremium == false && levelsCompleted < 15 && sceneManagerInstance.prevScene == "mainGameScene"){
        nextLevel = Resources.Load("NextLevelIcon", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MainGameScene";
      }else{
        nextLevel = Resources.Load("Poke", typeof(Texture2D)) as Texture2D;
        whatToLoad = "MenuScene";
      }

           // Yields one frame at a time until the store reports ready; the reads below depend on
           // it.
           while((dbFile.fileReady) == false){ yield return new WaitForEndOfFrame();}

           // ToBuildTajMahal also runs FinishBoardToDisplay, which can show an end board and set
           // gameComp before the rest of Start runs.
           lookAt = checkCurrEpoch();
           EpochCameraLookAt();
           ToBuildTajMahal();

      // The same load as GetValsFromDB, done inline here.
      Array epochArr = dbFile.ReadSpecific("epoch");
      currEpch = (int)epochArr[0];

      fsgPowerArray = dbFile.ReadSpecific("fsgPowerArray");

      blds = (int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
      schemas = (int[])dbFile.ReadSpecific("schemaArr").ToBuiltin(typeof(int));
      upgrades = (int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
      currCurr = (int[])dbFile.ReadSpecific("currCurr").ToBuiltin(typeof(int));

      bldConst = (int[])dbFile.ReadSpecific("bConst").ToBuiltin(typeof(int));
      upgConst = (int[])dbFile.ReadSpecific("uConst").ToBuiltin(typeof(int));
      
      rewardGivenBld = (int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));
      rewardGivenUpg = (int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));


      // Durations in seconds by slot: slot 0 takes 30 s and slot 24 takes 14400 s (4 hours);
      // upgrades take 300 to 14400 s.
      upgTime = new int[]{300,450,900,1200,3600,5400,9000,10800,12600,14400};

      bldTime = new int[]{30,60,120,180,300,360,480,600,720,900,1200,1500,1800,2700,3600,5400,6300,7200,8100,9000,10800,11700,12600,13500,14400};

      
      // Finish time is start plus duration: bldConst[3] = 1000 gives bldFinTime[3] = 1000 + 180 =
      // 1180. A start of 0 marks a slot never started and yields 0, which IsBuildingFinished
      // treats as unfinished and CheckIfAnythingIsReady skips.
      for(var j = 0; j < bldTime.Length; j++)
      {
      int cst = bldConst[j];

      if(cst != 0)
      bldFinTime[j] = bldConst[j]+bldTime[j];
      else
      bldFinTime[j] = 0;
      }

      // Upgrades use the same rule with upgConst and upgTime.
      for(var k = 0; k < upgTime.Length; k++)
      {
      int cst2 = upgConst[k];

      if(cst2 != 0)
      upgFinTime[k] = upgConst[k]+upgTime[k];
      else
      upgFinTime[k] = 0;
      }


     ((TextMesh)currsuppText.GetComponent(typeof(TextMesh))).text = currCurr[0].ToString();
     ((TextMesh)currgoldText.GetComponent(typeof(TextMesh))).text = currCurr[1].ToString();
     ((TextMesh)currfoodText.GetComponent(typeof(TextMesh))).text = currCurr[2].ToString();
     ((TextMesh)curraxmText.GetComponent(typeof(TextMesh))).text = currCurr[3].ToString();
     ((TextMesh)currgemText.GetComponent(typeof(TextMesh))).text = currCurr[4].ToString();

      GameObject TempGO;

      // Head objects must be gathered while they are still active, and before Purchased reads
      // buildingsGO by slot.
      CatchAllHeadGO();

      // Costs, names and the upgrade map must be in place before Purchased and RepeatThis use
      // them; BuildingPrices completes inside this StartCoroutine call without waiting a frame.
      yield return StartCoroutine(BuildingPrices());

      // Fixes the zero point for elapsed seconds. The timers and the start times written by this
      // class are measured from it, so it has to be set before Purchased.
      timeSinceZero = (long)6.349389e+17f;

      // purr0 to purr24 are found, added in slot order and hidden; Purchased reveals the ones
      // whose rewards were paid.
      for (int i = 0; i < 25; i++){
      TempGO = GameObject.Find("purr"+i);
      purrGO.Push(TempGO);
      TempGO.SetActive(false);}

      // Fills BldRewardGO and UpgRewardGO, which Purchased indexes through the reward helpers.
      HideRewards();

      Purchased();
}

/// <summary>
/// Returns the stored epoch without touching currEpch.
/// </summary>
public virtual int checkCurrEpoch() {
Array epochArr = dbFile.ReadSpecific("epoch");
return ((int)epochArr[0]);
}

/// <summary>
/// Points the menu camera's SmoothLookAt at epoch1 to epoch5. Out of range, lookAt falls back to
/// prelookAt: at 5 a right step sets prelookAt to 5 and lookAt to 6, and this resets lookAt to 5.
/// </summary>
public virtual void EpochCameraLookAt()
{
       if(lookAt > 0 && lookAt <= 5)
       SmoothLookAtInstance.target =  GameObject.Find("epoch"+lookAt).transform;
       else
       lookAt = prelookAt;
}

/// <summary>
/// Picks the starting board from the stored flags in two passes over the 25 slots: the first pass
/// handles buildings and the second handles upgrades.
/// </summary>
public virtual void Purchased() {

// First pass in slot order. A built and rewarded slot shows its purr and reward, and the loop goes
// on. An unbuilt slot stops the pass with nowRepeat true. A built slot still awaiting its reward
// shows that building's countdown and stops the pass with nowRepeat false.
for(i = 0; i < 25; i++){
int tempBld = 0;
int tempRpwGvnBld=0;

purrBld = (GameObject)purrGO[i];
tempBld = blds[i];
tempRpwGvnBld = rewardGivenBld[i];

if(tempBld == 0){
purrBld.SetActive(false);
nowRepeat = true;
break;
}else if(tempBld == 1){

if(tempRpwGvnBld == 0){
// buildThisIndex and the field i both equal the slot here, which ShowTimerUnderConst relies on.
buildThisIndex = i;
UnderConstruction(i);
nowRepeat = false;
break;
}else if(tempRpwGvnBld == 1){
purrBld.SetActive(true);
ShowBldReward(i);
nowRepeat = true;
}
}

}

// Second pass over slots that have an upgrade (-1 is skipped). An unbought upgrade hands off to
// RepeatThis to choose a board. A bought but unrewarded one shows its countdown. A rewarded one
// shows the purr and swaps the building reward for the upgrade reward.
if(nowRepeat == true){
for(i=0;i<25;i++){
buildThisIndex = i;

purrBld = (GameObject)purrGO[i];
// bldupgrade is a field, and ShowUpgTimer reads it for the countdown of this same slot.
bldupgrade = DoesBldHaveUpgrade(buildThisIndex);

if(bldupgrade>-1){
int tempRg = rewardGivenUpg[bldupgrade];

if(upgrades[bldupgrade] == 0){
StartCoroutine(RepeatThis());
break;
}else if(upgrades[bldupgrade] == 1)
{
  if(tempRg == 0){
  purrBld.SetActive(false);
  UnderConstructionUpg(i);
  ShowUpgTimer();
  break;
  }else if(tempRg == 1){
  purrBld.SetActive(true);
  HideBldReward(i);
  ShowUpgReward(i);
  }

}

}
}
}

}


/// <summary>
/// Reveals the slot's Head object and caches its board objects by name suffix. Unlike
/// UnderConstruction it shows nothing else, so Purchased follows it with ShowUpgTimer.
/// </summary>
public virtual void UnderConstructionUpg(int bldIndex) {

  GameObject TempGO;
    TempGO = (GameObject)buildingsGO[bldIndex];
    TempGO.SetActive(true);

    axmTextGO = GameObject.Find("axmText"+bldIndex);
    foodTextGO = GameObject.Find("foodText"+bldIndex);
    goldTextGO = GameObject.Find("goldText"+bldIndex);
    suppTextGO = GameObject.Find("suppText"+bldIndex);
    timeTextGO = GameObject.Find("timeText"+bldIndex);
    gemTextGO = GameObject.Find("gemText"+bldIndex);
    headTextGO = GameObject.Find("headText"+bldIndex);

    buyBldButton = GameObject.Find("BuildButtonText" + bldIndex);
    buyInstaButton = GameObject.Find("InstantButtonText" + bldIndex);
    buyPlansButton = GameObject.Find("BuyButtonText" + bldIndex);
    buyUpgButton = GameObject.Find("UpgradeButtonText" + bldIndex);
    parentButton = GameObject.Find("BuyButton"+bldIndex);

    axmGO = GameObject.Find("axmGO"+bldIndex);
    goldGO = GameObject.Find("goldGO"+bldIndex);
    suppGO = GameObject.Find("suppGO"+bldIndex);
    timeGO = GameObject.Find("timeGO"+bldIndex);
    foodGO = GameObject.Find("foodGO"+bldIndex);
    gemGO = GameObject.Find("gemGO"+bldIndex);
}


/// <summary>
/// Shows the instant-finish board for the upgrade in bldupgrade, with the time still left. Example:
/// upgFinTime 5000 and 4000 elapsed seconds leave 1000, so hrs is 0, mins 16, secs 40, and the
/// label reads 00:16:40.
/// </summary>
public virtual void ShowUpgTimer() {

    int timeFinish = upgFinTime[bldupgrade];
    long timeTakenSec =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;

    ticktock = true;

    buyBldButton.SetActive(false);
    buyInstaButton.SetActive(true);
    buyPlansButton.SetActive(false);
    buyUpgButton.SetActive(false);

    axmGO.SetActive(false);
    foodGO.SetActive(false);
    goldGO.SetActive(false);
    suppGO.SetActive(false);
    timeGO.SetActive(true);
    gemGO.SetActive(true);

    gemTextGO.SetActive(true);
    ((TextMesh)gemTextGO.GetComponent(typeof(TextMesh))).text = gemUC[bldupgrade].ToString();

    headTextGO.SetActive(true);
    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "for instant use";

    axmTextGO.SetActive(false);
    foodTextGO.SetActive(false);
    goldTextGO.SetActive(false);
    suppTextGO.SetActive(false);
    timeTextGO.SetActive(true);

    HideBldReward(buildThisIndex);
    HideUpgReward(buildThisIndex);
    
    // The long remainder is converted to float for timer, and Update counts it down from here.
    timerStart(timeFinish - timeTakenSec);

    long timeLeft = timeFinish - timeTakenSec;

    long hrs = timeLeft / 3600;
    var hrStr = "";

    long mins = (timeLeft - (hrs * 3600)) / 60;
    var minStr = "";

    long secs = timeLeft - (hrs * 3600) - (mins * 60);
    var secStr = "";

    if(hrs<10)
      hrStr = "0"+hrs + ":";
    else
      hrStr = hrs + ":"; 

    if(mins<10)
      minStr = "0"+mins + ":";
    else
      minStr = mins + ":";

    if(secs<10)
      secStr = "0"+secs;
    else
      secStr = secs.ToString();

    ((TextMesh)timeTextGO.GetComponent(typeof(TextMesh))).text = hrStr + minStr + secStr;

    startTime = true;

    // Red gem text marks that the player holds fewer gems than the instant price.
    if(currCurr[4] < gemUC[bldupgrade] )
      gemTextGO.renderer.material.color = Color.red;

    toUpgrade = true;

} //ShowUpgTimer



/// <summary>
/// Building counterpart of UnderConstructionUpg that goes straight on to the countdown.
/// </summary>
public virtual void UnderConstruction(int bldIndex) {

    GameObject TempGO;
    TempGO = (GameObject)buildingsGO[bldIndex];
    TempGO.SetActive(true);

    axmTextGO = GameObject.Find("axmText"+bldIndex);
    foodTextGO = GameObject.Find("foodText"+bldIndex);
    goldTextGO = GameObject.Find("goldText"+bldIndex);
    suppTextGO = GameObject.Find("suppText"+bldIndex);
    timeTextGO = GameObject.Find("timeText"+bldIndex);
    gemTextGO = GameObject.Find("gemText"+bldIndex);
    headTextGO = GameObject.Find("headText"+bldIndex);

    buyBldButton = GameObject.Find("BuildButtonText" + bldIndex);
    buyInstaButton = GameObject.Find("InstantButtonText" + bldIndex);
    buyPlansButton = GameObject.Find("BuyButtonText" + bldIndex);
    buyUpgButton = GameObject.Find("UpgradeButtonText" + bldIndex);
    parentButton = GameObject.Find("BuyButton"+bldIndex);

    axmGO = GameObject.Find("axmGO"+bldIndex);
    goldGO = GameObject.Find("goldGO"+bldIndex);
    suppGO = GameObject.Find("suppGO"+bldIndex);
    timeGO = GameObject.Find("timeGO"+bldIndex);
    foodGO = GameObject.Find("foodGO"+bldIndex);
    gemGO = GameObject.Find("gemGO"+bldIndex);


    ShowTimerUnderConst(bldIndex);
}


public virtual void ShowTimerUnderConst(int bldIndex) {

    // The finish time is read through the field i, not bldIndex. Purchased calls this with
    // bldIndex equal to i.
    int timeFinish = bldFinTime[i];
    // If the finish time has already passed, the remainder is negative. Update then sees seconds
    // at or below 0 on its next frame and calls FinallySaveAllGO.
    long timeTakenSec =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;

    ticktock = true;

    buyBldButton.SetActive(false);
    buyInstaButton.SetActive(true);
    buyPlansButton.SetActive(false);
    buyUpgButton.SetActive(false);

    axmGO.SetActive(false);
    foodGO.SetActive(false);
    goldGO.SetActive(false);
    suppGO.SetActive(false);
    timeGO.SetActive(true);
    gemGO.SetActive(true);

    gemTextGO.SetActive(true);
    ((TextMesh)gemTextGO.GetComponent(typeof(TextMesh))).text = gemBC[bldIndex].ToString();

    HideBldReward(bldIndex);
    HideUpgReward(bldIndex);

    headTextGO.SetActive(true);
    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "for instant use";

    axmTextGO.SetActive(false);
    foodTextGO.SetActive(false);
    goldTextGO.SetActive(false);
    suppTextGO.SetActive(false);
    timeTextGO.SetActive(true);

    timerStart(timeFinish - timeTakenSec);
 
 long timeLeft = timeFinish - timeTakenSec;

    long hrs = timeLeft / 3600;
    var hrStr = "";

    long mins = (timeLeft - (hrs * 3600)) / 60;
    var minStr = "";

    long secs = timeLeft - (hrs * 3600) - (mins * 60);
    var secStr = "";

    if(hrs<10)
      hrStr = "0"+hrs + ":";
    else
      hrStr = hrs + ":"; 

    if(mins<10)
      minStr = "0"+mins + ":";
    else
      minStr = mins + ":";

    if(secs<10)
      secStr = "0"+secs;
    else
      secStr = secs.ToString();

    ((TextMesh)timeTextGO.GetComponent(typeof(TextMesh))).text = hrStr + minStr + secStr;

    startTime = true;

    if( currCurr[4] < gemBC[bldIndex] )
      gemTextGO.renderer.material.color = Color.red;

} //ShowTimerUnderConst


/// <summary>
/// Caches the slot's board objects like UnderConstruction, then lays them out with
/// ShowCertainBoard. That method reads returnBldState and returnResCost, so GetCurrVals has to run
/// first, as it does in RepeatThis.
/// </summary>
public virtual void FindAndStoreGO(int bldIndex) {

    GameObject TempGO;
    TempGO = (GameObject)buildingsGO[bldIndex];
    TempGO.SetActive(true);


    axmTextGO = GameObject.Find("axmText"+bldIndex);
    foodTextGO = GameObject.Find("foodText"+bldIndex);
    goldTextGO = GameObject.Find("goldText"+bldIndex);
    suppTextGO = GameObject.Find("suppText"+bldIndex);
    timeTextGO = GameObject.Find("timeText"+bldIndex);
    gemTextGO = GameObject.Find("gemText"+bldIndex);
    headTextGO = GameObject.Find("headText"+bldIndex);

    buyBldButton = GameObject.Find("BuildButtonText" + bldIndex);
    buyInstaButton = GameObject.Find("InstantButtonText" + bldIndex);
    buyPlansButton = GameObject.Find("BuyButtonText" + bldIndex);
    buyUpgButton = GameObject.Find("UpgradeButtonText" + bldIndex);
    parentButton = GameObject.Find("BuyButton"+bldIndex);

    axmGO = GameObject.Find("axmGO"+bldIndex);
    goldGO = GameObject.Find("goldGO"+bldIndex);
    suppGO = GameObject.Find("suppGO"+bldIndex);
    timeGO = GameObject.Find("timeGO"+bldIndex);
    foodGO = GameObject.Find("foodGO"+bldIndex);
    gemGO = GameObject.Find("gemGO"+bldIndex);

    ShowCertainBoard();

} // FindAndStoreGO

/// <summary>
/// Gathers Head0 to Head24 in slot order and hides them; a slot's Head object is shown again when
/// its board is cached.
/// </summary>
public virtual void CatchAllHeadGO() {
GameObject headGO;

    for (var c = 0; c < 25; c++){

    headGO = GameObject.Find("Head"+c);
    buildingsGO.Push(headGO);
    headGO.SetActive(false);}
}


/// <summary>
/// Formats the seconds field as hh:mm:ss into the cached time label. Example: 3725 gives hrs 1,
/// mins 2, secs 5 and the text 01:02:05; hours of 10 or more print as they are.
/// </summary>
public virtual void setTime() {

    int hrs = seconds / 3600;
    var hrStr = "";

    int mins = (seconds - (hrs * 3600)) / 60;
    var minStr = "";

    int secs = seconds - (hrs * 3600) - (mins * 60);
    var secStr = "";

    if(hrs<10)
      hrStr = "0"+hrs + ":";
    else
      hrStr = hrs + ":"; 

    if(mins<10)
      minStr = "0"+mins + ":";
    else
      minStr = mins + ":";

    if(secs<10)
      secStr = "0"+secs;
    else
      secStr = secs.ToString();

    ((TextMesh)timeTextGO.GetComponent(typeof(TextMesh))).text = hrStr + minStr + secStr;

}



/// <summary>
/// Runs when a countdown ends or an instant purchase completes. It restores the cached board's
/// labels and buttons, blanks the heading, hides the Head object of buildThisIndex and shows its
/// purr and reward.
/// </summary>
public virtual void FinallySaveAllGO() {
    GameObject TempGO;

    axmTextGO.SetActive(true);
    foodTextGO.SetActive(true);
    goldTextGO.SetActive(true);
    suppTextGO.SetActive(true);
    timeTextGO.SetActive(true);

    buyBldButton.SetActive(true);
    buyInstaButton.SetActive(true);
    buyPlansButton.SetActive(true);
    buyUpgButton.SetActive(true);

    parentButton.SetActive(true);

    gemTextGO.SetActive(true);

    headTextGO.SetActive(true);
    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = " ";

    axmGO.SetActive(true);
    goldGO.SetActive(true);
    suppGO.SetActive(true);
    timeGO.SetActive(true);
    foodGO.SetActive(true);

    TempGO = (GameObject)buildingsGO[buildThisIndex];
    TempGO.SetActive(false);

    // A slot with no upgrade (-1) shows the building reward. With an upgrade, the rewards are
    // swapped only when toUpgrade says an upgrade countdown was running; otherwise they are left
    // as they are.
    int temp = DoesBldHaveUpgrade(buildThisIndex);

    if(temp == -1)
    	ShowBldReward(buildThisIndex);
    else if(toUpgrade == true){
    	HideBldReward(buildThisIndex);
    	ShowUpgReward(buildThisIndex);
    	toUpgrade = false;
    }

    // The purr of the slot is shown once its timed work has ended.
    purrBld = (GameObject)purrGO[buildThisIndex];
    purrBld.SetActive(true);

}


/// <summary>
/// Returns from the building menu to the city view that inFPC names; it does nothing while nowMove
/// is false.
/// </summary>
public virtual void CallAfterComp() {

    if(nowMove == true){

    if(inFPC == true){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = true;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = true;
    SelectCamera(0);
    switchScene = true;
    nowMove = false;
    }else if(inFPC == false){
    ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = true;
    ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
    ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
    ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
    ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;
    SelectCamera(3);
    switchScene = true;
    nowMove = false;
    }

    }

}

/// <summary>
/// Per frame: a three-second poll, then the countdown, then click handling split by whether the
/// focus view is open.
/// </summary>
public virtual void Update() {

cdt += Time.deltaTime;
  // Every three seconds the building main menu refresh restarts and finished work is checked for
  // rewards. Any time accumulated past 3 is dropped when cdt is reset.
  if(cdt >= 3){
      cdt = 0;
      StartCoroutine(buildingMainMenuInstance.RepeatThis());
      CheckIfAnythingIsReady();
  }

  // A timer at or below -10, as from a finish time long past, is reset to 0 before the countdown
  // check, and it still reads as finished.
  if(timer <= -10){
    timer = 0;
  }


    // Example: timer 2.4 gives seconds 2 and the label 00:00:02. Once timer falls below 1,
    // FloorToInt gives 0, so the board is finalised and RepeatThis picks the next one.
    if(startTime == true){
      timer -= Time.deltaTime;
      seconds = Mathf.FloorToInt(timer);

    if(seconds <= 0){
      FinallySaveAllGO();
      startTime = false;
      StartCoroutine(RepeatThis());

    }else{
        setTime(); 
    }
    }


  if(focusCamera == false){

  // Outside the menu, a mouse-down raycast (up to 5000 units) from the main camera sends the hit
  // name to CheckWhichBoard, which closes an end board.
  if(nowMove == false && Input.GetMouseButtonDown (0)){

     string hitName = null;
     RaycastHit hit;
     Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
     if (Physics.Raycast(ray, out hit,5000)) {
         hitName = hit.collider.gameObject.name; 
        CheckWhichBoard(hitName); 
     }

  }

  // Inside the menu, actions fire on mouse-up and are chosen by substrings of the hit collider's
  // name. The checks are separate ifs rather than an else chain.
  if( nowMove == true && Input.GetMouseButtonUp(0)){
    objectName = string.Empty;
     RaycastHit hit;
     Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
     if (Physics.Raycast(ray, out hit,5000)) {
         objectName = hit.collider.gameObject.name;
         // Goto objects open the focus view on a building whose number is taken from the last one
         // or two characters of the name.
         if(objectName.Contains("Goto")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

            // Names longer than five characters take two digits: Goto12 gives 12, while Goto3
            // gives 3.
            if(objectName.Length > 5){
            sub = objectName.Substring(objectName.Length-2,2);
            SelectCamera(2);
            buildingFocusInstance.FocusBuilding(UnityScript.Lang.UnityBuiltins.parseInt(sub));
            focusCamera = true;

            // The in-world tutorial board is hidden, and the window text points back to the menu.
            tutorialGO.SetActive(false);
            tutorialTexture = leftWindowTexture;
            windowPos = new Rect(120, 70, 250, 50);
            windowText = "Back To Building Menu";
            guiTutorial = true;
            }else{
            sub = objectName.Substring(objectName.Length-1,1);
            SelectCamera(2);
            buildingFocusInstance.FocusBuilding(UnityScript.Lang.UnityBuiltins.parseInt(sub));
            focusCamera = true;

            tutorialGO.SetActive(false);
            tutorialTexture = leftWindowTexture;
            windowPos = new Rect(120, 70, 250, 50);
            windowText = "Back To Building Menu";
            guiTutorial = true;
            }

         }



         // The epoch arrows step lookAt down or up; EpochCameraLookAt undoes a step outside 1 to
         // 5.
         if(objectName.Contains("leftCube")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

         prelookAt = lookAt;
          lookAt = lookAt - 1;
          EpochCameraLookAt();
         }else
         if(objectName.Contains("rightCube")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

         prelookAt = lookAt;
          lookAt = lookAt + 1;
          EpochCameraLookAt();
         }


         if(objectName.Contains("BuyButtonText")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

          // StartCoroutine runs BuyAPlan up to its first yield at once, so returnBldState[0] is
          // already 1 when ShowCertainBoard runs next, and the board moves on to Buy Building. If
          // axm is short, nothing changes and the same board is redrawn.
          StartCoroutine(BuyAPlan());

          ShowCertainBoard();
         }

         if(objectName.Contains("BuildButtonText")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

          // BuyABuilding sets returnBldState[1] before its first yield, so the board switches to
          // the countdown in the same frame.
          StartCoroutine(BuyABuilding());
          ShowCertainBoard();
         }

         if(objectName.Contains("InstantButtonText")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

         // The instant purchase finalises the board itself. On a first run the tutorial board is
         // moved into view once, guarded by gotoBoolean.
         StartCoroutine(BuyAnInsta());

         if(PlayerPrefs.GetInt("firstrun") == 0 && gotoBoolean == false && sceneManagerInstance.prevScene == "mainGameScene"){
            tutorialGO.SetActive(true);
            tutorialGO.transform.position = new Vector3(-426.3857f,188.9465f,82.03256f);
            ((TextMesh)tutorialText1.GetComponent(typeof(TextMesh))).text = "Great!";
            ((TextMesh)tutorialText2.GetComponent(typeof(TextMesh))).text = "Now Go To!";
            gotoBoolean = true;

         }

         }

         if(objectName.Contains("UpgradeButtonText")){

if(stateMaintainScripMusicInstance.sound == 1)
sceneManagerInstance.audioSound1.Stop();
else
sceneManagerInstance.audioSound1.Play();

          // BuyAnUpgrade changes no board state before yielding. ShowCertainBoard sees the new
          // upgrade flag after GetValsFromDB reloads it, which happens inside the same call when
          // the store is ready.
          StartCoroutine(BuyAnUpgrade());
          ShowCertainBoard();
         }
     }
  }
  }else if(focusCamera == true){

  // In the focus view a click leaves it: mouse-down shows the menu camera and clears gotoBoolean,
  // and mouse-up clears focusCamera.
  if(Input.GetMouseButtonDown (0)){
    SelectCamera(1);
    gotoBoolean = false;
  } 

  if(Input.GetMouseButtonUp (0)){
    focusCamera = false;

     if(PlayerPrefs.GetInt("firstrun") == 0 && gotoBoolean == false && sceneManagerInstance.prevScene == "mainGameScene"){
            tutorialTexture = leftWindowTexture;
            windowPos = new Rect(120, 70, 250, 50);
            windowText = "Return To The City";
            guiTutorial = true;
      }


  }

  }

}  //update

/// <summary>
/// Sets the countdown to val seconds; callers pass either the remaining time or a full duration.
/// </summary>
public virtual void timerStart(float val) {
timer = 0;
  timer += val;
}

/// <summary>
/// Linear scan of bldNames. The last match wins, and a name with no match leaves buildThisIndex
/// unchanged.
/// </summary>
public virtual void getIndexOfBuildThis() {

  for (x=0; x<bldNames.length; x++){

      if(buildThis == (string)bldNames[x])
      buildThisIndex = x;

  }

}


/// <summary>
/// Refresh cycle: reload state, choose the next building, wait one second, then load its cost and
/// state and show its board, unless allCompleted was set.
/// </summary>
public virtual IEnumerator RepeatThis() {

      yield return StartCoroutine(GetValsFromDB());

      yield return StartCoroutine(WhichBuildingToBuild());

yield return new WaitForSeconds(1);
 
      if(allCompleted == false){
      GetCurrVals(buildThis);
      FindAndStoreGO(buildThisIndex);
      }

}

/// <summary>
/// Looks up the slot's reward object and shows it; slots without one hold null and are skipped. The
/// helpers below follow the same pattern.
/// </summary>
public virtual void ShowBldReward(int bldIndex) {

GameObject bldReward = null;

        bldReward = (GameObject)BldRewardGO[bldIndex];

        if(bldReward == null) return;

        bldReward.SetActive(true);


}

public virtual void HideBldReward(int bldIndex) {

GameObject bldReward = null;

        bldReward = (GameObject)BldRewardGO[bldIndex];

        if(bldReward == null) return;

        bldReward.SetActive(false);

}

/// <summary>
/// Upgrade rewards are indexed by building slot, not by upgrade slot.
/// </summary>
public virtual void ShowUpgReward(int bldIndex) {

GameObject upgReward = null;

        upgReward = (GameObject)UpgRewardGO[bldIndex];

        if(upgReward == null) return;

        upgReward.SetActive(true);
}

public virtual void HideUpgReward(int bldIndex) {

GameObject upgReward = null;

        upgReward = (GameObject)UpgRewardGO[bldIndex];

        if(upgReward == null) return;

        upgReward.SetActive(false);

}

/// <summary>
/// Lays out the cached board from returnBldState = {schema, built}. {0,x} offers schematics for
/// axm, and {1,0} offers the building for supp, gold and food. {1,1} shows the build countdown or,
/// once built, the upgrade offer or its countdown.
/// </summary>
public virtual void ShowCertainBoard() {

if(returnBldState[0] == 0){

// A cost above the held amount turns that cost label red.
if(currCurr[3] < returnResCost[3] ){
      axmTextGO.renderer.material.color = Color.red;
}

      buyBldButton.SetActive(false);
      buyInstaButton.SetActive(false);
      buyPlansButton.SetActive(true);
      buyUpgButton.SetActive(false);

      axmGO.SetActive(true);
      foodGO.SetActive(false);
      goldGO.SetActive(false);
      suppGO.SetActive(false);
      timeGO.SetActive(false);
      gemGO.SetActive(false);

      gemTextGO.SetActive(false);

      headTextGO.SetActive(true);
      ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "Get Schematics";

      axmTextGO.SetActive(true);
      foodTextGO.SetActive(false);
      goldTextGO.SetActive(false);
      suppTextGO.SetActive(false);
      timeTextGO.SetActive(false);

      ((TextMesh)axmTextGO.GetComponent(typeof(TextMesh))).text = returnResCost[3].ToString();


      ShowBldReward(buildThisIndex);


         // First-run prompt, tied to slot 0 by checking the cached button's name.
         if(PlayerPrefs.GetInt("firstrun") == 0 && gotoBoolean == false && sceneManagerInstance.prevScene == "mainGameScene" && buyPlansButton.name =="BuyButtonText0"){
            tutorialGO.SetActive(true);
            tutorialGO.transform.position = new Vector3(-426.3857f,188.9465f,97.44611f);
            ((TextMesh)tutorialText1.GetComponent(typeof(TextMesh))).text = "Buy Schematics";
            ((TextMesh)tutorialText2.GetComponent(typeof(TextMesh))).text = "For This Building";
         }


}

// Costs come from returnResCost in supp, gold, food order.
if(returnBldState[0] == 1 && returnBldState[1] == 0){

      buyBldButton.SetActive(true);
      buyInstaButton.SetActive(false);
      buyPlansButton.SetActive(false);
      buyUpgButton.SetActive(false);

      axmGO.SetActive(false);
      foodGO.SetActive(true);
      goldGO.SetActive(true);
      suppGO.SetActive(true);
      timeGO.SetActive(false);
      gemGO.SetActive(false);

      gemTextGO.SetActive(false);

      headTextGO.SetActive(true);
      ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "Buy Building";

      axmTextGO.SetActive(false);
      foodTextGO.SetActive(true);
      goldTextGO.SetActive(true);
      suppTextGO.SetActive(true);
      timeTextGO.SetActive(false);

      ((TextMesh)suppTextGO.GetComponent(typeof(TextMesh))).text = returnResCost[0].ToString();
      ((TextMesh)goldTextGO.GetComponent(typeof(TextMesh))).text = returnResCost[1].ToString();
      ((TextMesh)foodTextGO.GetComponent(typeof(TextMesh))).text = returnResCost[2].ToString();

      if( currCurr[0] < returnResCost[0] )
      suppTextGO.renderer.material.color = Color.red;
      if( currCurr[1] < returnResCost[1] )
      goldTextGO.renderer.material.color = Color.red;
      if( currCurr[2] < returnResCost[2] )
      foodTextGO.renderer.material.color = Color.red;

         if(PlayerPrefs.GetInt("firstrun") == 0 && gotoBoolean == false && sceneManagerInstance.prevScene == "mainGameScene" && buyBldButton.name =="BuildButtonText0"){
            tutorialGO.SetActive(true);
            tutorialGO.transform.position = new Vector3(-426.3857f,188.9465f,97.44611f);
            ((TextMesh)tutorialText1.GetComponent(typeof(TextMesh))).text = "Good! Now Let";
            ((TextMesh)tutorialText2.GetComponent(typeof(TextMesh))).text = "Us Build It!";

         }


}

if(returnBldState[0] == 1 && returnBldState[1] == 1){

// Finished means past bldFinTime, using the strict comparison in IsBuildingFinished.
bool fin = IsBuildingFinished(buildThisIndex);

if(!fin){

    ticktock = true;

    buyBldButton.SetActive(false);
    buyInstaButton.SetActive(true);
    buyPlansButton.SetActive(false);
    buyUpgButton.SetActive(false);

    axmGO.SetActive(false);
    foodGO.SetActive(false);
    goldGO.SetActive(false);
    suppGO.SetActive(false);
    timeGO.SetActive(true);
    gemGO.SetActive(true);
    
    gemTextGO.SetActive(true);
    ((TextMesh)gemTextGO.GetComponent(typeof(TextMesh))).text = gemBC[buildThisIndex].ToString();
    HideBldReward(buildThisIndex);
    HideUpgReward(buildThisIndex);
    
    headTextGO.SetActive(true);
    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "Build Instantly!";

    axmTextGO.SetActive(false);
    foodTextGO.SetActive(false);
    goldTextGO.SetActive(false);
    suppTextGO.SetActive(false);
    timeTextGO.SetActive(true);

    // After a fresh purchase the countdown starts from the full duration. Example: slot 2 has 120
    // s, so hrs is 0, mins 2, secs 0, and the label reads 00:02:00.
    timerStart(bldTime[buildThisIndex]);

    int timez = bldTime[buildThisIndex];

    int hrs = timez / 3600;
    string hrStr = null;

    int mins = (timez - (hrs * 3600)) / 60;
    string minStr = null;

    int secs = timez - (hrs * 3600) - (mins * 60);
    string secStr = null;

    if(hrs<10)
      hrStr = "0"+hrs + ":";
    else
      hrStr = hrs + ":"; 

    if(mins<10)
      minStr = "0"+mins + ":";
    else
      minStr = mins + ":";

    if(secs<10)
      secStr = "0"+secs;
    else
      secStr = secs.ToString();

    ((TextMesh)timeTextGO.GetComponent(typeof(TextMesh))).text = hrStr + minStr + secStr;

    startTime = true;

    if( currCurr[4] < gemBC[buildThisIndex] )
      gemTextGO.renderer.material.color = Color.red;


         if(PlayerPrefs.GetInt("firstrun") == 0 && gotoBoolean == false && sceneManagerInstance.prevScene == "mainGameScene" && buyInstaButton.name == "InstantButtonText0"){
            tutorialGO.SetActive(true);
            tutorialGO.transform.position = new Vector3(-426.3857f,188.9465f,97.44611f);
            ((TextMesh)tutorialText1.GetComponent(typeof(TextMesh))).text = "Good! Use A Gem";
            ((TextMesh)tutorialText2.GetComponent(typeof(TextMesh))).text = "to Build Instantly!";

         }



}

if(fin){

  // With a finished building, a slot without an upgrade (-1) leaves the board unchanged here.
  int upgId = DoesBldHaveUpgrade(buildThisIndex);

  if(upgId > -1){

    // Unbought upgrade: hide the purr, show Buy Upgrade with the sUC, gUC and fUC costs, and swap
    // in the upgrade reward.
    if(upgrades[upgId] == 0){
    timeGO.SetActive(false);

    suppGO.SetActive(true);
    goldGO.SetActive(true);
    foodGO.SetActive(true);

    axmGO.SetActive(false);
    gemGO.SetActive(false);

    axmTextGO.SetActive(false);
    foodTextGO.SetActive(true);
    goldTextGO.SetActive(true);
    suppTextGO.SetActive(true);
    timeTextGO.SetActive(false);
    gemTextGO.SetActive(false);

    purrBld = (GameObject)purrGO[buildThisIndex];
    purrBld.SetActive(false);

    buyBldButton.SetActive(false);
    buyInstaButton.SetActive(false);
    buyPlansButton.SetActive(false);
    buyUpgButton.SetActive(true);

    headTextGO.SetActive(true);
    HideBldReward(buildThisIndex);
    ShowUpgReward(buildThisIndex);

    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "Buy Upgrade";
    ((TextMesh)suppTextGO.GetComponent(typeof(TextMesh))).text = sUC[upgId].ToString();
    ((TextMesh)goldTextGO.GetComponent(typeof(TextMesh))).text = gUC[upgId].ToString();
    ((TextMesh)foodTextGO.GetComponent(typeof(TextMesh))).text = fUC[upgId].ToString();

    if( currCurr[0] < sUC[upgId] )
      suppTextGO.renderer.material.color = Color.red;
    if( currCurr[1] < gUC[upgId] )
      goldTextGO.renderer.material.color = Color.red;
    if( currCurr[2] < fUC[upgId] )
      foodTextGO.renderer.material.color = Color.red;

    }else{


    // Upgrade flag not 0: this shows the instant-finish board with the full upgTime (upgrade 0 has
    // 300 s, shown as 00:05:00). It also sets toUpgrade so that FinallySaveAllGO swaps the
    // rewards.
    ticktock = true;

    buyBldButton.SetActive(false);
    buyInstaButton.SetActive(true);
    buyPlansButton.SetActive(false);
    buyUpgButton.SetActive(false);

    axmGO.SetActive(false);
    foodGO.SetActive(false);
    goldGO.SetActive(false);
    suppGO.SetActive(false);
    timeGO.SetActive(true);
    gemGO.SetActive(true);

    gemTextGO.SetActive(true);
    ((TextMesh)gemTextGO.GetComponent(typeof(TextMesh))).text = gemUC[upgId].ToString();

    headTextGO.SetActive(true);
    ((TextMesh)headTextGO.GetComponent(typeof(TextMesh))).text = "for instant use";

    axmTextGO.SetActive(false);
    foodTextGO.SetActive(false);
    goldTextGO.SetActive(false);
    suppTextGO.SetActive(false);
    timeTextGO.SetActive(true);

    HideBldReward(buildThisIndex);
    HideUpgReward(buildThisIndex);

    timerStart(upgTime[upgId]);

    int timez = upgTime[upgId];

    int hrs = timez / 3600;
    string hrStr = null;

    int mins = (timez - (hrs * 3600)) / 60;
    string minStr = null;

    int secs = timez - (hrs * 3600) - (mins * 60);
    string secStr = null;

    if(hrs<10)
      hrStr = "0"+hrs + ":";
    else
      hrStr = hrs + ":"; 

    if(mins<10)
      minStr = "0"+mins + ":";
    else
      minStr = mins + ":";

    if(secs<10)
      secStr = "0"+secs;
    else
      secStr = secs.ToString();

    ((TextMesh)timeTextGO.GetComponent(typeof(TextMesh))).text = hrStr + minStr + secStr;

    startTime = true;

    if( currCurr[4] < gemUC[upgId] )
      gemTextGO.renderer.material.color = Color.red;

    toUpgrade = true;

    }
  }

}




}
}

/// <summary>
/// Chooses the next building to offer by finding the first slot whose flag is 0, then turns the
/// chosen name into buildThisIndex.
/// </summary>
public virtual IEnumerator WhichBuildingToBuild() {

    int epoch=0;

    int firstUpgSlot = 0;

    int bldIndex=0;

    int upgSlot=0;

    int secondUpgSlot=0;

    for(int i=0;i<blds.Length; i++){

      if(blds[i] == 0){

      // A first unbuilt slot that opens an epoch (5, 10, 15, 20) first requires the previous
      // epoch's two upgrades. Example: i = 10 gives epoch 2 and upgrade slots 2 and 3;
      // doesBldHaveUpg maps 2 to slot 7, so with upgrade 2 unbought, buildThis becomes Mine.
      if(i >= 5 && i%5 == 0){

        epoch = i/5;

        firstUpgSlot = (epoch - 1) * 2;

        secondUpgSlot = firstUpgSlot + 1;

          if(upgrades[firstUpgSlot] == 0){
          bldIndex=0;
          // The scan does not stop at a match, but the map holds each upgrade slot once, so one
          // building is chosen.
          for(;bldIndex<doesBldHaveUpg.Length;bldIndex++){

          upgSlot = doesBldHaveUpg[bldIndex];

            if(upgSlot == firstUpgSlot){
            buildThis = (String)bldNames[bldIndex];
            }
          }

          }else if(upgrades[secondUpgSlot] == 0){

          bldIndex=0;
          for(;bldIndex<doesBldHaveUpg.Length;bldIndex++){

          upgSlot = doesBldHaveUpg[bldIndex];

            if(upgSlot == secondUpgSlot){
            buildThis = (String)bldNames[bldIndex];
            }
          }

          }else{
          buildThis = (String)bldNames[i];
          }

	// Both branches end the search at the first unbuilt slot.
	break;

      }else{
      buildThis = (String)bldNames[i];
	break;

      }

      }else if(i==blds.Length-1 && blds[i]==1){

        epoch = 5;

        firstUpgSlot = (epoch - 1) * 2;

        secondUpgSlot = firstUpgSlot + 1;

          if(upgrades[firstUpgSlot] == 0){
          bldIndex=0;
          for(;bldIndex<doesBldHaveUpg.Length;bldIndex++){

          upgSlot = doesBldHaveUpg[bldIndex];

            if(upgSlot == firstUpgSlot){
            buildThis = (String)bldNames[bldIndex];
            }
          }

          }else if(upgrades[secondUpgSlot] == 0){

          bldIndex=0;
          for(;bldIndex<doesBldHaveUpg.Length;bldIndex++){

          upgSlot = doesBldHaveUpg[bldIndex];

            if(upgSlot == secondUpgSlot){
            buildThis = (String)bldNames[bldIndex];
            }
          }

          }else{
          // With both final upgrades bought, the completion check runs, and allCompleted stops
          // RepeatThis from showing a board.
          ToBuildTajMahal();
          allCompleted = true;

          }

      }
    }

// Converts buildThis to its slot; the allCompleted case leaves the previous name and slot in
// place.
getIndexOfBuildThis();

yield break;

}

/// <summary>
/// Loads the cost and state of the chosen slot into returnResCost and returnBldState when the slot
/// still needs a board; otherwise the previous values stay.
/// </summary>
public virtual void GetCurrVals(string bldName) {

objectName = bldName;
bldClickOn = objectName;

           bool buildIsFinished = false, upgrdIsFinished = false;

            if(buildThisIndex != 0){

            bldupgrade = DoesBldHaveUpgrade(buildThisIndex);

            buildIsFinished = IsBuildingFinished(buildThisIndex);

            if(bldupgrade > -1)
            upgrdIsFinished = IsUpgradeFinished(bldupgrade);

            // && binds tighter than ||, so the test reads: the previous slot is built and this one
            // is unfinished, or this slot is built with its upgrade unbought, or it is built with
            // the upgrade bought but unfinished. Example: slot 7 with blds[6] = 1 and
            // bldFinTime[7] = 0 counts as unfinished and is refreshed.
            if( blds[(buildThisIndex-1)] == 1 && buildIsFinished == false || ( blds[buildThisIndex] == 1 && bldupgrade > -1 && upgrades[bldupgrade] != 1 ) || ( blds[buildThisIndex] == 1 && bldupgrade > -1 && upgrades[bldupgrade] == 1 && upgrdIsFinished == false ) ){
            returnResCost = (int[])GetCostOfBld(buildThisIndex).ToBuiltin(typeof(int));
            returnBldState = (int[])GetBldAndSchema(buildThisIndex).ToBuiltin(typeof(int));
            }

            }else if(buildThisIndex == 0 && buildIsFinished == false)
            {
            // On this path buildIsFinished keeps its initial false, so slot 0 is refreshed
            // whenever it is chosen.
            returnResCost = (int[])GetCostOfBld(buildThisIndex).ToBuiltin(typeof(int));
            returnBldState = (int[])GetBldAndSchema(buildThisIndex).ToBuiltin(typeof(int));
            }

}

/// <summary>
/// Finished means elapsed seconds strictly past the finish time, with a finish time that is not 0.
/// Example: finish 1180 gives false at 1180 and true at 1181; CheckIfAnythingIsReady uses &gt;=
/// instead.
/// </summary>
public virtual bool IsUpgradeFinished(int index) {

    long timeTakenSec =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;
    int finTime = upgFinTime[index];

    return (timeTakenSec > finTime && finTime != 0) ? true : false;
}

/// <summary>
/// Building version of the same test, on bldFinTime.
/// </summary>
public virtual bool IsBuildingFinished(int index) {

    long timeTakenSec =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;
    int finTime = bldFinTime[index];

    return (timeTakenSec > finTime && finTime != 0) ? true : false;
}


/// <summary>
/// Spends axm on the schematics when enough is held and otherwise does nothing. The local currency
/// drops at once, and the store gets schemaArr[slot] = 1 and the negated cost for currency 3.
/// </summary>
public virtual IEnumerator BuyAPlan() {

if(currCurr[3] >= returnResCost[3] ){
currCurr[3] = currCurr[3] - returnResCost[3];

int redAxM = (-1)*(returnResCost[3]);

returnBldState[0] = 1;

dbFile.WriteSpecific("schemaArr",buildThisIndex,1);
dbFile.WriteSpecific("currCurr", 3, redAxM );

dbFile.WriteAll();

// The reload replaces currCurr and the flags with the store's values after WriteAll.
yield return StartCoroutine(GetValsFromDB());

}
}

/// <summary>
/// Spends supp, gold and food, records the start time and marks the slot bought. It then reloads
/// and checks the building achievements.
/// </summary>
public virtual IEnumerator BuyABuilding() {

if(currCurr[0] >= returnResCost[0] && currCurr[1] >= returnResCost[1] && currCurr[2] >= returnResCost[2] ){

currCurr[0] = currCurr[0] - returnResCost[0];
currCurr[1] = currCurr[1] - returnResCost[1];
currCurr[2] = currCurr[2] - returnResCost[2];

int redSupp = (-1)*(returnResCost[0]);
// Each value is passed negated, so the store subtracts it. Slot 1 gets the gold cost and slot 2
// gets the food cost.
int redGold = (-1)*(returnResCost[1]);
int redFood = (-1)*(returnResCost[2]);

returnBldState[1] = 1;

// Start time in whole seconds from timeSinceZero, cast to int; with bldTime it gives the finish
// time on the next reload.
bldConst[buildThisIndex] = (int)(( System.DateTime.Now.Ticks - timeSinceZero) / 10000000);
int timeConst = bldConst[buildThisIndex];

dbFile.WriteSpecific("bConst",buildThisIndex,timeConst);
dbFile.WriteSpecific("bldArr",buildThisIndex,1);
dbFile.WriteSpecific("currCurr", 0, redSupp );
dbFile.WriteSpecific("currCurr", 1, redGold );
dbFile.WriteSpecific("currCurr", 2, redFood );


dbFile.WriteAll();

yield return StartCoroutine(GetValsFromDB());

Array buildArr = dbFile.ReadSpecific("bldArr");
Array achs = dbFile.ReadSpecific("achs");

int currentEpoch = 0;

Array epch = dbFile.ReadSpecific("epoch");
currentEpoch = (int)epch[0];

// Slot range of the current epoch: epoch 2 reads entries 1 and 2, giving slots 5 to 9.
// currentEpoch must be 1 to 5 for both lookups to stay inside the table.
Array epocharray = new Array();
epocharray = new int[]{0,5,10,15,20,25};
int epochMin = (int)epocharray[(currentEpoch-1)];
int epochMax = (int)epocharray[currentEpoch];

int k=0;
int tempBuildAdd=0;

int buildAdd=0;

epochAch.SetActive(true);
TextMesh achHead = (TextMesh)epochAch.transform.Find("Head").gameObject.GetComponent(typeof(TextMesh));
TextMesh achTail = (TextMesh)epochAch.transform.Find("Tail").gameObject.GetComponent(typeof(TextMesh));

Array headTexts = new Array();
Array tailTexts = new Array();

headTexts = new string[]{"That's a Good Start",
"Second-Guess",
"The Third Degree",
"Four Corners of the Earth",
"A Bunch of Fives"};

tailTexts = new string[]{"Build All Buildings in Era 1",
"Build All Buildings in Era 2",
"Build All Buildings in Era 3",
"Build All Buildings in Era 4",
"Build All Buildings in Era 5"};


// Counts the bought slots of the current epoch.
for(k=epochMin;k<epochMax;k++){

tempBuildAdd = (int)buildArr[k];

if(tempBuildAdd > 0)
buildAdd++;

}


// achs[57] is the first-building achievement. The banner plays forward and holds for one second.
// It then plays backward from 0.667 s, after which it is hidden and the flag is saved.
if(buildAdd >= 1 && (int)achs[57]==0){

achHead.text = "Cast the First Stone";
achTail.text = "Build Your First Building";

epochAch.animation.enabled = true;
epochAch.animation["showEpochAch"].time = 0;
epochAch.animation.Sample();
epochAch.animation["showEpochAch"].speed = 1; 
epochAch.animation.Play("showEpochAch");
yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);
yield return new WaitForSeconds(1);
epochAch.animation["showEpochAch"].time = 0.667f;
epochAch.animation.Sample();
epochAch.animation["showEpochAch"].speed = -1; 
epochAch.animation.Play("showEpochAch");
yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);

epochAch.animation.enabled = false;
epochAch.SetActive(false);

dbFile.WriteSpecific("achs",57,1);
dbFile.WriteAll();

}

// Five bought slots complete the epoch. Its flag is achs[57 + epoch] and its texts use index epoch
// - 1, so epoch 3 uses achs[60] and The Third Degree.
if(buildAdd >= 5 && (int)achs[57+currentEpoch]==0){

achHead.text = (string)headTexts[currentEpoch-1];
achTail.text = (string)tailTexts[currentEpoch-1];

epochAch.animation.enabled = true;
epochAch.animation["showEpochAch"].time = 0;
epochAch.animation.Sample();
epochAch.animation["showEpochAch"].speed = 1; 
epochAch.animation.Play("showEpochAch");
yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);
yield return new WaitForSeconds(1);
epochAch.animation["showEpochAch"].time = 0.667f;
epochAch.animation.Sample();
epochAch.animation["showEpochAch"].speed = -1; 
epochAch.animation.Play("showEpochAch");
yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);

epochAch.animation.enabled = false;
epochAch.SetActive(false);

dbFile.WriteSpecific("achs",57+currentEpoch,1);
dbFile.WriteAll();

}

// Passes the epoch check to achChk without waiting for it.
StartCoroutine(achChkInstance.CheckEpochVals());


}

}


/// <summary>
/// Upgrade purchase for the slot in bldupgrade, which GetCurrVals set. Costs are checked and spent
/// as in BuyABuilding, and the start time goes to uConst.
/// </summary>
public virtual IEnumerator BuyAnUpgrade() {

if(currCurr[0] >= sUC[bldupgrade] && currCurr[1] >= gUC[bldupgrade] && currCurr[2] >= fUC[bldupgrade] ){

currCurr[0] = currCurr[0] - sUC[bldupgrade];
currCurr[1] = currCurr[1] - gUC[bldupgrade];
currCurr[2] = currCurr[2] - fUC[bldupgrade];

int red2Supp = (-1)*(sUC[bldupgrade]);
int red2Gold = (-1)*(gUC[bldupgrade]);
int red2Food = (-1)*(fUC[bldupgrade]);


upgConst[bldupgrade] = (int)(( System.DateTime.Now.Ticks - timeSinceZero) / 10000000);
int timeConst = upgConst[bldupgrade];

dbFile.WriteSpecific("uConst",bldupgrade,timeConst);

dbFile.WriteSpecific("upgArr",bldupgrade,1);
dbFile.WriteSpecific("currCurr", 0, red2Supp );
dbFile.WriteSpecific("currCurr", 1, red2Gold );
dbFile.WriteSpecific("currCurr", 2, red2Food );


dbFile.WriteAll();

yield return StartCoroutine(GetValsFromDB());

// CheckIfEpochChanged reads its flags from the store itself but takes finish times from
// upgFinTime, which the reload just recomputed.
CheckIfEpochChanged();
}

}

/// <summary>
/// Finishes the current building, or else its unfinished upgrade, for gems.
/// </summary>
public virtual IEnumerator BuyAnInsta() {

bool upgFinish=true;

bool bldFinish = IsBuildingFinished(buildThisIndex);

// upgFinish starts true, so a slot without an upgrade cannot enter the upgrade branch.
if(bldupgrade > -1)
upgFinish = IsUpgradeFinished(bldupgrade);

int redGem=0;

long timeNow =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;
int newConst = 0;
int oldConst = 0;

if(!bldFinish){

  if(currCurr[4] >= gemBC[buildThisIndex]){

    currCurr[4] = currCurr[4] - gemBC[buildThisIndex];
    redGem = (-1) * gemBC[buildThisIndex];
    // Backdates the start so that start plus duration equals now, and sends the store the change
    // in start time. Example: start 1000, duration 180 and now 1050 give finish 1050, start 870
    // and a delta of -130.
    bldFinTime[buildThisIndex] = (int)timeNow;
    oldConst = bldConst[buildThisIndex];
    bldConst[buildThisIndex] = bldFinTime[buildThisIndex] - bldTime[buildThisIndex];
    newConst = bldConst[buildThisIndex] - oldConst;

    dbFile.WriteSpecific("currCurr", 4, redGem);
    // gemBCnt slot 0 is passed 1 and read back as the gem-build count for achs[70] (first build)
    // and achs[71] (five builds).
    dbFile.WriteSpecific("gemBCnt", 0, 1);
    dbFile.WriteSpecific("bConst", buildThisIndex, newConst);
    dbFile.WriteAll();

    Array gemBuiltCountArr = dbFile.ReadSpecific("gemBCnt");
    int gemBuiltCount = (int)gemBuiltCountArr[0];
    Array achs = dbFile.ReadSpecific("achs");

    epochAch.SetActive(true);
    TextMesh achHead = (TextMesh)epochAch.transform.Find("Head").gameObject.GetComponent(typeof(TextMesh));
    TextMesh achTail = (TextMesh)epochAch.transform.Find("Tail").gameObject.GetComponent(typeof(TextMesh));

if((int)achs[70] == 0 && gemBuiltCount >= 1){

    achHead.text = "Off To a Flying Start";
    achTail.text = "Build a building using a Gem";

    epochAch.animation.enabled = true;
    epochAch.animation["showEpochAch"].time = 0;
    epochAch.animation.Sample();
    epochAch.animation["showEpochAch"].speed = 1; 
    epochAch.animation.Play("showEpochAch");
    yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);
    yield return new WaitForSeconds(1);
    epochAch.animation["showEpochAch"].time = 0.667f;
    epochAch.animation.Sample();
    epochAch.animation["showEpochAch"].speed = -1; 
    epochAch.animation.Play("showEpochAch");
    yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);

    epochAch.animation.enabled = false;
    epochAch.SetActive(false);

    dbFile.WriteSpecific("achs",70,1);
    dbFile.WriteAll();
}

if(gemBuiltCount >= 5 && (int)achs[71]==0){

    achHead.text = "High Five";
    achTail.text = "Build 5 buildings using a Gem";

    epochAch.animation.enabled = true;
    epochAch.animation["showEpochAch"].time = 0;
    epochAch.animation.Sample();
    epochAch.animation["showEpochAch"].speed = 1; 
    epochAch.animation.Play("showEpochAch");
    yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);
    yield return new WaitForSeconds(1);
    epochAch.animation["showEpochAch"].time = 0.667f;
    epochAch.animation.Sample();
    epochAch.animation["showEpochAch"].speed = -1; 
    epochAch.animation.Play("showEpochAch");
    yield return new WaitForSeconds(epochAch.animation["showEpochAch"].clip.length);

    epochAch.animation.enabled = false;
    epochAch.SetActive(false);

    dbFile.WriteSpecific("achs",71,1);
    dbFile.WriteAll();
}


    StartCoroutine(achChkInstance.CheckBuiltWithGemAch());
    

    // A 0.5 s timer floors to 0 on the next frame, so Update also finalises the board and starts
    // RepeatThis, after the direct FinallySaveAllGO call here.
    timerStart(0.5f);

    FinallySaveAllGO();

    yield return StartCoroutine(GetValsFromDB());

    // The finish time is now, so the >= test in CheckIfAnythingIsReady can pay the reward in this
    // call.
    CheckIfAnythingIsReady();

    CheckIfEpochChanged();

  }
}else if(bldFinish && upgFinish == false){

    // The same backdating for the upgrade, with uConst and upgTime; here FinallySaveAllGO runs
    // before WriteAll.
    if(currCurr[4] >= gemUC[bldupgrade]){

    currCurr[4] = currCurr[4] - gemUC[bldupgrade];
    redGem = (-1) * gemUC[bldupgrade];
    upgFinTime[bldupgrade] = (int)timeNow;
    oldConst = upgConst[bldupgrade];
    upgConst[bldupgrade] = upgFinTime[bldupgrade] - upgTime[bldupgrade];
    newConst = upgConst[bldupgrade] - oldConst;

    dbFile.WriteSpecific("currCurr", 4, redGem);
    dbFile.WriteSpecific("gemBCnt", 0, 1);
    dbFile.WriteSpecific("uConst", bldupgrade, newConst);

    timerStart(0.5f);

    FinallySaveAllGO();

    dbFile.WriteAll();

    yield return StartCoroutine(GetValsFromDB());

    CheckIfAnythingIsReady();

    CheckIfEpochChanged();

    }
}

}

/// <summary>
/// Cost row for a slot in supp, gold, food, axm order. The int[] becomes a UnityScript Array, and
/// callers turn it back with ToBuiltin.
/// </summary>
public virtual Array GetCostOfBld(int ind) {

int [] BC = { sBC[ind], gBC[ind], fBC[ind], axmBC[ind] };

return BC;
}

/// <summary>
/// Returns {schema flag, building flag}. For example, {1, 0} means the schematics are bought and
/// the building is not, which ShowCertainBoard shows as Buy Building.
/// </summary>
public virtual Array GetBldAndSchema(int bldIndex) {

int [] bldSchema = { schemas[bldIndex], blds[bldIndex] };

return bldSchema;
}

/// <summary>
/// Upgrade slot for a building slot, or -1; slot 3 gives 1.
/// </summary>
public virtual int DoesBldHaveUpgrade(int bldIndex) {

return doesBldHaveUpg[bldIndex];

}


/// <summary>
/// Reloads state from the store once it is ready, recomputes finish times and refreshes the
/// currency HUD. Purchases call it after WriteAll.
/// </summary>
public virtual IEnumerator GetValsFromDB() {

           while((dbFile.fileReady) == false){ yield return new WaitForEndOfFrame();}

      Array epochArr = dbFile.ReadSpecific("epoch");
      currEpch = (int)epochArr[0];

      fsgPowerArray = dbFile.ReadSpecific("fsgPowerArray");

      blds = (int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
      schemas = (int[])dbFile.ReadSpecific("schemaArr").ToBuiltin(typeof(int));
      upgrades = (int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
      currCurr = (int[])dbFile.ReadSpecific("currCurr").ToBuiltin(typeof(int));

      bldConst = (int[])dbFile.ReadSpecific("bConst").ToBuiltin(typeof(int));
      upgConst = (int[])dbFile.ReadSpecific("uConst").ToBuiltin(typeof(int));

      rewardGivenBld = (int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));
      rewardGivenUpg = (int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));


      upgTime = new int[]{300,450,900,1200,3600,5400,9000,10800,12600,14400};

      bldTime = new int[]{30,60,120,180,300,360,480,600,720,900,1200,1500,1800,2700,3600,5400,6300,7200,8100,9000,10800,11700,12600,13500,14400};

      
      for(var j = 0; j < bldTime.Length; j++)
      {
      int cst = bldConst[j];

      if(cst != 0)
      bldFinTime[j] = bldConst[j]+bldTime[j];
      else
      bldFinTime[j] = 0;
      }

      for(var k = 0; k < upgTime.Length; k++)
      {
      int cst2 = upgConst[k];

      if(cst2 != 0)
      upgFinTime[k] = upgConst[k]+upgTime[k];
      else
      upgFinTime[k] = 0;
      }

      ((TextMesh)currsuppText.GetComponent(typeof(TextMesh))).text = currCurr[0].ToString();
      ((TextMesh)currgoldText.GetComponent(typeof(TextMesh))).text = currCurr[1].ToString();
      ((TextMesh)currfoodText.GetComponent(typeof(TextMesh))).text = currCurr[2].ToString();
      ((TextMesh)curraxmText.GetComponent(typeof(TextMesh))).text = currCurr[3].ToString();
      ((TextMesh)currgemText.GetComponent(typeof(TextMesh))).text = currCurr[4].ToString();

}

/// <summary>
/// Fills the price tables, names, upgrade map and reward rows by slot, without waiting a frame.
/// </summary>
public virtual IEnumerator BuildingPrices() {

      sBC = new int[]{250,750,1250,2000,2500,5000,6000,6500,7500,7500,100,150,225,300,400,550,600,725,800,850,1000,1500,2250,3000,5000};

      gBC = new int[]{250,750,1000,1500,2250,4500,5000,5000,6000,7250,100,125,200,275,350,550,550,625,750,750,1000,1250,2000,2500,4500};

      fBC = new int[]{0,500,1000,1500,2000,4000,4500,5000,6250,7000,100,125,175,225,325,500,550,600,700,700,950,1000,1500,2250,4250};


      axmBC = new int[]{50,250,450,600,900,1500,2000,2250,2500,3000,4000,550,75,100,125,150,225,250,300,300,350,450,700,1000,1250};

      gemBC = new int[]{1,1,1,1,1,2,2,2,3,3,4,5,6,9,12,18,21,24,27,30,36,39,42,45,48};


      sUC = new int[]{2500,5000,8500,100,450,550,900,100,750,1000};

      gUC = new int[]{2750,4500,8750,95,450,500,850,950,650,1000};

      fUC = new int[]{2500,4250,8000,90,425,475,825,925,600,1000};


      gemUC = new int[]{1,2,3,6,12,18,30,36,42,48};




      // Names in slot order. WhichBuildingToBuild reads names by slot, and getIndexOfBuildThis
      // maps them back.
      bldNames = new string[]{"Hut",
      "Field",
      "PashupatiTemple",
      "SawMill",
      "TheGreatBath",
      "QutubMinar",
      "GoldenTemple",
      "Mine",
      "Granary",
      "Claypit",
      "Redfort",
      "Smithy",
      "Well",
      "Townsquare",
      "Pottery",
      "JamaMasjid",
      "Quarry",
      "Tavern",
      "School",
      "Windmill",
      "GatewayofIndia",
      "Market",
      "Boats",
      "Lighthouse",
      "Fountain"};

      // Upgrades sit on slots 1, 3, 7, 8, 11, 12, 16, 17, 21 and 22, two per five-slot epoch. This
      // matches the (epoch - 1) * 2 and + 1 rule in WhichBuildingToBuild and CheckIfEpochChanged.
      doesBldHaveUpg = new int[]{-1,0,-1,1,-1,-1,-1,2,3,-1,
      -1,4,5,-1,-1,-1,6,7,-1,-1,
      -1,8,9,-1,-1};

      // Four values per building slot: the first three go to fsgPowerArray 0 to 2, and a fourth
      // value m above 0 marks puPurch[m - 1]. Example: slot 5 {0,0,0,2} marks puPurch[1].
      rewardForBldArr = new int[][]{new int[4],
new int[4],
new int[]{0,0,0,1},
new int[]{1,0,0,0},
new int[]{0,1,0,0},
new int[]{0,0,0,2},
new int[4],
new int[]{0,1,0,0},
new int[]{0,0,1,0},
new int[]{1,0,0,0},
new int[]{0,0,0,3},
new int[4],
new int[]{0,1,0,0},
new int[]{0,0,1,0},
new int[]{1,0,0,0},
new int[]{0,0,0,5},
new int[4],
new int[]{0,1,0,0},
new int[]{0,0,1,0},
new int[]{1,0,0,0},
new int[]{0,0,0,7},
new int[4],
new int[]{0,1,0,0},
new int[]{0,0,1,0},
new int[]{1,0,0,0}};

      // Five values per upgrade slot: four go to fsgPowerArray 0 to 3, and a fifth value m above 0
      // marks puPurch[m - 1]. Upgrade 4 {0,1,0,0,4} passes 1 to fsgPowerArray[1] and marks
      // puPurch[3].
      rewardForUpgArr = new int[][]{new int[]{0,0,1,0,0},
new int[]{1,0,0,1,0},
new int[]{0,1,0,0,0},
new int[]{1,0,1,1,0},
new int[]{0,1,0,0,4},
new int[]{1,0,1,1,0},
new int[]{0,1,0,0,6},
new int[]{1,0,1,1,0},
new int[]{0,1,0,0,8},
new int[]{0,0,1,0,0}};

      yield break;

}

/// <summary>
/// Finds bldrewardN and upgrewardN for slots 0 to 24 and pushes them even when null, so list index
/// stays equal to slot; found objects are hidden.
/// </summary>
public virtual void HideRewards() {


int iii = 0;
for(iii=0;iii<25;iii++){

GameObject bldTempGO = null;
GameObject upgTempGO = null;

bldTempGO =  GameObject.Find("bldreward"+iii);
upgTempGO = GameObject.Find("upgreward"+iii);

BldRewardGO.Push(bldTempGO);
UpgRewardGO.Push(upgTempGO);

if(bldTempGO == null){

}else
bldTempGO.SetActive(false);

if(upgTempGO == null){
continue;
}            
upgTempGO.SetActive(false);
}

}


/// <summary>
/// Advances the epoch when its five buildings and two upgrades are bought and the second upgrade
/// has finished.
/// </summary>
public virtual void CheckIfEpochChanged() {

      blds = (int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
      upgrades = (int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));

      Array epochArr = dbFile.ReadSpecific("epoch");
      currEpch = (int)epochArr[0];

// Example: epoch 2 covers building slots 5 to 9 and upgrade slots 2 to 3, and the finish test is
// on upgrade 3.
int epochMult = 5*currEpch;

int bldStart = epochMult - 5;

int bldFinish = bldStart + 5;

int upgStart = 2*currEpch-2;

int upgFinish = upgStart + 2;

int totalUpgsComp = 0;
int totalBldsComp = 0;

for(int iii=upgStart;iii<upgFinish;iii++)
totalUpgsComp += upgrades[iii]; 

for(int iii=bldStart;iii<bldFinish;iii++)
totalBldsComp += blds[iii]; 

// The sums add 0/1 flags, so 5 means every building in the range is bought and 2 means both
// upgrades are.
if(totalUpgsComp==2 && totalBldsComp==5){

bool lastUpgDone= IsUpgradeFinished(upgStart+1);

// Epoch 5 is the last. The store's epoch is passed 1, and the local copy is incremented to match.
if(lastUpgDone && currEpch<5){

dbFile.WriteSpecific("epoch", 0, 1);
currEpch = currEpch+1;

}

}



// WriteAll runs whether or not the epoch changed.
dbFile.WriteAll();

}


/// <summary>
/// The reward row is an int[] inside the jagged array; casting through System.Array gives a
/// UnityScript Array whose items unbox to int.
/// </summary>
public virtual Array GiveBldReward(int bldIndex) {

return (Array)(System.Array)rewardForBldArr[bldIndex];

}

public virtual Array GiveUpgradeReward(int upgIndex) {

return (Array)(System.Array)rewardForUpgArr[upgIndex];

}

/// <summary>
/// Pays rewards for finished work. Update calls it every three seconds, and the instant purchases
/// call it too.
/// </summary>
public virtual void CheckIfAnythingIsReady() {

int i;

// Building completed...give rewards
for(i=0;i<bldFinTime.Length;i++){

int currFin = bldFinTime[i];

if(currFin == 0) continue;

Array currSchemaAndBldState = GetBldAndSchema(i);

// Index 1 of GetBldAndSchema is the building flag. The local rewardGivenBld is set at once, so the
// next poll skips this slot even before a reload.
if( (int)currSchemaAndBldState[1]==1 && rewardGivenBld[i]==0){

long timeNow =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;

  // Uses >=, so a finish time equal to now pays out.
  if(timeNow >= currFin){
    rewardGivenBld[i] = 1;

    Array bldRwd = GiveBldReward(i);

    var p = bldRwd[0];
    var g = bldRwd[1];
    var f = bldRwd[2];
    int m = (int)bldRwd[3];

    dbFile.WriteSpecific("fsgPowerArray",0,(int)p);
    dbFile.WriteSpecific("fsgPowerArray",1,(int)g);
    dbFile.WriteSpecific("fsgPowerArray",2,(int)f);
    dbFile.WriteSpecific("giveRewardBld",i,1);

    // A fourth value of m marks puPurch[m - 1]; 0 marks nothing.
    if(m > 0)
    dbFile.WriteSpecific("puPurch",m-1,1);

    dbFile.WriteAll();
    
  }
} 

}


// Upgrade completed...give rewards
for(i=0;i<upgFinTime.Length;i++){

int currFin = upgFinTime[i];

if(currFin == 0) continue;

int upgStat = upgrades[i];

// Upgrades use the local upgrades flag directly, and their reward rows have a fifth value.
if(upgStat == 1 && rewardGivenUpg[i]==0){

long timeNow =  ( System.DateTime.Now.Ticks - timeSinceZero) / 10000000;

  if(timeNow >= currFin){
    rewardGivenUpg[i] = 1;

    Array upgRwd = GiveUpgradeReward(i);

    var p = upgRwd[0];
    var g = upgRwd[1];
    var f = upgRwd[2];
    var s = upgRwd[3];
    int m = (int)upgRwd[4];

    dbFile.WriteSpecific("fsgPowerArray",0,(int)p);
    dbFile.WriteSpecific("fsgPowerArray",1,(int)g);
    dbFile.WriteSpecific("fsgPowerArray",2,(int)f);
    dbFile.WriteSpecific("fsgPowerArray",3,(int)s);
    dbFile.WriteSpecific("giveRewardUpg",i,1);

    if(m > 0)
    dbFile.WriteSpecific("puPurch",m-1,1);

    dbFile.WriteAll();

  }

} 

}


}

/// <summary>
/// Decides whether the TajMahal object is shown. It needs no zero in the stored building, upgrade,
/// level, building-reward and upgrade-reward arrays, and the checks stop at the first zero. It
/// always ends by calling FinishBoardToDisplay.
/// </summary>
public virtual void ToBuildTajMahal() {

      blds = (int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
      upgrades = (int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
      lvlCompArr = (int[])dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int));

      rewardGivenBld = (int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));
      rewardGivenUpg = (int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));

      TajMahal = true;


      // Uses the shared field i as its loop counter.
      for(i=0;i<blds.Length;i++)
      if(blds[i] == 0){
      counter = 0;
      TajMahal = false;
      break;
      }

      if(TajMahal == true){
        for(i=0;i<upgrades.Length;i++)
        if(upgrades[i] == 0){
        counter = 0;
        TajMahal = false;
        break;
        }
      }

      if(TajMahal == true){
        for(i=0;i<lvlCompArr.Length;i++)
        if(lvlCompArr[i] == 0){
        counter = 0;
        TajMahal = false;
        break;
        }
      }
      if(TajMahal == true){
        for(i=0;i<rewardGivenBld.Length;i++)
        if(rewardGivenBld[i] == 0){
        counter = 0;
        TajMahal = false;
        break;
        }
      }
      if(TajMahal == true){
        for(i=0;i<rewardGivenUpg.Length;i++)
        if(rewardGivenUpg[i] == 0){
        counter = 0;
        TajMahal = false;
        break;
        }
      }

      if(TajMahal == true)
      TajMahalGO.SetActive(true);
      else
      TajMahalGO.SetActive(false);

      FinishBoardToDisplay();

}

/// <summary>
/// Returns to the overhead view, then may show an end board based on the premium flag and the count
/// of leading completed levels.
/// </summary>
public virtual void FinishBoardToDisplay() {

      epochAch.SetActive(false);
      inFPC = false;
      SelectCamera(3);
      desktop = false;

      blds = (int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
      upgrades = (int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
      lvlCompArr = (int[])dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int));

      rewardGivenBld = (int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));
      rewardGivenUpg = (int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));

      // allBldsDone ignores rewards and levels; it needs every building and upgrade flag to be
      // nonzero.
      bool allBldsDone = true;
      for(i=0;i<blds.Length;i++)
      if(blds[i] == 0){
      allBldsDone = false;
      break;
      }
      for(i=0;i<upgrades.Length;i++)
      if(upgrades[i] == 0){
      allBldsDone = false;
      break;
      }

      int levelsCompleted=0;

      // Only completed levels before the first 0 are counted, as in Start. Example: 1,1,0 gives 2.
      for(i=0;i<lvlCompArr.Length;i++){
              if(lvlCompArr[i] == 0){
              break;
              }
              levelsCompleted++;
      }

      // Premium with 100 or more levels picks CompNotBuilt or CompFullGame by allBldsDone.
      // Non-premium with 15 or more shows CompDemoGame regardless of buildings, and fewer levels
      // show nothing.
      if(sceneManagerInstance.isPremium == true && levelsCompleted >= 100){
        if( allBldsDone == false )
        ShowEndBoard(GameObject.Find("CompNotBuilt"));
        else
        ShowEndBoard(GameObject.Find("CompFullGame"));
      }else if(sceneManagerInstance.isPremium == false && levelsCompleted >= 15){
        ShowEndBoard(GameObject.Find("CompDemoGame"));
      }

}

/// <summary>
/// Moves the board object into view, sets gameComp so that OnGUI draws nothing, and disables the
/// joysticks; nowMove set to false lets mouse-down hits reach CheckWhichBoard.
/// </summary>
public virtual void ShowEndBoard(GameObject TempGO) {

  nowMove = false;
  gameComp = true;

  ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = false;
  ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
  ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
  ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = false;
  ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;

   TempGO.transform.position = new Vector3(-355,107,29);

}

/// <summary>
/// Moves the named board away and restores the overhead joystick set that matches camera 3.
/// GameObject.Find needs the board to be active.
/// </summary>
public virtual void HideEndBoard(string MoveMe) {

   GameObject TempGO = GameObject.Find(MoveMe);

   gameComp = false;

  ((LeftJoystick2)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick2))).enabled = true;
  ((LeftJoystick)GameObject.Find("LeftJoystick").GetComponent(typeof(LeftJoystick))).enabled = false;
  ((GUITexture)GameObject.Find("RightJoystick").GetComponent(typeof(GUITexture))).enabled = false;
  ((GUITexture)GameObject.Find("LeftJoystick").GetComponent(typeof(GUITexture))).enabled = true;
  ((RightJoystick)GameObject.Find("RightJoystick").GetComponent(typeof(RightJoystick))).enabled = false;

   TempGO.transform.position = new Vector3(-250,500,29);

}

/// <summary>
/// Only the three end-board names close a board; other hit names are ignored.
/// </summary>
public virtual void CheckWhichBoard(string GOname) {
   if(GOname == "CompDemoGame")
   HideEndBoard(GOname);

   if(GOname == "CompNotBuilt")
   HideEndBoard(GOname);

   if(GOname == "CompFullGame")
   HideEndBoard(GOname);
}
}
