/*
 * Runs the power-up system of a gem grid game. A meter fills from powerUpMeter, and once it
 * reaches scoreNeedToFillPowerUpMeter the power-up named by rx can be fired. Lightning, hourglass
 * and ankh need no target and fire through PowerbuttonClickedCheck. Hammer, bomb, row, cross and
 * same gems go through PowerUpCheckFunction, which first parses the clicked gem's grid cell into
 * newi and newj. Targeted effects fly an icon along a runtime clip, zero cells in mainGame's
 * cloneArray, set cascading and send "checkZeros". Update drives the timed effects and redraws the
 * meter every frame, using the references that Awake looks up.
 */
using UnityEngine;
using System.Collections;




[System.Serializable]
public class powerUps:MonoBehaviour
{

	public moveGems moveGemsInstance;
	public mainGame mainGameInstance;
	public scoreText scoreTextInstance;
	public levelBuilder levelBuilderInstance;
	public canonAnimation canonAnimationInstance;
	public starAnimation starAnimationInstance;
	public fileReadWrite fileReadWriteInstance;
	public achChk achChkInstance;
	public sceneManager sceneManagerInstance;
	public stateMaintainMusicScript stateMaintainScripMusicInstance;  
	public fileReadWrite db; 

	public GameObject PowerUpButton;
	/// <summary>
	/// Filled outside this class; once it reaches scoreNeedToFillPowerUpMeter, Update marks the
	/// power-up ready. Every fired power-up sets it back to 0.
	/// </summary>
	public int powerUpMeter=0; 
	public int scoreNeedToFillPowerUpMeter=15;
	public GameObject powerUpMeterTexture; 
	public GameObject powerUpFullTexture;
	/// <summary>
	/// Single characters cut from a clicked gem's name by IsValidObjectName; newi and newj hold
	/// them parsed as grid indices and are the target cell for hammer, bomb, cross, row and same
	/// gems.
	/// </summary>
	public string hitdowni;
	public string  hitdownj;
	public int  newi;  
	public int newj; 
	public int rows;
	public int cols;
	public int counter;  

	/// <summary>
	/// powerUpReady gates both firing paths, and PowerUpCheckFunction also needs powerUpClicked;
	/// powerUpActive marks a running ankh or an hourglass waiting to hand off its freeze.
	/// </summary>
	public bool powerUpReady = false; 
	public bool powerUpClicked = false; 
	public bool powerUpActive=false;
	/// <summary>
	/// Each flag starts a particle shutdown countdown in Update; both add to and reset the same
	/// timerForParticles.
	/// </summary>
	public bool lightningCalled = false;
	public bool bombCalled = false;

	/// <summary>
	/// Indexed in the order of powerUpsButtons: 0 hammer, 1 bomb, 2 lightning, 3 cross, 4
	/// hourglass, 5 row, 6 ankh, 7 same gems. timesPUUsed is loaded from the saved "puUse" entry,
	/// while powerUpUsedReset counts the same uses from zero since Start.
	/// </summary>
	public int[] timesPUUsed = new int[8];
	public int[] powerUpUsedReset = new int[8];
	public UnityScript.Lang.Array gameObjNameArray=new UnityScript.Lang.Array();
	public UnityScript.Lang.Array powerUpsButtons = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array lightningEmitterArray=new UnityScript.Lang.Array();
	public UnityScript.Lang.Array bombEmitterArray=new UnityScript.Lang.Array();

	public string rx;//from the powerUpButtons, assign it when the button is clicked.


	public float timerForAnkh = 0.0f;
	public int secondsForAnkh = 0;

	/// <summary>
	/// Random.Range with ints excludes its maximum, so the lightning count is drawn from 5 to 8.
	/// </summary>
	public int randomNumberForLightningPowerUp; 
	public int  counterForRandomNumberLightning=0;  
	public int minRangeForLightningPowerUp=5; 
	public int maxRangeForLightningPowerUp=9; 
	public int randomNumberIvalue; 
	public int randomNumberJvalue;
	public string currentPowerUpAnim;
	public GameObject tempPUIcon;
	/// <summary>
	/// Position of the icon before PlayAnimations moved it; each effect restores it when it removes
	/// the "moveHammer" clip.
	/// </summary>
	public Vector3 tempPUInit;
	public int testPowerUpUseCount=0;
	public GameObject tempPart; 
	public AnimationClip canonClip;
	public bool calledOnce = false;
	public float timer = 0.0f;
	public float timerForParticles = 0.0f;
	public ParticleEmitter bombParticles;
	public ParticleEmitter lightningParticles;

	public GameObject goAnkh;
	public TextMesh ankhText2;

