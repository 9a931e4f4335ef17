/*
 * Decides which building models the menu scene shows, based on saved progress. Start waits until
 * the fileReadWrite component reports its file ready. GetValuesFromDB then reads the saved arrays
 * and collects each building's root, built and unbuilt objects by name, and WhatToDisplay switches
 * them on or off. RepeatThis re-reads only the saved building, upgrade and reward arrays and
 * redraws, reusing the object lists gathered once.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[ System.Serializable ]
public class buildingMainMenu : MonoBehaviour
{
	public fileReadWrite dbFile;

	public int[] blds				=	new int[25];
	public int[] upgs				=	new int[10];
	public int[] bldReward			=	new int[25];
	public int[] upgReward			=	new int[10];
	public int[] doesBldHaveUpg		=	new int[25];
	
	public  Array bldNames			=	new Array();

	public  Array bldGOs			=	new Array();
	public  Array bldUnbuilt		=	new Array();
	public  Array bldBuilt			=	new Array();

	public  GameObject tajMahal;
	
	public  int[] levelComp 		= 	new int[100];
	
	public  virtual void Awake()
	{
		dbFile		=	GameObject.Find("FileManager").GetComponent<fileReadWrite>();
		tajMahal	=   GameObject.Find("TajMahal");
	}
	
	public	virtual	IEnumerator Start()
	{	
		// Time scale carries over between scenes, so it is reset to normal here.
		Time.timeScale 	= 	1;
		// Polls once per frame until the file is ready, because every read below goes through
		// dbFile.
		if (! dbFile.fileReady)		{	while(true)
										{	
											yield return typeof(WaitForEndOfFrame);
											if ( dbFile.fileReady)
											{	break;	}
										}
									}	

		yield return StartCoroutine(GetValuesFromDB());
	 	yield return StartCoroutine(WhatToDisplay());
	}
	
	public  virtual void Update ()
	{
		
	}
	
	public  virtual IEnumerator RefreshValues()
	{
		blds			=	(int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
		upgs			=	(int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
		bldReward		=	(int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));
		upgReward		=	(int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));	
		yield break;
	}
	
	public  virtual IEnumerator GetValuesFromDB()
	{
		levelComp		=   (int[])dbFile.ReadSpecific("lvlComp").ToBuiltin(typeof(int));
		blds			=	(int[])dbFile.ReadSpecific("bldArr").ToBuiltin(typeof(int));
		upgs			=	(int[])dbFile.ReadSpecific("upgArr").ToBuiltin(typeof(int));
		bldReward		=	(int[])dbFile.ReadSpecific("giveRewardBld").ToBuiltin(typeof(int));	
		upgReward		=	(int[])dbFile.ReadSpecific("giveRewardUpg").ToBuiltin(typeof(int));	

		bldNames 		=	new string[] {"Hut", "Field", "PashupatiTemple", "SawMill" ,
		 				 "TheGreatBath", "QutubMinar", "GoldenTemple", "Mine", "Granary" ,
						 "Claypit", "Redfort", "Smithy", "Well" , "Townsquare" ,
						 "Pottery", "JamaMasjid", "Quarry" , "Tavern" , "School",
						 "Windmill", "GatewayofIndia", "Market", "Boats", "Lighthouse", "Fountain"};
		
		// Maps a building index to its upgrade index in upgs and upgReward, or to -1 when the
		// building has none; for example, building 3 (SawMill) uses upgrade 1.
		doesBldHaveUpg	=	new int[] {-1,0,-1,1,-1,-1,-1,2,3,-1,-1,4,5,-1,-1,-1,6,7,-1,-1,-1,8,9,-1,-1};
	
		GameObject	bldGrp;
		string		bldBase;
		GameObject	bldGroup;
		
		// Each name needs a scene object with children "<name>Bld" and "Unbuilt<name>"; for
		// example, "Hut" needs "HutBld" and "UnbuiltHut". A missing child makes transform.Find
		// return null, and the loop throws.
		for( int i = 0 ; i < 25; i++)
		{
			string temp		=	(string)bldNames[i];
			bldGrp			=	GameObject.Find(temp);
			// Push appends, so the three lists line up with bldNames by index only if this runs
			// once.
			bldGOs.Push(bldGrp);
			
			bldBase			=	temp + "Bld";
			bldGroup		=	bldGrp.transform.Find(bldBase).gameObject;
			bldBuilt.Push(bldGroup);
			
			bldBase			=	"Unbuilt" + temp ;
			bldGroup		=	bldGrp.transform.Find(bldBase).gameObject;
			bldUnbuilt.Push(bldGroup);			
		}
		
		yield break;
	}
	
	public	virtual IEnumerator RepeatThis()
	{
		yield return StartCoroutine(RefreshValues());
		yield return StartCoroutine(WhatToDisplay());
	}
	
	public  virtual IEnumerator WhatToDisplay()
	{
		int			i;
		int			BLD;
		int			UPG;
		int			RWB;
		int			RWU;
		GameObject	bldStat;
		GameObject	bldBuilt;
		GameObject	bldUnbd;
		string		bldbase;
		int			id;
		
		for(i = 0; i < bldGOs.length; i++)
		{
			bldStat 		=	(GameObject)bldGOs[i];
			bldBuilt	 	=	(GameObject)this.bldBuilt[i];
			bldUnbd 		=	(GameObject)bldUnbuilt[i];
			bldbase 		=	(string)bldNames[i];

			// The root is re-enabled first so that a redraw can show a building hidden on an
			// earlier pass.
			bldStat.SetActive(true);
			BLD				=	blds[i];
			RWB				=   bldReward[i];
			
			// Only the values 0 and 1 are handled; any other value leaves the root active and its
			// children as they were.
			if (BLD == 0)
			{
				bldStat.SetActive(false);
			}
			else if (BLD == 1)
			{
				if (RWB == 0)
				{
					bldBuilt.SetActive(false);
					bldUnbd.SetActive(true);
				}
				else if (RWB == 1)
				{
					id				=	doesBldHaveUpg[i];
					if (id > -1)
					{					
						UPG		 =	upgs[id];
						RWU		=   upgReward[id];
						
						if (UPG == 0)
						{
							bldBuilt.SetActive(true);
							bldUnbd.SetActive(false);
						}
						else if (UPG == 1)
						{
							// A bought upgrade whose reward is still pending shows both models;
							// once its reward is given, only the built one shows.
							if ( RWU == 0)
							{
								bldBuilt.SetActive(true);
								bldUnbd.SetActive(true);							
							}
							else if ( RWU == 1)
							{
								bldBuilt.SetActive(true);
								bldUnbd.SetActive(false);							
							}
						}
					}
					else if (id == -1)
					{
						bldBuilt.SetActive(true);
						bldUnbd.SetActive(false);							
					}
				}
			}
	
		}
		
		int numPlayedLvls = 0;

		// Counts levels with a positive saved value; if fewer than 100 levels qualify, the Taj
		// Mahal is hidden.
		for( i = 0; i < levelComp.Length; i++)
		{
			int temp =	levelComp[i];
			if ( temp > 0)
			{
				numPlayedLvls = numPlayedLvls + 1;
			}
		}
		if (numPlayedLvls < 100)
		tajMahal.SetActive(false);
		
		yield break;
	}	
}
