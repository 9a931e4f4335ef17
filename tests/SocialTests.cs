using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
    private static int Ach(Play play, int slot)
    {
        // Substring(5) drops "achs:", then the comma list is indexed by achievement slot.
        return int.Parse(play.SaveFile.Split('\n').First(l => l.StartsWith("achs:")).Substring(5).Split(',')[slot]);
    }

    [Fact]
    public void LoginInTheMenuThenFriendsOnTheCityBoardsInvitedWithEachAchievementOnce()
    {
        Play play = new Play();
        // The "installed" and "notinstalled" tags send Bob Ray and Cy to different city boards.
        File.WriteAllLines(Path.Combine(play.DataPath, "facebook.txt"), new[] { "user 7 Ann", "friend 8 Bob Ray installed", "friend 9 Cy notinstalled" });

        Assert.Contains("logged in as Ann", play.Run("load MainMenuScene", "frames 1", "click Login", "wait 6"));
        Assert.Null(GameObject.Find("Login"));
        Assert.Contains("isMade:1", play.SaveFile);
        // Logging in earns achievement slot 75.
        Assert.Equal(1, Ach(play, 75));
        Assert.Equal(50, GameObject.Find("FBPicture").renderer.material.mainTexture.width);

        play.Run("load cityScene", "frames 3", "click Recommend1");
        fbWrapper wrapper = Play.Script<fbWrapper>("FileManager");
        // Assert.Same requires the board to show the wrapper's own texture object.
        Assert.Same(wrapper.Pics[0], GameObject.Find("DisplayBoard").transform.Find("Pic1").renderer.material.mainTexture);
        Assert.Equal("Bob Ray", GameObject.Find("DisplayBoard").transform.Find("Name1").GetComponent<TextMesh>().text);
        Assert.Equal("Cy", GameObject.Find("DisplayBoardNotInstalled").transform.Find("Name1").GetComponent<TextMesh>().text);
        GameObject banner = Play.Script<facebookCity>("Facebook").achBorder;
        Assert.Equal("A Pig In A Poke", banner.transform.Find("Head").GetComponent<TextMesh>().text);
        // The not-installed friend 9 is poked and the installed friend 8 recommended. Each earns
        // its achievement and sets its flag.
        string printed = play.Run("wait 4", "click RecommendNotInstalled1", "wait 4", "click Recommend1", "wait 4");
        Assert.Contains("to 9", printed);
        Assert.Contains("to 8", printed);
        Assert.Contains("isPoked:1", play.SaveFile);
        Assert.Contains("isRec:1", play.SaveFile);
        Assert.Equal(1, Ach(play, 72));
        Assert.Equal(1, Ach(play, 74));
        Assert.False(banner.activeSelf);
        // Reloading both scenes must not list either friend twice.
        play.Run("load MainMenuScene", "load cityScene", "frames 3");
        Assert.Equal(new[] { "8" }, wrapper.Ids);
        Assert.Equal(new[] { "Cy" }, wrapper.NameNotInstalled);

        // A new run on the same data already has the user info.
        new Play(dataPath: play.DataPath).Run("frames 1");
        Assert.True(Play.Script<fbWrapper>("FileManager").gotUserInfo);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RatePromptComesAfterTwoDaysAndYesStopsItOpeningTheStorePage()
    {
        Play play = new Play();
        Assert.DoesNotContain("QuitBoardShow", play.Run("load MainMenuScene", "frames 1", "show RateBoard"));
        string TwoDaysOn(string answer)
        {
            // 3 * 86400 seconds sets pichla three days back, past the two-day wait.
            PlayerPrefs.SetInt("pichla", Play.Script<Rate>("Rate").timeNow - 3 * 86400);
            PlayerPrefs.Save();
            return play.Run("load MainMenuScene", "frames 1", "show RateBoard", "send Rate BheekMaang " + answer);
        }

        Assert.Contains("playing QuitBoardShow", TwoDaysOn("RateLater"));
        // After RateLater the next plain load shows no board, even though pichla is still three
        // days back.
        Assert.DoesNotContain("QuitBoardShow", play.Run("load MainMenuScene", "frames 1", "show RateBoard"));
        string printed = TwoDaysOn("RateYes");
        Assert.Contains("playing QuitBoardShow", printed);
        Assert.Contains("Device: would open the store page", printed);
        // After RateYes even a stale pichla brings no board, and bheek stays "false".
        Assert.DoesNotContain("QuitBoardShow", TwoDaysOn("RateNo"));
        Assert.Equal("false", PlayerPrefs.GetString("bheek"));
        Assert.Empty(Engine.Errors);
    }
}
