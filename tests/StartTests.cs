using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashFadesIntoTheMainMenuKeepingFileManagerAndTheSaveFile()
    {
        Play play = new Play();
        GameObject fileManager = GameObject.Find("FileManager");
        Assert.True(File.Exists(Path.Combine(play.DataPath, "JOTEData.txt")));

        play.Run("click Splash");
        // Tapping the splash runs time five times faster until the menu is loaded.
        Assert.Equal(5f, Time.timeScale);
        // The scene change waits for the IsReady animation event.
        string printed = play.Run("send Splash IsReady", "wait 1.2");

        Assert.Contains("scene MainMenuScene loaded", printed);
        Assert.Equal(1f, Time.timeScale);
        // FileManager is the same object after the scene load, not a new copy.
        Assert.Same(fileManager, GameObject.Find("FileManager"));
        Assert.True(fileManager.GetComponent<fileReadWrite>().fileReady);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SplashWaitsForItsAnimationEvent()
    {
        Play play = new Play();
        // Without IsReady, even ten seconds never reaches the menu.
        Assert.DoesNotContain("MainMenuScene", play.Run("wait 10"));
    }
}