	public GameObject hourGlass;
	/// <summary>
	/// Chooses the sound PlayAnimations plays after the flight: 1 hammer, 2 bomb, 3 row, 4 same
	/// gems, 5 cross. Value 4 has no branch there; same gems plays its sound directly.
	/// </summary>
	public int counterPowerUpSounds=0;



/// <summary>
/// Every collaborator is found by scene object name or on this GameObject; fileReadWriteInstance
/// and db end up as the same component.
/// </summary>
public void  Awake (){
		goAnkh=GameObject.Find("AnkhText");
		ankhText2=(TextMesh)GameObject.Find("AnkhText2").GetComponent("TextMesh");
		
		powerUpMeterTexture=GameObject.Find("PowerUpButton").transform.Find("PowerupMeter").gameObject;
		powerUpFullTexture=GameObject.Find("PowerUpButton").transform.Find("PowerupFull").gameObject;
		canonAnimationInstance=(canonAnimation)GameObject.Find("PU312").GetComponent("canonAnimation");
		starAnimationInstance=(starAnimation)GameObject.Find("PU51").GetComponent("starAnimation");
		
		GameObject goFileManager=GameObject.Find("FileManager");
		achChkInstance=(achChk)goFileManager.GetComponent("achChk");
		fileReadWriteInstance=(fileReadWrite)goFileManager.GetComponent("fileReadWrite");//for buying powerUps.
		sceneManagerInstance=(sceneManager)goFileManager.GetComponent("sceneManager");
		stateMaintainScripMusicInstance=(stateMaintainMusicScript)goFileManager.GetComponent("stateMaintainMusicScript");
		db=(fileReadWrite)goFileManager.GetComponent("fileReadWrite");
		
		
		moveGemsInstance=(moveGems)this.gameObject.GetComponent("moveGems");
		mainGameInstance=(mainGame)this.gameObject.GetComponent("mainGame");
		scoreTextInstance=(scoreText)this.gameObject.GetComponent("scoreText");
		levelBuilderInstance=(levelBuilder)this.gameObject.GetComponent("levelBuilder");
		
		// This order fixes the indices used by timesPUUsed, powerUpUsedReset and
		// mainGame.powerUpActive.
		powerUpsButtons=new UnityScript.Lang.Array("hammerPowerUpButton","bombPowerUpButton","lightningPowerUpButton","crossPowerUpButton","hourglassPowerUpButton","rowPowerUpButton","ankhPowerUpButton","sameGemsPowerUpButton");
	}



	// Use this for initialization
public void  Start (){
		scoreNeedToFillPowerUpMeter=15;
		gameObjNameArray=new UnityScript.Lang.Array("blueSquare", "greenSphere","orangeCapsule","redSquare","purpleSphere");
		rows=mainGameInstance.rows;
		cols=mainGameInstance.cols;

		// Each saved purchase flag equal to 1 shows the empty meter (cutoff 1) and hides the full
		// texture. If the first flag is not 1, the full texture is shown instead, but any later
		// flag of 1 switches back to the empty meter.
		var puPurch=fileReadWriteInstance.ReadSpecific("puPurch");
		
		for(int l=0;l<puPurch.length;l++){
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(puPurch[l], 1))
			{
				powerUpMeterTexture.SetActive(true);
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
				powerUpFullTexture.SetActive(false);	
			}
			else if(l==0)
			{
				powerUpMeterTexture.SetActive(false);
				powerUpFullTexture.SetActive(true);			
			}
		}
		// Replaces the 8-element default with the saved usage list, at whatever length was saved.
		timesPUUsed =(int[])db.ReadSpecific("puUse").ToBuiltin(typeof(int));
		goAnkh.GetComponent<TextMesh>().text=scoreTextInstance.ankhMultiplier.ToString();
		ankhText2.text=scoreTextInstance.ankhMultiplier.ToString();
		rx="";//no power up
		powerUpUsedReset=new int[8];
}
	
	// Update is called once per frame
