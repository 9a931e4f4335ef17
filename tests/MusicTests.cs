using UnityEngine;
using Xunit;

public class MusicTests
{
    [Fact]
    public void TheOptionsPanelTogglesMusicAndSoundAndRunsKeepThem()
    {
        Play play = new Play();
        play.Run("load MainGameScene", "click twoswap", "click swapok", "wait 1", "click pauseMenuOptions");
        Assert.Contains("text \"On\"", play.Run("show MusicStatus"));

        play.Run("click plus", "click minus", "click OptionDone");
        Assert.Contains("text \"Off\"", play.Run("show MusicStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(Play.Script<sceneManager>("FileManager").audioMusic1.isPlaying);

        new Play(dataPath: play.DataPath).Run("frames 1");
        Assert.Equal(1, Play.Script<stateMaintainMusicScript>("FileManager").backgroundMusic);
        Assert.False(Play.Script<sceneManager>("FileManager").audioMusic1.isPlaying);
    }
}
