/*
 * Checks two shared services: AudioManager's saved volume changes against its temporary ones on
 * the home scene, and how CSVReader treats comment lines and empty cells in a file written for the
 * test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioManagerTests : SceneTest
{
    [Fact]
    public void SavedVolumesAreKeptAndUnsavedChangesAreNot()
    {
        Load("02_Home/02_Home");
        // With no saved key the BGM starts at full volume.
        Assert.Equal(1f, Bgm.volume);

        AudioManager.Instance.ChangeBGMVolume(0.5f);
        AudioManager.Instance.ChangeSEVolume(0.25f);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SE_VOLUME_KEY"));

        // The overloads without a value lower or silence the BGM without writing, so the saved 0.5
        // survives.
        AudioManager.Instance.ChangeBGMVolume();
        Assert.True(Bgm.volume < 0.5f);
        AudioManager.Instance.ChangeBGMVolume_0();
        Assert.Equal(0f, Bgm.volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
    }
}

public class CSVReaderTests : SceneTest
{
    [Fact]
    public void CommentLinesAreDroppedAndEmptyCellsShiftLeft()
    {
        // Load takes a path under Resources without the extension, so the file is written there in
        // the test output folder.
        string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Test");
        Directory.CreateDirectory(dir);
        // Expects the comment line to go, the empty cell between a and b to be skipped so b is
        // read at (0, 1), two lines counted and (1, 0) out of range.
        File.WriteAllText(Path.Combine(dir, "Sample.csv"), "// header,x\na,,b\n\n1,2 // note,3\n");

        var csv = new CSVReader();
        csv.Load("Test/Sample");

        Assert.Equal(2, csv.MaxLine);
        Assert.Equal("b", csv.GetString(0, 1));
        Assert.Throws<System.ArgumentOutOfRangeException>(() => csv.GetString(1, 0));
    }
}
