/*
 * Keeps the game's save data in a text file of "name:v1,v2,..." lines, with a checksum line first,
 * and resets related PlayerPrefs keys on wipes. Start picks the file location and loads defaults,
 * then either reads the existing file or writes a new one. Writes go through WriteFileOnce or
 * WriteAll, which put a "hash:" line first and then call ReadFile, so lines2 holds the file just
 * written minus its hash line. ReadFile recomputes the checksum and, on a mismatch, rebuilds the
 * file through FullWipe; after a version bump it hands off to Upgrade, which merges stored values
 * into the new defaults. Other code reads and changes single values with ReadSpecific and
 * WriteSpecific, then saves them with WriteAll.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class fileReadWrite : MonoBehaviour {
/// <summary>
/// Replaced by the hard-coded value in Start before it is compared with the "ver" PlayerPrefs
/// value.
/// </summary>
public int version = 1;
public int prevVersion;
/// <summary>
/// Set in Start when the stored version is older; ReadFile then skips the checksum test and runs
/// Upgrade. WriteFileOnce clears it.
/// </summary>
public bool isUpgrade = false;
public Array ghetla = new Array();

/// <summary>
/// Becomes true once ReadFile has finished, including any Upgrade it starts.
/// </summary>
public bool fileReady = false;
public string path;
public string path2;

/// <summary>
/// True while the file is being created from scratch. ReadFile then keeps every line, because no
/// hash line exists yet, and WriteAll does not add a second hash.
/// </summary>
public bool firstWrite = false;
public string contents;
/// <summary>
/// The file's data lines in order, without the hash line, except briefly while WriteFileOnce has
/// pushed the hash onto the front.
/// </summary>
public Array lines2 = new Array();
public string specific;
public string currLine;
/// <summary>
/// The data lines joined with no separators; this is the exact text the checksum covers.
/// </summary>
public string checkStr;
/// <summary>
/// The first line of the file as read, "hash:" followed by hex digits.
/// </summary>
public string storedHash;
public System.IO.StreamReader sr;
public System.IO.StreamWriter sw;
public System.IO.StreamWriter sw2;
public System.IO.StreamWriter sw10;

public float startTime;
public float endTime;
public float deltaTime;
public bool edited = false;
public string hashRead;

public long num;
/// <summary>
/// Sixteen digit strings indexed by value 0 to 15, filled by CreateDictionary before any Convert
/// call.
/// </summary>
public Array hexdictionary = new Array();
public Array quotients = new Array();
public Array remainders = new Array();
public int temp;
public int iii;
public int tQuo;
public int tRem;
public int tQuoCheck;
public int jjj;
public string hexStr;

public swapType swapTypeInstance;

public int i;
public int ii;
public int z;
public int j;
/// <summary>
/// Counts checksum mismatches in this instance; FullWipe runs for at most ten of them.
/// </summary>
public int countEdit;

/// <summary>
/// Each array below is written as one line named after its field, and Upgrade, FullWipe and
/// ResetInitialValues find it by that exact name, so renaming a field changes the file format.
/// </summary>
public Array lifeCurr = new Array();
public Array currCurr = new Array();
public Array puPurch = new Array();
public Array puUse = new Array();
public Array lvlComp = new Array();
public Array lvlPop1 = new Array();
public Array lvlPop2 = new Array();
public Array lvlPop3 = new Array();
public Array lvlPop4 = new Array();
public Array lvlRest1 = new Array();
public Array lvlRest2 = new Array();
public Array lvlRate = new Array();
public Array lvlTime = new Array();
public Array lvlSc1 = new Array();
public Array lvlSc2 = new Array();
public Array achs = new Array();
public Array bldArr = new Array();
public Array schemaArr = new Array();
public Array upgArr = new Array();
public Array fsgPowerArray = new Array();
public Array bConst = new Array();
public Array uConst = new Array();
public Array giveRewardBld = new Array();
public Array giveRewardUpg = new Array();
public Array hLvlCnt = new Array();
public Array fLvlCnt = new Array();
public Array gemBCnt = new Array();
public Array fbScrCnt = new Array();
public Array fbSCnt = new Array();
public Array fbRCnt = new Array();
public Array isPoked = new Array();
public Array isRev = new Array();
public Array isRec = new Array();
public Array isMade = new Array();
public Array trophy = new Array();
public Array epoch = new Array();

public void Awake() {

// Runs before Start; FullWipe and ResetInitialValues later set savedGame on this component.
swapTypeInstance = (swapType)GameObject.Find("FileManager").GetComponent(typeof(swapType));

}

public void Start () {

	// GetInt returns 0 when the key is absent, so a first install also counts as an upgrade. The
	// new-file branch below then clears isUpgrade inside WriteFileOnce.
	prevVersion = PlayerPrefs.GetInt("ver");
	version = 8;

	if (prevVersion < version && version != 1) {
		isUpgrade = true;
	}

	// Saved at once, so the upgrade path runs only on the first launch after a version change.
	PlayerPrefs.SetInt("ver", version);
	PlayerPrefs.Save();

	CreateDictionary();

	edited = false;
	firstWrite = false;

	// Desktop editors and players keep the file on the user's desktop; every other platform uses
	// persistentDataPath.
	if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
		path = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
		path2 = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);		
		path = path + "/JOTEData.txt";
        path2 = path2 + "/JOTEData2.txt";
	}

	else 
	{
		path = (Application.persistentDataPath);
   		path = path + "/JOTEData.txt";
		path2 = (Application.persistentDataPath);
   		path2 = path2 + "/JOTEData2.txt";
	}
	
	// InitialValues has no yield before its end, so the defaults are in place before ReadFile or
	// Upgrade copy stored values over them.
	StartCoroutine(InitialValues());
	if (System.IO.File.Exists(path)) {
		StartCoroutine(ReadFile());

	}

	else {
		firstWrite = true;
		StartCoroutine(InitialValues());
		// Writes the defaults, adds the first hash and rereads the new file.
		WriteFileOnce();
		

	}

}

public void CreateDictionary() {

	// Digits for Convert, where index n gives the hex digit for n.
	hexdictionary = new string[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F"};

}

/// <summary>
/// Writes every array as "name:" plus its comma-separated values. It then rereads the file with
/// firstWrite set, so lines2 gets all lines, checkStr gets their concatenation, and the hash of
/// that is pushed in front for WriteAll to save.
/// </summary>
public void WriteFileOnce() {

	sw = new System.IO.StreamWriter(path);

	sw.Write("ghetla:" + ghetla + "\n");
	sw.Write("fsgPowerArray:" + fsgPowerArray + "\n");
	sw.Write("lifeCurr:" + lifeCurr + "\n");
	sw.Write("currCurr:" + currCurr + "\n");
	sw.Write("puPurch:" + puPurch + "\n");
	sw.Write("puUse:" + puUse + "\n");
	sw.Write("bldArr:" + bldArr + "\n");
	sw.Write("schemaArr:" + schemaArr + "\n");
	sw.Write("upgArr:" + upgArr + "\n");
	sw.Write("bConst:" + bConst + "\n");
	sw.Write("uConst:" + uConst + "\n");
	sw.Write("giveRewardBld:" + giveRewardBld + "\n");
	sw.Write("giveRewardUpg:" + giveRewardUpg + "\n");
	sw.Write("lvlComp:" + lvlComp + "\n");
	sw.Write("lvlPop1:" + lvlPop1 + "\n");
	sw.Write("lvlPop2:" + lvlPop2 + "\n");
	sw.Write("lvlPop3:" + lvlPop3 + "\n");
	sw.Write("lvlPop4:" + lvlPop4 + "\n");
	sw.Write("lvlRest1:" + lvlRest1 + "\n");
	sw.Write("lvlRest2:" + lvlRest2 + "\n");
	sw.Write("lvlRate:" + lvlRate + "\n");
	sw.Write("lvlTime:" + lvlTime + "\n");
	sw.Write("lvlSc1:" + lvlSc1 + "\n");
	sw.Write("lvlSc2:" + lvlSc2 + "\n");
	sw.Write("achs:" + achs + "\n");
	sw.Write("hLvlCnt:" + hLvlCnt + "\n");
	sw.Write("fLvlCnt:" + fLvlCnt + "\n");
	sw.Write("gemBCnt:" + gemBCnt + "\n");
	sw.Write("fbScrCnt:" + fbScrCnt + "\n");
	sw.Write("fbSCnt:" + fbSCnt + "\n");
	sw.Write("fbRCnt:" + fbRCnt + "\n");
	sw.Write("isPoked:" + isPoked + "\n");
	sw.Write("isRev:" + isRev + "\n");
	sw.Write("isRec:" + isRec + "\n");
	sw.Write("isMade:" + isMade + "\n");
	sw.Write("trophy:" + trophy + "\n");
	sw.Write("epoch:" + epoch + "\n");
	
	// Cleared before the reread so ReadFile takes a normal or first-write branch and does not loop
	// back into Upgrade.
	if (isUpgrade) isUpgrade = false;

	sw.Close();

	StartCoroutine(ReadFile());
	hashRead = ConvertToHash(checkStr);
	lines2.Unshift(hashRead);
	WriteAll();


}

public IEnumerator ReadFile() {

	sr = new System.IO.StreamReader(path);
	contents = sr.ReadToEnd();
	sr.Close();

	// Every line is written with a trailing "\n", so the last piece of the split is empty; each
	// loop below stops at Length-1 to drop it.
	var lineSeparator = "\n"[0];
	string[] lines = contents.Split(lineSeparator);
	checkStr = "";

	if (firstWrite) {
		for (i=0; i<lines.Length-1; i++) {
		  lines2[i] = lines[i];
		  checkStr = checkStr + lines2[i];
		}
	}
	else if (isUpgrade) {
		// After a version change the old checksum is not checked, and the stored lines are only
		// passed on to Upgrade.
		for (i=1; i<lines.Length-1; i++) {
		  lines2[i-1] = lines[i];
		}
	}
	else {

		storedHash = lines[0];
		for (i=1; i<lines.Length-1; i++) {
		  lines2[i-1] = lines[i];
		  checkStr = checkStr + lines2[i-1];
		}
		CheckEdited();
	}

	// A mismatch rebuilds the file through FullWipe, whose WriteFileOnce rereads the file and
	// checks it again. After ten mismatches in one instance, the flag is cleared and the data is
	// kept as it is.
	if (edited && !firstWrite) {

		countEdit += 1;
		if (countEdit <= 10) StartCoroutine(FullWipe());
		else edited = false;

	}

	if (isUpgrade) {
		// Waiting here means fileReady is set only after the old values have been merged and the
		// file rewritten.
		yield return StartCoroutine(Upgrade());
	}

	fileReady = true;
	yield return null;
}

/// <summary>
/// Saves lines2 to disk, usually after WriteSpecific edits. It recomputes the checksum from the
/// concatenated lines, the same text ReadFile puts in checkStr, so the next CheckEdited finds a
/// match.
/// </summary>
public void WriteAll() {

	sw2 = new System.IO.StreamWriter(path);
	var newHash = string.Empty;

	if (!firstWrite) {
		
		for (int k=0; k<lines2.length; k++) {
		  newHash += lines2[k];
		}
		hashRead = ConvertToHash(newHash);
		lines2.Unshift(hashRead);
	}
	// During a first write, WriteFileOnce has already put the hash at the front of lines2.
	if (firstWrite) firstWrite = false;

	for (z=0; z<lines2.length; z++) {
	  sw2.Write(string.Empty + lines2[z] + "\n");
	}

	sw2.Close();
	// The in-memory lines are dropped, and ReadFile reloads them from disk and checks the checksum
	// again.
	lines2.length = 0;

	StartCoroutine(ReadFile());
}

/// <summary>
/// Returns the integers of the first line containing key anywhere in it, so a key that is part of
/// an earlier line's name returns that line instead. For example, "lifeCurr:200,200,0,50,1" gives
/// [200,200,0,50,1]. An empty key returns an empty Array.
/// </summary>
public Array ReadSpecific(string key) {

	if (key.Length == 0) return new Array();

	for (ii=0; ii<lines2.length; ii++) {

		currLine = (string)lines2[ii];

		if (currLine.Contains(key)) {
			specific = (string)lines2[ii];
			break;	
		}

	}
	
	string[] nameAndVals = specific.Split(":"[0]);
	string valsStr = nameAndVals[1];

	string[] valStrs = valsStr.Split(","[0]);
	Array vals = new Array();

	for (int n=0; n<valStrs.Length; n++) {
		vals[n] = UnityScript.Lang.UnityBuiltins.parseInt(valStrs[n]);
	}
	return vals;

}

/// <summary>
/// Adds mod to element ind of the first line containing key and rebuilds that line in lines2 only;
/// WriteAll must follow to save it with a new checksum. For example, key "currCurr", ind 3, mod 10
/// turns "currCurr:200,200,0,50,1" into "currCurr:200,200,0,60,1". An ind outside the list changes
/// nothing.
/// </summary>
public void WriteSpecific(string key, int ind, int mod) {

	if (key.Length == 0) return;

	// The field j keeps the index where the loop broke, and that index is where the rebuilt line
	// is stored below.
	for (j=0; j<lines2.length; j++) {

		currLine = (string)lines2[j];

		if (currLine.Contains(key)) {
			specific = (string)lines2[j];
			break;	
		}

	}

	string[] nameAndVals = specific.Split(":"[0]);
	string name = nameAndVals[0];
	string valsStr = nameAndVals[1];

	string[] valStrs = valsStr.Split(","[0]);
	Array vals = new Array();

	for (int n=0; n<valStrs.Length; n++) {
		
		if (n == ind) vals[n] = (UnityScript.Lang.UnityBuiltins.parseInt(valStrs[n]) + mod);
		else vals[n] = UnityScript.Lang.UnityBuiltins.parseInt(valStrs[n]);
		
	}

	string joined = "";

	for (int ci=0; ci < vals.length; ci++) {
		joined += vals[ci].ToString() + ",";
	}

	// Drops the trailing comma left by the join loop.
	valsStr = joined.Substring(0, joined.Length-1);
	specific = name + ":" + valsStr;
	lines2[j] = specific;

}

/// <summary>
/// The checksum is the plain sum of character codes, written in hex after "hash:", so line order
/// and swapped characters do not change it. An empty input returns "0" with no prefix.
/// </summary>
public string ConvertToHash(string input) {

	var sum = 0;
	if (input.Length == 0) {
		return "" + sum;
	}

	for (int x=0; x<input.Length; x++) {
		var charCode = System.Convert.ToInt32(input[x]);
		// Code 13 is a carriage return, skipped so a file whose lines end in "\r\n" still gives
		// the same sum.
		if (charCode != 13) sum += charCode;
	}

	var hex = Convert(sum);

	return "hash:" + hex;

}

/// <summary>
/// Builds hex by repeated division by 16. For 300, quotients[0]=18 and remainders[0]=12; the loop
/// adds quotient 1 and remainder 2 and stops because 1 is below 16; the digits come out as "1",
/// then remainders[1] "2", then remainders[0] "C", giving "12C".
/// </summary>
public string Convert(int number) {

	iii = 0;
	hexStr = string.Empty;
	// quotients and remainders are fields and keep longer results of earlier calls past iii, so
	// only the first iii remainders belong to this number.
	quotients[0] = number/16;
	remainders[0] = number%16;
	iii += 1;

	while (true) {
		tQuo = (int)quotients[iii-1];
		tRem = (int)remainders[iii-1];
		quotients[iii] = tQuo/16;
		remainders[iii] = tQuo%16;
		tQuoCheck = (int)quotients[iii];
		iii += 1;
		if (tQuoCheck < 16) break;
	}
	

	// The last quotient is below 16, a single digit of the 16-entry table.
	hexStr += hexdictionary[tQuoCheck];
	// Remainders are emitted from the last computed one back to index 0, most significant first.
	jjj=iii-1;
	while (jjj>=0) {
		var remainder = remainders[jjj];
		hexStr += hexdictionary[(int)remainder];
		jjj-=1;
	}
	return hexStr;

}

/// <summary>
/// Sets edited when the checksum of the current data lines differs from the stored hash line. Only
/// the hex parts after the colon are compared.
/// </summary>
public void CheckEdited() {

	var newHash = ConvertToHash(checkStr);

	var oldHashArr = storedHash.Split(":"[0]);
	var newHashArr = newHash.Split(":"[0]);
	var oldHex = oldHashArr[1];
	var newHex = newHashArr[1];

	if (oldHex == newHex) edited = false;
	else edited = true;

}

/// <summary>
/// Copies every stored value into the field of the same name by index, over the defaults set in
/// Start. Entries a newer version added beyond the stored length keep their defaults, and lines
/// with unknown names are ignored. The file is then emptied and rewritten from the merged fields
/// with a fresh checksum.
/// </summary>
public IEnumerator Upgrade() {

	int upgCount = 0;
	int arrCount = 0;

	string nowLine = "";
	Array temp = new Array();
	Array valStrs = new Array();

	string nowName = "";
	string nowValArr = "";
	string nowVal = "";
	int nowValInt = 0;

	upgCount = 0;
	while (upgCount < lines2.length) {

		nowLine = (string)lines2[upgCount];
		temp = nowLine.Split(":"[0]);
		nowName = (string)temp[0];
		nowValArr = (string)temp[1];

		valStrs = nowValArr.Split(","[0]);
		arrCount = 0;

		for (; arrCount < valStrs.length; arrCount++) {
			if (nowName != "hash" && nowName != "version") {
				nowVal = (string)valStrs[arrCount];
				nowValInt = UnityScript.Lang.UnityBuiltins.parseInt(nowVal);
				if (nowName == "ghetla") ghetla[arrCount] = nowValInt;
				else if (nowName == "fsgPowerArray") fsgPowerArray[arrCount] = nowValInt;
				else if (nowName == "lifeCurr") lifeCurr[arrCount] = nowValInt;
				else if (nowName == "currCurr") currCurr[arrCount] = nowValInt;
				else if (nowName == "puPurch") puPurch[arrCount] = nowValInt;
				else if (nowName == "puUse") puUse[arrCount] = nowValInt;
				else if (nowName == "bldArr") bldArr[arrCount] = nowValInt;
				else if (nowName == "schemaArr") schemaArr[arrCount] = nowValInt;
				else if (nowName == "upgArr") upgArr[arrCount] = nowValInt;
				else if (nowName == "bConst") bConst[arrCount] = nowValInt;
				else if (nowName == "uConst") uConst[arrCount] = nowValInt;
				else if (nowName == "giveRewardBld") giveRewardBld[arrCount] = nowValInt;
				else if (nowName == "giveRewardUpg") giveRewardUpg[arrCount] = nowValInt;
				else if (nowName == "lvlComp") lvlComp[arrCount] = nowValInt;
				else if (nowName == "lvlPop1") lvlPop1[arrCount] = nowValInt;
				else if (nowName == "lvlPop2") lvlPop2[arrCount] = nowValInt;
				else if (nowName == "lvlPop3") lvlPop3[arrCount] = nowValInt;
				else if (nowName == "lvlPop4") lvlPop4[arrCount] = nowValInt;
				else if (nowName == "lvlRest1") lvlRest1[arrCount] = nowValInt;
				else if (nowName == "lvlRest2") lvlRest2[arrCount] = nowValInt;
				else if (nowName == "lvlRate") lvlRate[arrCount] = nowValInt;
				else if (nowName == "lvlTime") lvlTime[arrCount] = nowValInt;
				else if (nowName == "lvlSc1") lvlSc1[arrCount] = nowValInt;
				else if (nowName == "lvlSc2") lvlSc2[arrCount] = nowValInt;
				else if (nowName == "achs") achs[arrCount] = nowValInt;
				else if (nowName == "hLvlCnt") hLvlCnt[arrCount] = nowValInt;
				else if (nowName == "fLvlCnt") fLvlCnt[arrCount] = nowValInt;
				else if (nowName == "gemBCnt") gemBCnt[arrCount] = nowValInt;
				else if (nowName == "fbScrCnt") fbScrCnt[arrCount] = nowValInt;
				else if (nowName == "fbSCnt") fbSCnt[arrCount] = nowValInt;
				else if (nowName == "fbRCnt") fbRCnt[arrCount] = nowValInt;
				else if (nowName == "isPoked") isPoked[arrCount] = nowValInt;
				else if (nowName == "isRev") isRev[arrCount] = nowValInt;
				else if (nowName == "isRec") isRec[arrCount] = nowValInt;
				else if (nowName == "isMade") isMade[arrCount] = nowValInt;
				else if (nowName == "trophy") trophy[arrCount] = nowValInt;
				else if (nowName == "epoch") epoch[arrCount] = nowValInt;
			}
		}
		upgCount += 1;
	}
	// Makes the rewrite below treat the file as new, with no hash line to skip or check.
	firstWrite = true;
	yield return StartCoroutine(WipeFile());
	WriteFileOnce();
}

/// <summary>
/// Sets the default shape of every array. The loops assign by index into the existing Arrays, so
/// entries past the ranges set here stay as they are. The body has no yield before its end, so the
/// whole body runs inside the StartCoroutine call.
/// </summary>
public IEnumerator InitialValues() {

	ghetla = new int[1];

	fsgPowerArray = new int[4];

	lifeCurr = new int[] {200, 200, 0, 50, 1};
	currCurr = new int[] {200, 200, 0, 50, 1};

	puPurch = new int[8];
	puUse = new int[8];


	trophy = new int[8];

	// The first ten entries of the seven building and upgrade arrays; the next loop extends only
	// four of them to 25 entries.
	for (int i=0; i<10; i++) {
		bldArr[i] = 0;
		schemaArr[i] = 0;
		upgArr[i] = 0;
		bConst[i] = 0;
		uConst[i] = 0;
		giveRewardBld[i] = 0;
		giveRewardUpg[i] = 0;
	}

	for (int ii=10; ii<25; ii++) {
		bldArr[ii] = 0;
		schemaArr[ii] = 0;
		bConst[ii] = 0;
		giveRewardBld[ii] = 0;
	}

	for (int z=0; z<100; z++) {
		lvlComp[z] = 0;
		lvlPop1[z] = 0;
		lvlPop2[z] = 0;
		lvlPop3[z] = 0;
		lvlPop4[z] = 0;
		lvlRest1[z] = 0;
		lvlRest2[z] = 0;
		lvlRate[z] = 0;
		lvlTime[z] = 0;
		lvlSc1[z] = 0;
		lvlSc2[z] = 0;
	}

	for (int i=0; i<76; i++) {
		achs[i] = 0;
	}

	hLvlCnt = new int[1];
	fLvlCnt = new int[1];
	gemBCnt = new int[1];
	fbScrCnt = new int[1];
	fbSCnt = new int[1];
	fbRCnt = new int[1];
	isPoked = new int[1];
	isRev = new int[1];
	isRec = new int[1];
	isMade = new int[1];

	epoch = new int[] {1};

	yield break;
}

/// <summary>
/// Runs when the checksum does not match. It restores the defaults, keeps only ghetla and isMade
/// from the rejected lines, resets the PlayerPrefs save keys and writes a new file.
/// </summary>
public IEnumerator FullWipe() {

	firstWrite = true;

	int upgCount = 0;
	int arrCount = 0;

	string nowLine = "";
	Array temp = new Array();
	Array valStrs = new Array();

	string nowName = "";
	string nowValArr = "";
	string nowVal = "";
	int nowValInt = 0;
	
	// Defaults are set before the two kept lines are copied over them, so nothing else from the
	// rejected file survives.
	yield return StartCoroutine(InitialValues());

	upgCount = 0;
	while (upgCount < lines2.length) {

		nowLine = (string)lines2[upgCount];
		temp = nowLine.Split(":"[0]);
		nowName = (string)temp[0];
		nowValArr = (string)temp[1];

		valStrs = nowValArr.Split(","[0]);
		arrCount = 0;

		for (; arrCount < valStrs.length; arrCount++) {
			if (nowName == "ghetla" || nowName == "isMade") {
				nowVal = (string)valStrs[arrCount];
				nowValInt = UnityScript.Lang.UnityBuiltins.parseInt(nowVal);
				if (nowName == "ghetla") ghetla[arrCount] = nowValInt;
				else if (nowName == "isMade") isMade[arrCount] = nowValInt;
			}
		}
		upgCount += 1;
	}

	// WipeFile and ResetSaveGame yield only at their end, so both finish before savedGame is read,
	// which therefore gets the "sg" value of 0 just set.
	StartCoroutine(WipeFile());
	StartCoroutine(ResetSaveGame());
	swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");

	WriteFileOnce();

}

/// <summary>
/// Starts over while keeping the fields read in the loop below from lines2, such as lifeCurr,
/// puUse, lvlPop1 to lvlPop4, achs, the counters and trophy. After that it resets the others, such
/// as currCurr, puPurch, the building and upgrade arrays and the other level arrays, and then
/// writes a new file.
/// </summary>
public IEnumerator ResetInitialValues() {

	firstWrite = true;

	// Marks the "firstrun" PlayerPrefs key with 0 before the data is rebuilt.
	PlayerPrefs.SetInt("firstrun", 0);
	PlayerPrefs.Save();

	int a = 0;
	int k = 0;

	string line;
	Array nameAndVals = new Array();
	Array valStrs = new Array();

	string name;
	string valsStr;
	string val;
	int valint;

	for (a = 0; a < lines2.length; a++) {
		
		line = (string)lines2[a];
		nameAndVals = line.Split(":"[0]);
		name = (string)nameAndVals[0];
		valsStr = (string)nameAndVals[1];
		valStrs = valsStr.Split(","[0]);

		for (k = 0; k < valStrs.length; k++) {

			if (name != "hash" && name != "version") {

				val = (string)valStrs[k];
				valint = UnityScript.Lang.UnityBuiltins.parseInt(val);

				if (name == "ghetla") ghetla[k] = valint;
				else if (name == "lifeCurr") lifeCurr[k] = valint;
				else if (name == "puUse") puUse[k] = valint;
				else if (name == "lvlPop1") lvlPop1[k] = valint;
				else if (name == "lvlPop2") lvlPop2[k] = valint;
				else if (name == "lvlPop3") lvlPop3[k] = valint;
				else if (name == "lvlPop4") lvlPop4[k] = valint;
				else if (name == "achs") achs[k] = valint;
				else if (name == "hLvlCnt") hLvlCnt[k] = valint;
				else if (name == "fLvlCnt") fLvlCnt[k] = valint;
				else if (name == "gemBCnt") gemBCnt[k] = valint;
				else if (name == "fbScrCnt") fbScrCnt[k] = valint;
				else if (name == "fbSCnt") fbSCnt[k] = valint;
				else if (name == "fbRCnt") fbRCnt[k] = valint;
				else if (name == "isPoked") isPoked[k] = valint;
				else if (name == "isRev") isRev[k] = valint;
				else if (name == "isRec") isRec[k] = valint;
				else if (name == "isMade") isMade[k] = valint;
				else if (name == "trophy") trophy[k] = valint;

			}

		}

	}

	// Both coroutines finish within these calls, so savedGame reads the "sg" value that
	// ResetSaveGame has just set to 0.
	StartCoroutine(WipeFile());
	StartCoroutine(ResetSaveGame());
	swapTypeInstance.savedGame = PlayerPrefs.GetInt("sg");

	fsgPowerArray = new int[4];

	currCurr = new int[] {200, 200, 0, 50, 1};

	puPurch = new int[8];

	for (int i=0; i<10; i++) {
		bldArr[i] = 0;
		schemaArr[i] = 0;
		upgArr[i] = 0;
		bConst[i] = 0;
		uConst[i] = 0;
		giveRewardBld[i] = 0;
		giveRewardUpg[i] = 0;
	}

	for (int ii=10; ii<25; ii++) {
		bldArr[ii] = 0;
		schemaArr[ii] = 0;
		bConst[ii] = 0;
		giveRewardBld[ii] = 0;
	}

	for (int z=0; z<100; z++) {
		lvlComp[z] = 0;
		lvlRest1[z] = 0;
		lvlRest2[z] = 0;
		lvlRate[z] = 0;
		lvlTime[z] = 0;
		lvlSc1[z] = 0;
		lvlSc2[z] = 0;
	}

	epoch = new int[] {1};

	WriteFileOnce();

	yield break;
}

/// <summary>
/// Writes reset values to the save-game keys in PlayerPrefs and saves them at once.
/// </summary>
public IEnumerator ResetSaveGame() {

	var goStr = "";
	var lavaStr = "";

	PlayerPrefs.SetInt("swapType", 0);
	PlayerPrefs.SetString("puu", "");

	PlayerPrefs.SetInt("lvl", 1);
	PlayerPrefs.SetFloat("lvltm", 0);

	PlayerPrefs.SetInt("sg", 0);
    PlayerPrefs.SetString("go", goStr);
    PlayerPrefs.SetString("la", lavaStr);

    PlayerPrefs.SetInt("Time", 0);
    PlayerPrefs.SetInt("Moves", 0);
    PlayerPrefs.SetInt("Supplies", 0);
    PlayerPrefs.SetInt("Gold", 0);
    PlayerPrefs.SetInt("Food", 0);
    PlayerPrefs.SetInt("AX_Money", 0);
   	PlayerPrefs.SetInt("PowerUp", 0);
   	PlayerPrefs.SetInt("Score", 0);
   	PlayerPrefs.SetString("CORG", "");
    PlayerPrefs.Save();

	yield break;
}

/// <summary>
/// Truncates the save file to empty; the caller must write it again afterwards, or the next
/// ReadFile will find no lines.
/// </summary>
public IEnumerator WipeFile() {
	
	sw10 = new System.IO.StreamWriter(path);

	sw10.Write(string.Empty);
	sw10.Close();

	yield break;
}
}