public void  Update (){

		// Checked every frame, so the full texture stays on until a fired power-up resets the
		// meter.
		if (powerUpMeter >= scoreNeedToFillPowerUpMeter) {
			
			powerUpReady = true;
			powerUpMeterTexture.SetActive(false);
			powerUpFullTexture.SetActive(true);
			
		}
	
//ankh n hourglass have a time duration which needs to be calc in the update function.

		if (rx.Equals("ankhPowerUpButton")  )
		{
			AnkhPowerUpTime();
		}
		// Acts only on the first frame after PowerbuttonClickedCheck sets powerUpActive; from then
		// on the freeze is driven through levelBuilder.
		if (rx.Equals("hourglassPowerUpButton")) 
			{
			HourglassPowerUpTime();
			}




	// Counts up to five seconds, then clears calledOnce.
	if (calledOnce)
		{	
			timer=timer+Time.deltaTime;
			if(timer >=5 ){
			calledOnce=false;
			
			}

		}


		// Lightning particles stop after 1 second and bomb particles after 2 seconds.
		if(lightningCalled)
		{
			timerForParticles=timerForParticles+Time.deltaTime;
			if(timerForParticles>=1){

				timerForParticles=0.0f;
				lightningCalled=false;
				DisableParticleEffect();
			}
		}
		if(bombCalled)
		{
			timerForParticles=timerForParticles+Time.deltaTime;
			if(timerForParticles>=2){
				
				timerForParticles=0.0f;
				bombCalled=false;
				DisableBombParticleEffect();
			}
		}


		//=====PowerUps meter===
		if (mainGameInstance.puNotBought == 0) { //PU are there

			// InverseLerp(15, 0, meter) maps the meter to the alpha cutoff: 1 at 0 and 0 at 15.
			// For example, meter 6 gives (6-15)/(0-15) = 0.6. If the stored cutoff is below 0.05,
			// it is set to 0.05 for one frame, and the next frame computes it again.
			if(powerUpMeterTexture.GetComponent<Renderer>().material.GetFloat("_Cutoff")>=0.05f)
			{
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp(scoreNeedToFillPowerUpMeter, 0, powerUpMeter));
			}else{ //start the meter at min value
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0.05f);
			}
		}
}








public  void AnkhPowerUpTime(){
		
		 // The timer runs only while powerUpActive. secondsForAnkh must exceed 15, so the effect
		 // ends once 16 whole seconds have passed. The reset restores multiplier 1, clears the
		 // timers and the meter, and restores both text colors.
		 if (powerUpActive==true) 
		{ //time is 15 seconds
			timerForAnkh = timerForAnkh+Time.deltaTime;
			secondsForAnkh=Mathf.FloorToInt(timerForAnkh);
		if(secondsForAnkh>15)
		{	
				powerUpActive=false;
				powerUpReady = false;
				powerUpMeter = 0;
				scoreTextInstance.ankhMultiplier=1;
				secondsForAnkh = 0;
				timerForAnkh = 0.0f;
				goAnkh.GetComponent<TextMesh>().text=scoreTextInstance.ankhMultiplier.ToString();
				ankhText2.text=scoreTextInstance.ankhMultiplier.ToString();
				goAnkh.GetComponent<TextMesh>().GetComponent<Renderer>().material.color=Color.white;
				ankhText2.GetComponent<Renderer>().material.color=Color.black;


		}
		}
}

/// <summary>
/// Sets multiplier 5 for scoring, recolors both ankh texts and empties the meter display.
/// powerUpActive lets Update's AnkhPowerUpTime count down, for as long as rx stays
/// "ankhPowerUpButton".
/// </summary>
public  void AnkhPowerUpFunction(){
	
		scoreTextInstance.ankhMultiplier=5;
		TextMesh goT=null;
		goT=(TextMesh)goAnkh.GetComponent("TextMesh");
		goT.text=scoreTextInstance.ankhMultiplier.ToString();
		ankhText2.text=scoreTextInstance.ankhMultiplier.ToString();
		goT.GetComponent<Renderer>().material.color=new Color(0.85f,0,0,0.9f);
		ankhText2.GetComponent<Renderer>().material.color=Color.white;
		powerUpMeterTexture.SetActive(true);
		powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
		powerUpFullTexture.SetActive(false);
		powerUpActive=true;
}

public  void HourglassPowerUpTime(){
		
		 // Clearing powerUpActive makes this fire once; levelBuilder then owns the freeze timing.
		 if (powerUpActive==true) 
		{
		powerUpMeter=0;
			powerUpActive=false;
			powerUpReady = false;
		levelBuilderInstance.timeFrzPU=true;//start time freeze timer now
	
		}
}


