// The host's part of each scene: its top-level objects, as blank placeholders by name, and which
// of the game's scripts sit on which of them, read from how the scripts look each other up.
// "Name" is a placeholder; "Name: scriptA scriptB" carries those scripts; "Parent/Name" is a child;
// "Name{a-b}" stands for the entries a to b, every {a-b} of the entry taking the same number.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds each scene's placeholder objects from the wiring table whenever Engine calls Build on a
/// level load. Make creates or finds each object, and Attach adds its scripts by type name, filling
/// their empty public asset fields with blank assets.
/// </summary>
public static class Scenes
{
    // The city's 25 buildings (buildingMainMenu finds each and its "<name>Bld" / "Unbuilt<name>").
    private static readonly string[] cityBuildings =
    {
        "Hut", "Field", "PashupatiTemple", "SawMill", "TheGreatBath", "QutubMinar", "GoldenTemple", "Mine", "Granary", "Claypit",
        "Redfort", "Smithy", "Well", "Townsquare", "Pottery", "JamaMasjid", "Quarry", "Tavern", "School", "Windmill",
        "GatewayofIndia", "Market", "Boats", "Lighthouse", "Fountain",
    };

    // Where each touch pad sits (its GUITexture's pixelInset, pixels from the bottom left).
    private static readonly Dictionary<string, Rect> pads = new Dictionary<string, Rect>
    {
        ["LeftJoystick"] = new Rect(20, 20, 120, 120), ["RightJoystick"] = new Rect(660, 20, 120, 120),
    };

