using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CityTests
{
    // Sets the save up through the game's own fileReadWrite (WriteSpecific adds to a value).
    private static fileReadWrite Save(Play play, params (string key, int index, int add)[] changes)
    {
        fileReadWrite save = Play.Script<fileReadWrite>("FileManager");
        foreach (var (key, index, add) in changes) save.WriteSpecific(key, index, add);
        save.WriteAll();
        return save;
    }

    // The real clock in whole seconds, counted from the city's base (newBuybuild.timeSinceZero).
    private static int Now() => (int)((DateTime.Now.Ticks - (long)6.349389e+17f) / 10000000);

    // The seconds a timer text shows ("hh:mm:ss").
    private static int Shown(string printed, string timeText)
    {
        Match time = Regex.Match(printed, timeText + " .* active text \"(\\d+):(\\d+):(\\d+)\"");
        Assert.True(time.Success, printed);
        return int.Parse(time.Groups[1].Value) * 3600 + int.Parse(time.Groups[2].Value) * 60 + int.Parse(time.Groups[3].Value);
    }

    [Fact]
    public void BuildingsBoughtBuiltAndFinishedWithGemsGiveRewardsAndAdvanceTheEpoch()
    {
        Play play = new Play();
        // Era 1's five buildings and two upgrades were started a day ago, so their timers ran out.
        int dayAgo = Now() - 86400;
        var changes = new System.Collections.Generic.List<(string, int, int)>();
        for (int slot = 0; slot < 5; slot++) changes.Add(("currCurr", slot, 20000));
        for (int b = 0; b < 5; b++) changes.AddRange(new[] { ("bldArr", b, 1), ("schemaArr", b, 1), ("bConst", b, dayAgo) });
        for (int u = 0; u < 2; u++) changes.AddRange(new[] { ("upgArr", u, 1), ("uConst", u, dayAgo) });
        fileReadWrite save = Save(play, changes.ToArray());

        play.Run("load cityScene", "wait 4", "gui 100 40", "click BuyButtonText5");
        // The six minutes run on the real clock from the tap; the seconds that pass before show are off them.
        int tapped = Now();
        string printed = play.Run("click BuildButtonText5", "show timeText5");
        Assert.InRange(Shown(printed, "timeText5"), 360 - (Now() - tapped), 360);
        play.Run("click InstantButtonText5", "wait 7");

        // Rewards of buildings 0-4 and 5 and of upgrades 0-1; plans 1500 AxM, building 5000/4500/4000, 2 gems.
        Assert.Equal("2,1,1,1", string.Join(",", save.ReadSpecific("fsgPowerArray")));
        Assert.Equal("1,1,0,0,0,0,0,0", string.Join(",", save.ReadSpecific("puPurch")));
        Assert.Equal("15200,15700,16000,18550,19999", string.Join(",", save.ReadSpecific("currCurr")));
        Assert.Equal(2, (int)save.ReadSpecific("epoch")[0]);
        Assert.Equal("GoldenTemple", Play.Script<newBuybuild>("City").buildThis);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ABuildingStartedBeforeTheCityOpensShowsTheTimeItHasLeft()
    {
        Play play = new Play();
        int started = Now() - 10;
        Save(play, ("bldArr", 0, 1), ("schemaArr", 0, 1), ("bConst", 0, started));

        // 30 s from the start: 20 s are left, less the real seconds the city takes to open, less the
        // tenth of a second waited.
        string printed = play.Run("load cityScene", "wait 0.1", "show timeText0");
        Assert.InRange(Shown(printed, "timeText0"), started + 30 - Now() - 1, 19);
    }

    [Fact]
    public void CameraButtonAndTouchPadsMoveAndTurnTheCityViews()
    {
        Play play = new Play();
        play.Run("load cityScene", "wait 1", "touch 80 135 Began", "wait 1", "touch 80 135 Ended");
        Assert.InRange(Play.Script<ThirdPersonScript>("ThirdPersonCamera").height, 130f, 140f);
        Assert.Equal("skyEpoch1", RenderSettings.skybox.name);

        // The camera button hands over to the first-person camera and the two pads.
        play.Run("gui 30 40", "touch 80 135 Began", "wait 1", "touch 80 135 Ended", "touch 775 80 Began", "wait 1", "touch 775 80 Ended");
        Assert.Null(GameObject.Find("ThirdPersonCamera"));
        Transform lookAt = GameObject.Find("LookAt").transform, view = GameObject.Find("Main Camera").transform;
        Assert.InRange(lookAt.position.z, 19f, 21f);
        Assert.InRange(lookAt.eulerAngles.y, 34f, 37f);
        Assert.InRange((view.position - (lookAt.position - lookAt.rotation * Vector3.forward * 5)).magnitude, 0f, 0.01f);

        // The build button shows the epoch menu; rightCube turns its camera to the next era's sign.
        GameObject.Find("epoch2").transform.position = new Vector3(50, 0, 0);
        play.Run("gui 100 40", "click rightCube", "frames 1");
        Assert.InRange(GameObject.Find("EpochMenuCamera").transform.eulerAngles.y, 89.9f, 90.1f);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(14, "MainGameScene", 0f)]
    [InlineData(15, "MainMenuScene", -355f)]
    public void TheDemoEndBoardAndTheNextLevelButtonKeepToFifteenLevels(int levels, string next, float boardX)
    {
        Play play = new Play();
        var changes = new (string, int, int)[levels];
        for (int level = 0; level < levels; level++) changes[level] = ("lvlComp", level, 1);
        Save(play, changes);

        play.Run("send FileManager PrevScene mainGameScene", "load cityScene", "wait 1");
        Assert.Equal(boardX, GameObject.Find("CompDemoGame").transform.position.x);
        Assert.Contains("scene " + next + " loaded", play.Run("click CompDemoGame", "gui 400 40", "frames 1"));
        // Starting the next level from the city ends the first-run tutorial.
        Assert.Equal(next == "MainGameScene" ? 1 : 0, PlayerPrefs.GetInt("firstrun"));
    }
}
