using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
    private static fileReadWrite File() { return Play.Script<fileReadWrite>("FileManager"); }

    private static int Read(string line, int index)
    {
        return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(File().ReadSpecific(line)[index]);
    }

    private static void Edit(string path, string from, string to)
    {
        System.IO.File.WriteAllText(path, System.IO.File.ReadAllText(path).Replace(from, to));
    }

    [Fact]
    public void SavedValuesSurviveARestartAndAHandEditIsWipedBackToDefaults()
    {
        Play first = new Play();
        // Every save file opens with its checksum line.
        Assert.StartsWith("hash:", first.SaveFile);
        File().WriteSpecific("currCurr", 0, 100);
        File().WriteAll();

        Play second = new Play(dataPath: first.DataPath);
        second.Run("frames 2");
        Assert.False(File().edited);
        // WriteSpecific adds, so 200 + 100 = 300 survives the restart without flagging an edit.
        Assert.Equal(300, Read("currCurr", 0));

        string save = Path.Combine(first.DataPath, "JOTEData.txt");
        // A value changed by hand no longer matches the checksum, so the next start wipes the file
        // back to defaults.
        Edit(save, "currCurr:300", "currCurr:999");
        // ghetla is read back as 7 after the wipe, so it is kept while other values return to
        // defaults.
        Edit(save, "ghetla:0", "ghetla:7");
        PlayerPrefs.SetInt("sg", 1);
        PlayerPrefs.SetInt("lvl", 12);
        PlayerPrefs.Save();

        Play third = new Play(dataPath: first.DataPath);
        third.Run("frames 2");
        Assert.Equal(200, Read("currCurr", 0));
        Assert.Equal(7, Read("ghetla", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("sg"));
        Assert.Equal(1, PlayerPrefs.GetInt("lvl"));
        Assert.Contains("currCurr:200,", third.SaveFile);
    }

    [Fact]
    public void AnOlderVersionIsCarriedOverAndAPlayerResetKeepsLifetimeValues()
    {
        Play first = new Play();
        string save = Path.Combine(first.DataPath, "JOTEData.txt");
        Edit(save, "currCurr:200,200,0,50,1", "currCurr:1234,200,0,50,3");
        Edit(save, "lifeCurr:200,200,0,50,1", "lifeCurr:5000,200,0,50,3");
        // A stored ver of 5 marks an older save. Its values are carried over and ver becomes 8.
        PlayerPrefs.SetInt("ver", 5);
        PlayerPrefs.Save();

        Play upgraded = new Play(dataPath: first.DataPath);
        upgraded.Run("frames 2");
        Assert.Equal(1234, Read("currCurr", 0));
        Assert.Equal(8, PlayerPrefs.GetInt("ver"));

        // ResetInitialValues restores current resources to 200 but leaves lifetime totals alone.
        upgraded.Run("send FileManager ResetInitialValues", "frames 2");
        Assert.Equal(200, Read("currCurr", 0));
        Assert.Equal(5000, Read("lifeCurr", 0));

        Play again = new Play(dataPath: first.DataPath);
        again.Run("frames 2");
        Assert.False(File().edited);
        Assert.Equal(5000, Read("lifeCurr", 0));
    }

    [Fact]
    public void TheChecksumFollowsTheWorkedExamplesWhateverWasHashedBefore()
    {
        new Play();
        // These results must not depend on any earlier hashing. 4096 is 16 cubed, so "1000" shows
        // Convert writes base 16.
        Assert.Equal("hash:0C3", File().ConvertToHash("ab"));
        Assert.Equal("1000", File().Convert(4096));
    }
}