    /// <summary>
    /// Keyed by scene name. Entries are made in list order, and scripts on one object are attached
    /// in the order written. A child entry finds its parent by name, so every parent is listed
    /// before its children. Each ".. cityBuildings" splices the 25 building names into the list at
    /// that point.
    /// </summary>
    private static readonly Dictionary<string, string[]> wiring = new Dictionary<string, string[]>
    {
        ["SplashScene"] = new[]
        {
            "FileManager: dontDestroy fileReadWrite swapType achChk sceneManager stateMaintainMusicScript fbWrapper iabWrapper othersWrapper",
            "Main Camera", "Splash: splashScreen",
        },
        ["MainMenuScene"] =
        [
            "Main Camera: facebookMainMenu", "Login", "FBPicture", "Rate: Rate",
            "City: buildingMainMenu", "TajMahal", .. cityBuildings,
        ],
        ["MenuScene"] = new[]
        {
            "Main Camera: statsDisplay", "EpochText", "EpochText2", "LevelsCompleteText", "LevelsCompleteText2", "CurrentCurrencyGOs",
            "LifetimeCurrencyGOs", "TrophyGO", "BuildingsGO", "EraFrame",
        },
        ["StoreMenuScene"] = new[]
        {
            "Main Camera: storeDisplay buttonEffect", "PopUp", "BuyGems5", "BuyGems30", "BuyGems70", "BuyGems150", "BuyAxM5000",
            "BuyAxM50000", "BuyAxM250000", "BuyAxM500000", "TradeSupplies", "TradeFood", "TradeGold", "TradeGiftBox", "BuyAxm", "BuyGems",
            "TradeSuccButton",
        },
        ["giftBoxScene"] = new[] { "Main Camera: MathModule randomBox", "PrizeText", "PrizeText2", "Chest", "ChestTop2", "switchScene" },
        ["TrophyScene"] = new[]
        {
            "Main Camera: trophyScene", "Trophy1Charkha", "Trophy2KeepSafeBox", "Trophy3Sword", "Trophy4DancingGirl", "Trophy5Kohinoor",
            "Trophy6Sceptre", "Trophy7Brooch", "Trophy8SpiceBag", "Wall1Charka", "Wall2KeepSafe", "Wall3Tipu", "Wall4DancingGirl",
            "Wall5Kohinoor", "Wall6Sceptre", "Wall7Brooch", "Wall8SpiceBag", "Light1Charkha", "Light2KeepSafe", "Light3Tipu",
            "Light4DancingGirl", "Light5Kohinoor", "Light6Sceptre", "Light7Brooch", "Light8SpiceBag",
        },
        ["CreditsScene"] = new[] { "Main Camera: credits buttonEffect", "GameObject", "backCredits" },
        ["SubLevelMenuScene"] = new[] { "Main Camera" },
        ["AchAfterGame"] = new[] { "Main Camera: achGame achAfterGame", "AchGame" },
        ["MainGameScene"] = new[]
        {
            "Main Camera: mainGame levelScript levelBuilder moveGems destroyGems swap scoreText saveGame shuffle powerUps MathModule achGame endGame",
            "PU312: canonAnimation", "PU51: starAnimation", "PU01", "PU11", "PU31", "PU61", "PowerUpButton", "AnkhText", "AnkhText2",
            "LevelText", "LevelText2", "Timebar", "GameOverFireWorks", "shuffle", "AchGame: achGameColliders", "moneyRun", "penaltyGems", "NothingGO",
            "@@SwapSwipe", "@@2SwapAnim", "@@2SwapAnim1", "@@2SwapAnim2", "@@4SwapAnim", "@@4SwapAnim1", "@@4SwapAnim2", "@@4SwapAnim3",
            "@@4SwapAnim4", "@@PopSwapAnim", "@@PopSwapAnim1", "@@PopSwapAnim2", "@@PopSwapAnim3", "@@PopSwapAnim4", "@@PopChainAnim",
            "@@PopChainAnim1", "@@PopChainAnim2", "@@PopChainAnim3", "@@PopChainAnim4",
            "twoswap", "fourswap", "chainswap", "popswap", "swapok", "BackToSelSwap", "hammerPowerUpButton", "bombPowerUpButton",
            "lightningPowerUpButton", "crossPowerUpButton", "hourglassPowerUpButton", "rowPowerUpButton", "ankhPowerUpButton",
            "sameGemsPowerUpButton", "@@pausearea1", "pausearea1", "@@PauseGUI", "backToMainMenu", "SaveAndQuit", "pauseMenuOptions",
            "@@OptionsGUI", "MusicStatus", "SoundStatus", "LanguageStatus", "plus", "minus", "OptionDone", "cancle", "next",
        },
        ["cityScene"] =
        [
            "PokeCamera", "FocusCamera: buildingFocus", "ThirdPersonCamera: ThirdPersonScript", "Main Camera: CitySmoothFollow Fpc",
            "EpochMenuCamera: SmoothLookAt", "LookAt", "TPCLookAt", "LeftJoystick: LeftJoystick LeftJoystick2", "RightJoystick: RightJoystick",
            "City: buildingMainMenu newBuybuild LoadSkybox", "TajMahal", "CompNotBuilt", "CompFullGame", "CompDemoGame",
            "Tutorial", "Tutorial/Tutorialtext1", "Tutorial/Tutorialtext2",
            "curraxmText", "currfoodText", "currsuppText", "currgoldText", "currgemText", "epoch{1-5}", "leftCube", "rightCube",
            "Goto{0-24}", "purr{0-24}",
            // Reward signs: for the buildings whose reward row is not empty and those with an upgrade.
            "bldreward{2-5}", "bldreward{7-10}", "bldreward{12-15}", "bldreward{17-20}", "bldreward{22-24}",
            "upgreward1", "upgreward3", "upgreward{7-8}", "upgreward{11-12}", "upgreward{16-17}", "upgreward{21-22}",
            "Head{0-24}", "Head{0-24}/headText{0-24}", "Head{0-24}/axmText{0-24}", "Head{0-24}/suppText{0-24}", "Head{0-24}/goldText{0-24}",
            "Head{0-24}/foodText{0-24}", "Head{0-24}/gemText{0-24}", "Head{0-24}/timeText{0-24}", "Head{0-24}/axmGO{0-24}",
            "Head{0-24}/suppGO{0-24}", "Head{0-24}/goldGO{0-24}", "Head{0-24}/foodGO{0-24}", "Head{0-24}/gemGO{0-24}", "Head{0-24}/timeGO{0-24}",
            "Head{0-24}/BuyButton{0-24}", "Head{0-24}/BuyButtonText{0-24}", "Head{0-24}/BuildButtonText{0-24}",
            "Head{0-24}/InstantButtonText{0-24}", "Head{0-24}/UpgradeButtonText{0-24}", .. cityBuildings,
            "Facebook: facebookCity", "DisplayBoard", "DisplayBoardNotInstalled", "FBPicture", "Recommend{1-5}", "RecommendNotInstalled{1-5}",
        ],
    };

