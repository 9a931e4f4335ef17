/*
 * Shows an achievement banner. It pauses the level through the levelBuilder on the same object,
 * writes a title chosen by index into the banner's text and plays the show animation. A separate
 * call plays the hide animation. Start fills the title list that the index selects from.
 */
using UnityEngine;
using UnityScript.Lang;

[ System.Serializable ]
public class achGame : MonoBehaviour
{
	/// <summary>
	/// Filled in Start. ShowAnAchievement indexes it, so it must be called after Start with an
	/// index inside the list; for example, index 0 gives "Supply Management".
	/// </summary>
	public  Array titleArr = new Array();
	public  levelBuilder levelBuilderInstance;

	public  GameObject achGO;
	public	TextMesh achName;
	
	public virtual void Awake() 
	{
		levelBuilderInstance = gameObject.GetComponent<levelBuilder>();
		// The banner object and its "AchGameHead" child are looked up by name, so both must exist
		// in the scene or Awake fails on the null result.
		achGO	= GameObject.Find("AchGame");
		achName = achGO.transform.Find("AchGameHead").gameObject.GetComponent<TextMesh>();
	}

	public virtual void Start() 
	{
		AchievementTitles();
	}

	public virtual void Update () 
	{

	}

	public virtual void ShowAnAchievement(int index)
	{
		// Only sets the pause; HideAnAchievement does not clear it.
		levelBuilderInstance.gamePause = true;
		achName.text 	= 	(string)titleArr[index];

		string animName = "achShow";
		achGO.animation.Play(animName);
	}
	
	public virtual void HideAnAchievement()
	{
		string animName = "achHide";
		achGO.animation.Play(animName);
	}
	public virtual void AchievementTitles()
	{
		titleArr     =	new string[] {"Supply Management", "Be Coining", "À la carte", "Strapped For Cash", "Supply and Demand", "Young  Numismatist", "Bring Home The Bacon", 
		"Pennies From Heaven", "Touch Wood", "Brr, It's Gold In Here", "A Piece of Cake", "Looks Like A Million Dollars", "Knock on Wood", "24k Gold", "Egg Someone On", "Cold Hard Cash", 
		"Time will Tell", "Tiny Proportion", "Just A Start", "Temporary Insanity", "Almost Insane", "Complete Insanity", "Strong Stamina", "Pop the Question", "Pop Down", "Pop Back",
		"Pop In", "Digger", "Diggerer", "da Bomb", "10th Time is a Charm", "Firework Celebration", "Mega Fireworks", "Hammered Up", "Hammered Down", "By The Hour", "Happy Hour", "Cannoneer",
		"Cannoneer-er!", "5x", "10x", "Lucky Star", "Aim For The Stars!", "That Takes Skill", "Skilled-Fool!", "Shake a Leg", "A Stitch in Time Saves Nine", "The Time Is Ripe", "Borrowed Time", 
		"Diggerest", "Bombshell", "Fireworks Festival", "Hammered Inside Out", "Living on Borrowed Time", "Cannoneer-est!", "100x", "Oh, My Stars!", "Cast the First Stone", "That's a Good Start",
		"Second-Guess", "The Third Degree", "Four Corners of the Earth", "A Bunch of Fives", "Fistfull of Gems", "Gem Cluster", "Stash of Gems", "History repeats itself", 
		"First as Tragedy", "Second as Farce", "10% Inspiration and 90% Perspiration", "Off To a Flying Start", "High Five", "A Pig In A Poke", "In A Nutshell", "What's Not to Like?",
		"Lets Put A Smile On That Face"};
	}
}