/// <summary>
/// Handles the power-ups that need no target cell, and does nothing unless powerUpReady. Each
/// branch bumps its usage counters, fires, resets the meter and flags, and sets
/// mainGame.powerClicked to 0. With sound setting 1 the clip is stopped; otherwise it is played.
/// </summary>
public  void PowerbuttonClickedCheck(){
	
		if (powerUpReady == true) {
			powerUpClicked = true;
			if(rx.Equals("lightningPowerUpButton"))//if powerup button is the Lightning
			{
				testPowerUpUseCount=testPowerUpUseCount+1;
				timesPUUsed[2]=timesPUUsed[2]+1;
				powerUpUsedReset[2]=powerUpUsedReset[2]+1;
				LightningPowerUpFunction();
				powerUpMeter = 0;
				powerUpReady = false;
				powerUpClicked = false;
				mainGameInstance.powerClicked=0;
				if(stateMaintainScripMusicInstance.sound==1)
					sceneManagerInstance.soundLighting.Stop();
				else
					sceneManagerInstance.soundLighting.Play();
			}
			if(rx.Equals("hourglassPowerUpButton"))//if powerup button is the Hourglass
			{
				testPowerUpUseCount=testPowerUpUseCount+1;
				timesPUUsed[4]=timesPUUsed[4]+1;
				powerUpUsedReset[4]=powerUpUsedReset[4]+1;
				powerUpActive=true;
				// Only the spawned hourglass is set up here; the freeze itself starts in the next
				// Update through HourglassPowerUpTime.
				GameObject hgIns=(GameObject)Instantiate(hourGlass, new Vector3(-3.66f,2,6), Quaternion.Euler(270,180,0));
				powerUpMeterTexture.SetActive(true);
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
				powerUpFullTexture.SetActive(false);
				powerUpMeter = 0;
				powerUpReady = false;
				powerUpClicked = false;
				mainGameInstance.powerClicked=0;
				if(stateMaintainScripMusicInstance.sound==1)
					sceneManagerInstance.soundFreezeStart.Stop();
				else
					sceneManagerInstance.soundFreezeStart.Play();

			}
			if(rx.Equals("ankhPowerUpButton"))//if powerup button is the Ankh
			{
				testPowerUpUseCount=testPowerUpUseCount+1;
				timesPUUsed[6]=timesPUUsed[6]+1;
				powerUpUsedReset[6]=powerUpUsedReset[6]+1;
				AnkhPowerUpFunction();
				powerUpMeter = 0;
				powerUpReady = false;
				powerUpClicked = false;
				mainGameInstance.powerClicked=0;
				if(stateMaintainScripMusicInstance.sound==1)
					sceneManagerInstance.SoundAnkh.Stop();
				else
					sceneManagerInstance.SoundAnkh.Play();

			}
				
			
		}
}

/// <summary>
/// The name in mainGame.objectName1 must parse to a gem cell, which also sets newi and newj. Row
/// and cross wait for the icon flight before acting. Hammer and bomb start as separate coroutines,
/// so the meter is reset here before their effects finish. The achievement check runs whenever the
/// name is valid, even with no power-up ready.
/// </summary>
public  IEnumerator PowerUpCheckFunction(){
		bool chkValid=IsValidObjectName(mainGameInstance.objectName1);
		if(chkValid){
		if (powerUpReady&&powerUpClicked) { //if there no powerUp this code doesn't run
			if(rx.Equals("hammerPowerUpButton")){
				counterPowerUpSounds=1;
			testPowerUpUseCount=testPowerUpUseCount+1;
			timesPUUsed[0]=timesPUUsed[0]+1;
			powerUpUsedReset[0]=powerUpUsedReset[0]+1;
				StartCoroutine(HammerPowerUpFunction());


			}else if(rx.Equals("bombPowerUpButton")){
				counterPowerUpSounds=2;
			testPowerUpUseCount=testPowerUpUseCount+1;
			timesPUUsed[1]=timesPUUsed[1]+1;
			powerUpUsedReset[1]=powerUpUsedReset[1]+1;
				StartCoroutine(BombPowerUpFunction());
			
			}
			else if(rx.Equals("rowPowerUpButton")){
				counterPowerUpSounds=3;
			testPowerUpUseCount=testPowerUpUseCount+1;
			timesPUUsed[5]=timesPUUsed[5]+1;
			powerUpUsedReset[5]=powerUpUsedReset[5]+1;
				// The cannon flies toward the target gem's z, then canonAnimation takes over;
				// RemoveCanonAnimation later restores the icon.
				yield return StartCoroutine(PlayAnimations(GameObject.Find("PU31")));
				canonAnimationInstance.CanonBallAnimation();

				powerUpMeterTexture.SetActive(true);
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
				powerUpFullTexture.SetActive(false);
			}else if(rx.Equals("sameGemsPowerUpButton")){
				// Same gems has no icon flight; its sound plays before the star effect.
				if(stateMaintainScripMusicInstance.sound==1)
					sceneManagerInstance.soundLighting.Stop();
				else
					sceneManagerInstance.soundLighting.Play();
				counterPowerUpSounds=4;
				

			testPowerUpUseCount=testPowerUpUseCount+1;
			timesPUUsed[7]=timesPUUsed[7]+1;
			powerUpUsedReset[7]=powerUpUsedReset[7]+1;
				
				starAnimationInstance.InstantiateStar(newi,newj);//For particle effect

				powerUpMeterTexture.SetActive(true);
				powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
				powerUpFullTexture.SetActive(false);
			}
			else if(rx.Equals("crossPowerUpButton")){
				counterPowerUpSounds=5;
			testPowerUpUseCount=testPowerUpUseCount+1;
			timesPUUsed[3]=timesPUUsed[3]+1;
			powerUpUsedReset[3]=powerUpUsedReset[3]+1;
				yield return StartCoroutine(PlayAnimations(GameObject.Find("PU61")));
				CrossPowerUpFunction();
			}

			// Reached for any rx once ready and clicked, including names with no branch above.
			powerUpMeter = 0;
			powerUpReady = false;
			powerUpClicked = false;
			mainGameInstance.powerClicked=0;

				}
			StartCoroutine(achChkInstance.CheckAfterUse());
		}

}

