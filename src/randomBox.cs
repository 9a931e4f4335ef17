/*
 * Runs a prize chest reveal: once the file manager reports its data ready, the owned-trophy list
 * and a shuffled roll table pick one reward, the reward is written back through fileReadWrite, and
 * a chest-then-prize animation plays before an on-screen count-up of the amount. Start drives the
 * one-shot flow (read trophies, start PlayAnims, SpawnItem), while Update re-enters PlayAnims
 * whenever nothing is animating, so animCount acts as a step counter from 0 to 2. The spawnPrize
 * field is shared: SpawnItem puts a prefab in it and SpawnPrize overwrites it with the
 * instantiated copy that PlayAnims later animates. Taps speed time up fivefold from the second
 * one, and a tap on switchScene after the reveal leaves the scene.
 */
using System.Collections;
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class randomBox : MonoBehaviour
{
    public MathModule mathModuleInstance;
    public fileReadWrite dbFile;
    public sceneManager sceneManagerInstance;
    public achChk achChkInstance;

    public float timeStart = 0.0f;
    public float rand = 0f;
    public float rand2 = 0f;
    public int rand3 = 0;

    public UnityScript.Lang.Array randArray = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array trophyArray = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array trophyGOArray = new UnityScript.Lang.Array();
    public GameObject suppliesPrize;
    public GameObject goldPrize;
    public GameObject foodPrize;
    public GameObject axMPrize;
    public GameObject gemPrize;
    public UnityScript.Lang.Array trophies = new UnityScript.Lang.Array();
    public GameObject trophy1;
    public GameObject trophy2;
    public GameObject trophy3;
    public GameObject trophy4;
    public GameObject trophy5;
    public GameObject trophy6;
    public GameObject trophy7;
    public GameObject trophy8;
    public GameObject spawnPrize;
    public int[] chances = new int[6];
    public int[] chances2 = new int[3];
    public string spawnItem;
    public int spawnAmt = 0;
    public int spawnIndex;
    public TextMesh prizeText;
    public TextMesh prizeText2;

    public string currentAnimation;
    public GameObject currentObjPlay;
    public int animCount = 0;
    public bool playing = false;
    public int tapCount = 0; // Used for fast-forward
    public bool counting = false;
    public int finalAmt;
    public float delta;

    public virtual void Awake()
    {
        // Both prize labels stay hidden until PlayAnims finishes the prize animation and the
        // count-up begins.
        prizeText = ((TextMesh)(GameObject.Find("PrizeText").GetComponent("TextMesh")));
        prizeText2 = ((TextMesh)(GameObject.Find("PrizeText2").GetComponent("TextMesh")));
        ((prizeText).gameObject.renderer).enabled = false;
        ((prizeText2).gameObject.renderer).enabled = false;
        achChkInstance = (achChk)(GameObject.Find("FileManager").GetComponent(typeof(achChk)));
        mathModuleInstance = (MathModule)(GameObject.Find("Main Camera").GetComponent(typeof(MathModule)));
        sceneManagerInstance = (sceneManager)(GameObject.Find("FileManager").GetComponent(typeof(sceneManager)));
        dbFile = (fileReadWrite)(GameObject.Find("FileManager").GetComponent(typeof(fileReadWrite)));
    }
    public virtual IEnumerator Start()
    {
        timeStart = (Time.time);
        // Rolls are read from fixed slots of this table: slot 1 picks the category, slot 2 the
        // amount tier, and slot 3 replaces the category roll when every trophy is already owned.
        randArray = (mathModuleInstance.ShufflebagUniform(1, 100));
        // Cumulative upper bounds on the 1 to 100 roll: up to 25 Supplies, 26 to 50 Gold, 51 to 75
        // Food, 76 to 95 Axiomoney, 96 to 99 Gem, and only 100 a trophy. chances2 splits the
        // amount roll the same way: up to 75 gives 500, 76 to 99 gives 5000, 100 gives 50000.
        chances = (new int[] { 25, 50, 75, 95, 99, 100 });
        chances2 = (new int[] { 75, 99, 100 });
        // Names and prefabs are parallel lists, both indexed by rand3 - 1 in SpawnItem, so their
        // order must match the order of the trophy entries read from the file.
        trophyArray = (new UnityScript.Lang.Array(new string[] { "Charkha", "Keep Safe Box", "Tipu Sultan's Sword", "Dancing Girl Of Mohenjo-Daro", "Kohinoor Diamond", "King's Sceptre", "Queen's Brooch", "Spice Bag" }));
        trophyGOArray = (new UnityScript.Lang.Array(new GameObject[] { trophy1, trophy2, trophy3, trophy4, trophy5, trophy6, trophy7, trophy8 }));
        // The roll needs the owned-trophy list, so the coroutine polls fileReady, yielding between
        // checks, before reading it.
        if (!dbFile.fileReady)
        {
            while (true)
            {
                yield return typeof(WaitForEndOfFrame);
                if (dbFile.fileReady)
                {
                    break;
                }
            }
        }
		trophies = (dbFile.ReadSpecific("trophy"));
        // At animCount 0 PlayAnims only opens the chest and does not yield, so this call returns
        // before SpawnItem runs; the prize object is needed only from step 1.
        StartCoroutine_Auto(PlayAnims());
        SpawnItem();
    }
    public virtual void SpawnItem()
    {
        rand = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(randArray[1]);
        // A roll of exactly 100 means a trophy; with owned entries stored as 1, a total of 8 means
        // every trophy is already held.
        if (rand == 100)
        {
            int ownedCount = 0;
            for (int i = 0;(i < trophies.length); i++)
            {
                int trophyVal = RuntimeServices.UnboxInt32(trophies[i]);
                ownedCount += trophyVal;
            }
            if (ownedCount == 8)
            {
                // With all trophies owned, the category roll is replaced by slot 3; whenever that
                // value is below 100 the prize falls in another category, and UpdateDB then writes
                // currency instead of a trophy.
                rand = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(randArray[3]);
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so rand3 is 1 to 8; it is
                // redrawn until it lands on a trophy whose entry is not 1.
                rand3 = Mathf.Abs(UnityEngine.Random.Range(1, 9));
                if (RuntimeServices.EqualityOperator(trophies[rand3 - 1], 1))
                {
                    while (true)
                    {
                        rand3 = Mathf.Abs(UnityEngine.Random.Range(1, 9));
                        if (!(RuntimeServices.EqualityOperator(trophies[rand3 - 1], 1)))
                        {
                            break;
                        }
                    }
                }
            }
        }
        // Example: rand 60 and rand2 80 give Food, since 60 is above 50 and within 75, and 5000,
        // since 80 is above 75 and within 99.
        rand2 = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(randArray[2]);
        if (rand <= chances[0])
        {
            spawnItem = "Supplies";
            spawnPrize = suppliesPrize;
            spawnIndex = 0;
            if (rand2 <= chances2[0])
            {
                spawnAmt = 500;
            }
            else if (rand2 <= chances2[1])
            {
                spawnAmt = 5000;
            }
            else if (rand2 <= chances2[2])
            {
                spawnAmt = 50000;
            }
        }
        else if (rand <= chances[1])
        {
            spawnItem = "Gold";
            spawnPrize = goldPrize;
            spawnIndex = 1;
            if (rand2 <= chances2[0])
            {
                spawnAmt = 500;
            }
            else if (rand2 <= chances2[1])
            {
                spawnAmt = 5000;
            }
            else if (rand2 <= chances2[2])
            {
                spawnAmt = 50000;
            }
        }
        else if (rand <= chances[2])
        {
            spawnItem = "Food";
            spawnPrize = foodPrize;
            spawnIndex = 2;
            if (rand2 <= chances2[0])
            {
                spawnAmt = 500;
            }
            else if (rand2 <= chances2[1])
            {
                spawnAmt = 5000;
            }
            else if (rand2 <= chances2[2])
            {
                spawnAmt = 50000;
            }
        }
        else if (rand <= chances[3])
        {
            spawnItem = "Axiomoney";
            spawnPrize = axMPrize;
            spawnIndex = 3;
            if (rand2 <= chances2[0])
            {
                spawnAmt = 500;
            }
            else if (rand2 <= chances2[1])
            {
                spawnAmt = 5000;
            }
            else if (rand2 <= chances2[2])
            {
                spawnAmt = 50000;
            }
        }
        else if (rand <= chances[4])
        {
            spawnItem = "Gem";
            spawnPrize = gemPrize;
            spawnIndex = 4;
            // Gems ignore the amount tier and give 1 to 5, as the int upper bound of Range is
            // excluded.
            spawnAmt = Mathf.Abs(UnityEngine.Random.Range(1, 6));
        }
        else if (rand <= chances[5])
        {
            spawnItem = ((string)(RuntimeServices.Coerce(trophyArray[rand3 - 1], typeof(string))));
            spawnPrize = ((GameObject)(RuntimeServices.Coerce(trophyGOArray[rand3 - 1], typeof(GameObject))));
            // For trophies spawnIndex is the trophy slot, which UpdateDB writes to the trophy
            // record with amount 1.
            spawnIndex = rand3 - 1;
            spawnAmt = 1;
        }
        // SpawnPrize replaces spawnPrize with the scene instance, so after this call the field no
        // longer refers to the prefab.
        SpawnPrize(spawnPrize, spawnItem, spawnAmt);
        StartCoroutine_Auto(UpdateDB());
    }

    public virtual IEnumerator UpdateDB()
    {
        // rand still holds the category roll, so 100 here means a trophy was given; every other
        // prize adds its amount to both currency records at the category index, 0 to 4.
        if (rand == 100)
        {
            dbFile.WriteSpecific("trophy", spawnIndex, spawnAmt);
        }
        else
        {
            dbFile.WriteSpecific("lifeCurr", spawnIndex, spawnAmt);
            dbFile.WriteSpecific("currCurr", spawnIndex, spawnAmt);
        }
        dbFile.WriteAll();
        yield return StartCoroutine(achChkInstance.CheckGemsAchieve());
    }

    public virtual void SpawnPrize(GameObject prizeGO, string prizeName, float amt)
    {
        // delta starts at the full amount and Update shrinks it toward zero, showing finalAmt
        // minus delta as the counter.
        finalAmt = ((int)(amt));
        delta = finalAmt;
        spawnPrize = ((GameObject)Instantiate(prizeGO, Vector3.zero, Quaternion.identity));
    }
    public virtual IEnumerator PlayAnims()
    {
        if (!playing)
        {
            // Step 0 opens the chest; Update calls again only once that animation has stopped.
            if (animCount == 0)
            {
                currentObjPlay = (GameObject.Find("Chest"));
                currentAnimation = ("openChest2");
                currentObjPlay.animation.Play(currentAnimation);
                animCount++;
            }
            else if (animCount == 1)
            {
                // Step 1 runs after the chest animation ends: it lifts the lid, then plays
                // makegift on the spawned prize and waits the length of the prize's default clip
                // before starting the count-up. From here Update's playing check follows the
                // prize.
                currentObjPlay.animation.CrossFade(currentAnimation, (0.05f));
                currentObjPlay = (GameObject.Find("ChestTop2"));
                currentAnimation = ("openChestTop");
                currentObjPlay.animation.Play(currentAnimation);
                currentObjPlay = spawnPrize;
                currentAnimation = ("makegift");
                currentObjPlay.animation.Play(currentAnimation);
                yield return new WaitForSeconds(currentObjPlay.animation.clip.length);
                counting = true;
                (prizeText.gameObject.renderer).enabled = true;
                (prizeText2.gameObject.renderer).enabled = true;
                // animCount 2 ends the sequence: later calls do nothing, and Update accepts the
                // switchScene tap only from here.
                animCount++;
            }
        }
    }
    public virtual bool CheckIfAnimPlaying()
    {
        // With no object yet it reports not playing, which lets Update start the first step.
        return (currentObjPlay != null) ? currentObjPlay.animation.isPlaying : false;
    }
    public virtual void LoadNextScene()
    {
        // Undoes the fast-forward set by repeated taps, since timeScale carries into the next
        // scene.
        Time.timeScale = 1;
        if (RuntimeServices.EqualityOperator(sceneManagerInstance.prevScene, "mainGameScene"))
        {
            // Coming from the game, pending achievements are shown first; a previous scene other
            // than the two checked loads nothing.
            if (achChkInstance.showAfterGame.length > 0)
            {
                Application.LoadLevel("AchAfterGame");
            }
            else
            {
                Application.LoadLevel("cityScene");
            }
        }
        if (RuntimeServices.EqualityOperator(sceneManagerInstance.prevScene, "StoreMenuScene"))
        {
            Application.LoadLevel("StoreMenuScene");
        }
    }
    public virtual void Update()
    {
        playing = CheckIfAnimPlaying();
        if (!playing)
        {
            StartCoroutine_Auto(PlayAnims());
        }
        if (counting)
        {
            if (delta > 0)
            {
                // The drop is proportional to finalAmt, so any count takes about half a second of
                // scaled time. Example: finalAmt 5000 at deltaTime 0.1 shows 1000, 2000 and so on.
                delta -= finalAmt * Time.deltaTime * 2;
                int shownAmt = ((int)(finalAmt - Mathf.Round(delta)));
                // The last step overshoots: delta 400 falls to -600, giving 5600, which is clamped
                // to 5000 and ends counting.
                if (shownAmt > finalAmt)
                {
                    shownAmt = finalAmt;
                    counting = false;
                }
                prizeText.text = shownAmt.ToString();
                prizeText2.text = shownAmt.ToString();
            }
            else
            {
                // Reached when delta is already zero, including a zero prize, whose text is then
                // never set.
                counting = false;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = default(RaycastHit);
            Ray ray = (Camera.main.ScreenPointToRay(Input.mousePosition));
            if (Physics.Raycast(ray, out hit, 5000))
            {
                string hits = hit.collider.gameObject.name;
                if (RuntimeServices.EqualityOperator(hits, "switchScene") && RuntimeServices.EqualityOperator(animCount, 2))
                {
                    // The tap that leaves is no speed-up tap: the next scene keeps normal speed.
                    LoadNextScene();
                    return;
                }
            }
            // Taps on anything else, or on switchScene before the reveal ends, count toward
            // fast-forward; from the second one time runs five times faster until LoadNextScene
            // resets it.
            tapCount++;
            if (tapCount >= 2)
            {
                Time.timeScale = 5;
            }
        }
    }
}