    /// <summary>
    /// A scene name missing from the table builds no objects at all.
    /// </summary>
    public static void Build(string scene)
    {
        if (wiring.TryGetValue(scene, out string[] objects))
            foreach (string entry in objects)
            {
                // Only the first {a-b} is parsed, but Replace swaps every copy of that exact text.
                // So "Head{0-24}/headText{0-24}" makes Head3/headText3, never Head3/headText4.
                // Ranges are inclusive: "epoch{1-5}" makes five entries, epoch1 to epoch5.
                Match range = Regex.Match(entry, @"\{(\d+)-(\d+)\}");
                if (!range.Success) Make(entry);
                else
                    for (int i = int.Parse(range.Groups[1].Value); i <= int.Parse(range.Groups[2].Value); i++)
                        Make(entry.Replace(range.Value, i.ToString()));
            }
    }

    public static GameObject Make(string entry)
    {
        // Text before the first colon is the object name. Everything after it is a list of script
        // names separated by spaces, with extra spaces dropped.
        string[] parts = entry.Split(':');
        // Only the first slash separates parent from child: "A/B/C" finds A and then the path B/C
        // under it, which Transform.Find walks. Only a top-level name creates a new object; a
        // child entry uses the object already under its parent.
        string[] path = parts[0].Trim().Split('/', 2);
        GameObject go = path.Length == 1 ? new GameObject(path[0]) : GameObject.Find(path[0]).transform.Find(path[1]).gameObject;
        // Pad insets are set at creation, before any script is attached. RightJoystick's Start
        // later adds the object's position into the inset. At the default zero position, its 660,
        // 20, 120, 120 inset gives a touch offset of 60, 60 and a centre at 720, 80.
        if (pads.TryGetValue(go.name, out Rect inset)) go.GetComponent<GUITexture>().pixelInset = inset;
        if (parts.Length > 1)
            foreach (string script in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) Attach(go, script);
        return go;
    }

    // Attaches a script as the Inspector holds it: each public asset field still empty gets a blank
    // asset named after the field (the prefab, texture or clip the Inspector would have held).
    private static void Attach(GameObject go, string script)
    {
        // The type is looked up by exact name, first among the game's scripts (the assembly
        // holding mainGame), then as UnityEngine.<name>.
        Type type = typeof(mainGame).Assembly.GetType(script) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + script);
        Component component = go.AddComponent(type);
        // Only public instance fields that are still null are filled, so fields with initialisers
        // keep their values. NonSerialized fields are skipped, as the Inspector would not hold
        // them. For example, RightJoystick's movingGO gets a blank GameObject named "movingGO"
        // until its Start replaces it with LookAt.
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (!field.IsDefined(typeof(NonSerializedAttribute)) && IsAsset(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, Engine.BlankAsset(field.FieldType, field.Name));
    }

    private static bool IsAsset(Type type)
    {
        // && binds tighter than ||, so the last line is one case: a component type from
        // GameObject's own assembly, other than Transform. Transform fields, such as
        // CitySmoothFollow's target, stay null for the script itself to fill.
        return type == typeof(GameObject) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Material)
            || type == typeof(AudioClip) || type == typeof(AnimationClip)
            || typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly && type != typeof(Transform);
    }
}