/// <summary>
/// Zeros one cell and marks cascading, but sends no checkZeros itself.
/// </summary>
public  void DestroySameGemsPowerUpFunction(int newi,int newj){
	
		mainGameInstance.cloneArray[newi, newj]=0;
		mainGameInstance.cascading=true;
}

/// <summary>
/// SendMessage reaches every component on this GameObject that has a checkZeros method.
/// </summary>
public  void CallCheckZeros(){
	
		SendMessage("checkZeros");
}

/// <summary>
/// cascading is set before the flight. Cell (i, j) sits at world x = 2i+1, z = 2j+1, so newi 2,
/// newj 3 places the particle at (5, 1.8, 7). The particle is destroyed after 0.1 s, before
/// checkZeros runs.
/// </summary>
public  IEnumerator HammerPowerUpFunction(){
	
		mainGameInstance.cascading=true;
		tempPUIcon=GameObject.Find("PU01"); //Hammer
		yield return StartCoroutine(PlayAnimations(tempPUIcon));

		mainGameInstance.cloneArray[newi,newj]=0;//this destroys the gem value with gameObject name
		GameObject tempgo=null;
		tempgo=Instantiate(tempPart,new Vector3((2*newi+1), 1.8f, (2*newj+1)), Quaternion.identity) as GameObject;
		yield return new WaitForSeconds(0.1f);
		Destroy(tempgo);
		// Removing the clip lets the next PlayAnimations add a fresh "moveHammer" to this icon.
		tempPUIcon.animation.RemoveClip("moveHammer");
		tempPUIcon.transform.position = tempPUInit;
		SendMessage("checkZeros");
		powerUpMeterTexture.SetActive(true);
		powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
		powerUpFullTexture.SetActive(false);
}


/// <summary>
/// Builds the name as i, then mainGame's type name for the gem value, then j. For example, cell (3,
/// 5) holding value 4 looks up "3" + name[3] + "5". The found object's name is returned.
/// </summary>
public  string ReturnGameObjectName(int tempi,int tempj){
	
		// Gem values are 1-based, so gemValue names gameObjNameArray[gemValue-1].
		int gemValue=mainGameInstance.array[tempi,tempj];
		GameObject target=GameObject.Find(tempi.ToString()+mainGameInstance.gameObjNameArray[gemValue-1]+tempj.ToString());//gets the required G0 to be destroyed
		return target.name;
}


