// The host's part of each scene: its top-level objects, as blank placeholders by name, and which
// of the game's scripts sit on which of them, read from how the scripts look each other up.
// "Name" is a placeholder; "Name: scriptA scriptB" carries those scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    private static readonly Dictionary<string, string[]> wiring = new Dictionary<string, string[]>
    {
        ["SplashScene"] = new[]
        {
            "FileManager: dontDestroy fileReadWrite swapType achChk sceneManager stateMaintainMusicScript fbWrapper iabWrapper othersWrapper",
            "Main Camera", "Splash: splashScreen",
        },
        ["MainMenuScene"] = new[] { "Main Camera: facebookMainMenu", "Login", "FBPicture", "Rate: Rate" },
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
        ["AchAfterGame"] = new[] { "Main Camera" },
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
        ["cityScene"] = new[]
        {
            "Main Camera", "Facebook: facebookCity", "DisplayBoard", "DisplayBoardNotInstalled", "FBPicture",
            "Recommend1", "Recommend2", "Recommend3", "Recommend4", "Recommend5",
            "RecommendNotInstalled1", "RecommendNotInstalled2", "RecommendNotInstalled3", "RecommendNotInstalled4", "RecommendNotInstalled5",
        },
    };

    public static void Build(string scene)
    {
        if (wiring.TryGetValue(scene, out string[] objects))
            foreach (string entry in objects) Make(entry);
    }

    public static GameObject Make(string entry)
    {
        string[] parts = entry.Split(':');
        GameObject go = new GameObject(parts[0].Trim());
        if (parts.Length > 1)
            foreach (string script in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) Attach(go, script);
        return go;
    }

    // Attaches a script as the Inspector holds it: each public asset field still empty gets a blank
    // asset named after the field (the prefab, texture or clip the Inspector would have held).
    private static void Attach(GameObject go, string script)
    {
        Type type = typeof(mainGame).Assembly.GetType(script) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + script);
        Component component = go.AddComponent(type);
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (!field.IsNotSerialized && IsAsset(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, Engine.BlankAsset(field.FieldType, field.Name));
    }

    private static bool IsAsset(Type type)
    {
        return type == typeof(GameObject) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Material)
            || type == typeof(AudioClip) || type == typeof(AnimationClip)
            || typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly && type != typeof(Transform);
    }
}
