/*
 * Exercises the options panel's two buttons: plus flips the sound setting and minus flips the
 * music setting. Each is stored in PlayerPrefs, where 1 means off and 0 means on, and audioMusic1
 * stops while music is off. Pausing and resuming must keep both settings. A second player on the
 * same data folder must start with music off and show sound off until each is tapped back on.
 */
using UnityEngine;
using Xunit;

public class MusicTests
{
    private static bool MusicPlaying { get { return Play.Script<sceneManager>("FileManager").audioMusic1.isPlaying; } }

    [Fact]
    public void TheOptionsPanelTogglesMusicAndSoundAndRunsKeepThem()
    {
        Play play = new Play();
        play.Run("load MainGameScene", "click twoswap", "click swapok", "wait 1", "click pauseMenuOptions");
        Assert.Contains("text \"On\"", play.Run("show MusicStatus"));

        // Each tap flips its own setting at once.
        play.Run("click plus");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(MusicPlaying);
        play.Run("click minus", "click OptionDone");
        Assert.Contains("text \"Off\"", play.Run("show MusicStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(MusicPlaying);

        // Pausing and resuming keep them.
        play.Run("click pausearea1", "click pausearea1", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(MusicPlaying);

        // This new player shares the data folder, so stateMaintainMusicScript's backgroundMusic of
        // 1 reflects the music-off setting saved by the first player.
        Play next = new Play(dataPath: play.DataPath);
        next.Run("frames 1");
        Assert.Equal(1, Play.Script<stateMaintainMusicScript>("FileManager").backgroundMusic);
        Assert.False(MusicPlaying);

        next.Run("load MainGameScene", "click twoswap", "click swapok", "wait 1", "click pauseMenuOptions");
        Assert.Contains("text \"Off\"", next.Run("show SoundStatus"));
        Assert.Contains("text \"On\"", next.Run("click plus", "show SoundStatus"));
        Assert.Contains("text \"On\"", next.Run("click minus", "show MusicStatus"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(MusicPlaying);
    }
}