/// <summary>
/// Moves the icon to the launch point and builds a clip at runtime. The clip runs x from 18.55 to
/// the target, y from 3 to 5 and z from 2 to the target, over one second of curve time. Speed 2
/// plays it in about 0.5 s, while the coroutine waits a full second before the sound. For newi 2,
/// newj 3 the target is x 5, z 7.
/// </summary>
public  IEnumerator PlayAnimations(GameObject useMe){
	
		tempPUIcon=useMe;
		tempPUInit=tempPUIcon.transform.position;
		tempPUIcon.transform.position = new Vector3(18.55f, 1, 2);

AnimationCurve curve = null;
AnimationCurve curve2 = null;
		// The cannon (PU31) flies to x -1.5 at the target gem's own z, beyond the column at x 1
		// where i is 0, rather than onto the cell.
		if(tempPUIcon.name.Equals("PU31")){
			string gameObjectName=ReturnGameObjectName(newi,newj);
			float Zposition=GameObject.Find(gameObjectName).transform.position.z;
			curve = AnimationCurve.Linear(0.0f, 18.55f, 1, -1.5f);
			curve2=AnimationCurve.Linear(0.0f, 2, 1, Zposition);
			
		}else{
			
			curve = AnimationCurve.Linear(0.0f, 18.55f, 1, (2*newi+1));
			curve2=AnimationCurve.Linear(0.0f, 2, 1, (2*newj+1));

		}

		AnimationCurve curve1 = AnimationCurve.Linear(0.0f, 3, 1, 5);
		AnimationClip clip = new AnimationClip();           
		clip.SetCurve("", typeof(Transform), "localPosition.x", curve);
		clip.SetCurve("", typeof(Transform), "localPosition.y", curve1);
		clip.SetCurve("", typeof(Transform), "localPosition.z", curve2);
		tempPUIcon.animation.AddClip(clip, "moveHammer");  
		tempPUIcon.animation.wrapMode = WrapMode.Once;
		tempPUIcon.animation["moveHammer"].speed = 2;
		tempPUIcon.animation.Play("moveHammer");
		yield return new WaitForSeconds(1);
		// Row and cross reuse the hammer sound.
		if(counterPowerUpSounds==1){
			if(stateMaintainScripMusicInstance.sound==1)
				sceneManagerInstance.soundHammer.Stop();
			else
				sceneManagerInstance.soundHammer.Play();
		}
		else if(counterPowerUpSounds==2){
			if(stateMaintainScripMusicInstance.sound==1)
				sceneManagerInstance.soundBomb.Stop();
			else
				sceneManagerInstance.soundBomb.Play();
		}
		else if(counterPowerUpSounds==3){
			if(stateMaintainScripMusicInstance.sound==1)
				sceneManagerInstance.soundHammer.Stop();
			else
				sceneManagerInstance.soundHammer.Play();
		}
		else if(counterPowerUpSounds==5){
			if(stateMaintainScripMusicInstance.sound==1)
				sceneManagerInstance.soundHammer.Stop();
			else
				sceneManagerInstance.soundHammer.Play();
		}

}

/// <summary>
/// bombCalled is set before the one-second flight, so the two-second particle countdown stops
/// emission about one second after BombParticleEffect runs.
/// </summary>
public  IEnumerator BombPowerUpFunction(){ 
	bombCalled = true;
	yield return StartCoroutine(PlayAnimations(GameObject.Find("PU11")));
	BombParticleEffect(newi, newj);
	// Clears the 3x3 block centred on the target, checking newi against cols and newj against
	// rows. Interior targets clear 9 cells, edges 6 and corners 4. For example, newi 0, newj 0
	// clears (0,0), (0,1), (1,0) and (1,1).
	if(newi<cols-1 && newi>0 && newj<rows-1 && newj>0){
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[(newi+1),newj]=0;
		mainGameInstance.cloneArray[(newi+1),(newj+1)]=0;
		mainGameInstance.cloneArray[(newi+1),(newj-1)]=0;
		mainGameInstance.cloneArray[newi,(newj+1)]=0;
		mainGameInstance.cloneArray[newi,(newj-1)]=0;
		mainGameInstance.cloneArray[(newi-1),(newj+1)]=0;
		mainGameInstance.cloneArray[(newi-1),newj]=0;
		mainGameInstance.cloneArray[(newi-1),(newj-1)]=0;
	}else if(newi<cols-1 && newi>0 && newj==0)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[(newi-1),newj]=0;
		mainGameInstance.cloneArray[(newi+1),newj]=0;
		mainGameInstance.cloneArray[(newi-1),(newj+1)]=0;
		mainGameInstance.cloneArray[(newi),(newj+1)]=0;
		mainGameInstance.cloneArray[(newi+1),(newj+1)]=0;
	}else if(newi<cols-1 && newi>0 && newj==rows-1)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[(newi-1),newj]=0;
		mainGameInstance.cloneArray[(newi+1),newj]=0;
		mainGameInstance.cloneArray[(newi-1),(newj-1)]=0;
		mainGameInstance.cloneArray[newi,(newj-1)]=0;
		mainGameInstance.cloneArray[(newi+1),(newj-1)]=0;

	}else if(newi==0 && newj<rows-1 && newj>0)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[(newi),newj+1]=0;
		mainGameInstance.cloneArray[(newi),newj-1]=0;
		mainGameInstance.cloneArray[(newi+1),newj+1]=0;
		mainGameInstance.cloneArray[(newi+1),newj]=0;
		mainGameInstance.cloneArray[(newi+1),newj-1]=0;

	}else if(newi==cols-1 && newj<rows-1 && newj>0)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[newi,newj+1]=0;
		mainGameInstance.cloneArray[newi,newj-1]=0;
		mainGameInstance.cloneArray[(newi-1),newj+1]=0;
		mainGameInstance.cloneArray[(newi-1),newj]=0;
		mainGameInstance.cloneArray[(newi-1),newj-1]=0;

	}else if(newi==0 && newj==0)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[newi,newj+1]=0;
		mainGameInstance.cloneArray[newi+1,newj]=0;
		mainGameInstance.cloneArray[newi+1,newj+1]=0;
	

	}else if(newi==0 && newj==rows-1)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[newi+1,newj]=0;
		mainGameInstance.cloneArray[newi+1,newj-1]=0;
		mainGameInstance.cloneArray[newi,newj-1]=0;

	}else if(newi==cols-1 && newj==rows-1)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[newi-1,newj]=0;
		mainGameInstance.cloneArray[newi-1,newj-1]=0;
		mainGameInstance.cloneArray[newi,newj-1]=0;

	}else if(newi==cols-1 && newj==0)
	{
		mainGameInstance.cloneArray[newi,newj]=0;
		mainGameInstance.cloneArray[newi,newj+1]=0;
		mainGameInstance.cloneArray[newi-1,newj+1]=0;
		mainGameInstance.cloneArray[newi-1,newj]=0;

	}
	mainGameInstance.cascading=true;
	SendMessage("checkZeros");
	
	// Restores the bomb icon after checkZeros has been sent.
	tempPUIcon=GameObject.Find("PU11"); //Bomb
	tempPUIcon.animation.RemoveClip("moveHammer");
	tempPUIcon.transform.position = tempPUInit;
	powerUpMeterTexture.SetActive(true);
	powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
	powerUpFullTexture.SetActive(false);
}


/// <summary>
/// Spawns above the cell at height 5 and keeps the emitter so DisableBombParticleEffect can stop
/// it.
/// </summary>
public  void BombParticleEffect(int newi,int newj){
		
		Vector3 newPos=new Vector3(2*newi+1, 5, 2*newj+1);
		ParticleEmitter createPart=Instantiate(bombParticles, newPos, this.gameObject.transform.rotation)as ParticleEmitter;
		bombEmitterArray.Push(createPart);
}

public  void LightningParticleEffect(int newi,int newj){
	
		Vector3 newPos=new Vector3(2*newi+1, 5, 2*newj+1);
		ParticleEmitter createPart=(ParticleEmitter)Instantiate(lightningParticles, newPos, this.gameObject.transform.rotation);
		lightningEmitterArray.Push(createPart);
}

/// <summary>
/// Stops only the first stored emitter and empties the list; emission stops, but the object is not
/// destroyed.
/// </summary>
public  void DisableBombParticleEffect(){
	
ParticleEmitter gotB=(ParticleEmitter)bombEmitterArray[0];
		bombEmitterArray.length=0;
		gotB.emit=false;
}

/// <summary>
/// Stops every emitter from the last lightning strike and empties the list for the next one.
/// </summary>
public  void DisableParticleEffect(){//for lightning
	
		for(int i=0;i<lightningEmitterArray.length;i++)
		{	ParticleEmitter got=(ParticleEmitter)lightningEmitterArray[i];
			got.emit=false;
		}
		lightningEmitterArray.length=0;
}

/// <summary>
/// Zeros one cell and sets cascading; no checkZeros is sent here.
/// </summary>
public  void RowPowerUpFunction(int downi,int downj){
	
		mainGameInstance.cascading=true;
	
		mainGameInstance.cloneArray[downi,downj]=0;
}

/// <summary>
/// Restores the cannon icon to its pre-flight position and starts moveGems.TryThisUpdated.
/// </summary>
public  void RemoveCanonAnimation(){
	
		tempPUIcon=GameObject.Find("PU31"); //Canon
		tempPUIcon.animation.RemoveClip("moveHammer");
		tempPUIcon.transform.position = tempPUInit;
		StartCoroutine(moveGemsInstance.TryThisUpdated());
}


/// <summary>
/// Picks n from 5 to 8, and counter &lt;= n runs n+1 tries, so 6 to 9 random cells are tried. A try
/// that lands on an already cleared or repeated cell clears nothing, so fewer gems may go. i is
/// drawn below rows and j below cols.
/// </summary>
public  void LightningPowerUpFunction(){
	
	lightningCalled=true;
	
	randomNumberForLightningPowerUp = Mathf.Abs(Random.Range(minRangeForLightningPowerUp, maxRangeForLightningPowerUp));
	counter=0;
	while(counter <= randomNumberForLightningPowerUp)
	{
		randomNumberIvalue = Mathf.Abs(Random.Range(0, rows));
		randomNumberJvalue = Mathf.Abs(Random.Range(0, cols));
		if(mainGameInstance.cloneArray[randomNumberIvalue,randomNumberJvalue]!=0)
		{
			LightningParticleEffect(randomNumberIvalue,randomNumberJvalue);
			mainGameInstance.cloneArray[randomNumberIvalue,randomNumberJvalue]=0;
		}
		counter++;
	}
	
	mainGameInstance.cascading=true;
	SendMessage("checkZeros");
	powerUpMeterTexture.SetActive(true);
	powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
	powerUpFullTexture.SetActive(false);
}


/// <summary>
/// Reads the cell value before zeroing it. Values 1 to 4 add 20*epch*ankhMultiplier*perTile for
/// that resource to scoreCounter[0]. For example, value 2 with epch 1, multiplier 5 and goldPerTile
/// 3 adds 300. Value 0 and values of 5 or more add nothing.
/// </summary>
public  void CrossPowerUpFunction(){

int temp = mainGameInstance.cloneArray[newi,newj];
		mainGameInstance.cloneArray[newi,newj]=0;
		if(temp<5 ){
		if(temp==1)
			scoreTextInstance.scoreCounter[0]+=20*mainGameInstance.epch*scoreTextInstance.ankhMultiplier*scoreTextInstance.suppPerTile;
		else if(temp==2)
			scoreTextInstance.scoreCounter[0]+=20*mainGameInstance.epch*scoreTextInstance.ankhMultiplier*scoreTextInstance.goldPerTile;
		else if(temp==3)
			scoreTextInstance.scoreCounter[0]+=20*mainGameInstance.epch*scoreTextInstance.ankhMultiplier*scoreTextInstance.foodPerTile;
		else if(temp==4)
			scoreTextInstance.scoreCounter[0]+=20*mainGameInstance.epch*scoreTextInstance.ankhMultiplier*scoreTextInstance.axMPerTile;
		
		}
		
		mainGameInstance.cascading=true;
		SendMessage("checkZeros");
		// The same meter and flag reset is done again by PowerUpCheckFunction after this returns.
		powerUpMeter = 0;
		powerUpReady = false;
		powerUpClicked = false;
		tempPUIcon=GameObject.Find("PU61"); //Cross
		tempPUIcon.animation.RemoveClip("moveHammer");
		tempPUIcon.transform.position = tempPUInit;
		powerUpMeterTexture.SetActive(true);
		powerUpMeterTexture.GetComponent<Renderer>().material.SetFloat("_Cutoff", 1); //values between 0 and 1
		powerUpFullTexture.SetActive(false);
}

	
/// <summary>
/// Takes characters 1 to 4 and matches them against the first four characters of each gem type
/// name. On a match, the first character is parsed as newi and the last as newj. For example,
/// "3redSquare5" gives "redS", which matches "redSquare", so newi is 3 and newj is 5. Otherwise it
/// returns false and leaves newi and newj unchanged.
/// </summary>
public  bool IsValidObjectName(string objName){
	//good enough for selecting a gem using i,j
		if(objName.Contains("PowerUpButton")){
		return false;
		}else if(objName.Length>4)//for length 5 or above
		{string strHead=objName.Substring(1,4);
		
			for(int swng=0;swng<gameObjNameArray.length;swng++)
			{	string strAsHead=(string)gameObjNameArray[swng];
				string strAsHd=strAsHead.Substring(0,4);
				if(strHead==strAsHd){
					hitdowni=objName.Substring(0,1);
					newi=UnityScript.Lang.UnityBuiltins.parseInt(hitdowni);
					hitdownj=objName.Substring(objName.Length-1,1);
					newj=UnityScript.Lang.UnityBuiltins.parseInt(hitdownj);
					return true;
				}
			}
		}
		return false;
}


/// <summary>
/// Finds rx among powerUpsButtons ignoring case, passes its index to mainGame and loads it, then
/// spawns mainGame.purpleSphere at the launch area, named after rx. All of this runs during the
/// call and returns an empty enumerator, so StartCoroutine finishes at once. With puNotBought 1,
/// mainGame loads its no-power-up state instead.
/// </summary>
public  IEnumerator InstantiatePowerUpButtons(){ 
	
		if(mainGameInstance.puNotBought==0)
		{
			for(int pW=0;pW<powerUpsButtons.length;pW++)
			{	string powStr=(string)powerUpsButtons[pW];
				string powStrLwr=powStr.ToLower();
				if(powStrLwr==rx.ToLower()){//just to make sure no case sensitive issue
					mainGameInstance.powerUpActive=pW;//the button number to enable only that button's functionality

					mainGameInstance.LoadPowerUp(pW);
					PowerUpButton=mainGameInstance.purpleSphere;
					Vector3 buttonPos = new Vector3(18.55f,3,2);
					Quaternion ro=Quaternion.identity;
					GameObject doPowerUstuff=(GameObject)Instantiate(PowerUpButton, buttonPos, ro);
					doPowerUstuff.name=rx;//use the rollover "rx" here for the identity.
					break;
			}
			}
		}else if(mainGameInstance.puNotBought==1){
			mainGameInstance.LoadNoPowerUp();
		}
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
}
}
