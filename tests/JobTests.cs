/*
 * Starts the program fresh and checks the title screen: its start and close buttons, the usage
 * line returned for a bare or malformed wait, that ハナ is unlocked, and the first tutorial entry.
 */
using System.IO;
using Xunit;

public class JobTests
{
    [Fact]
    public void TitleShowsItsButtonsAtTheStartAndUnlocksHana()
    {
        Play.Start();
        Assert.Contains("== Title ==", Play.Screen);
        Assert.Contains("[1] スタート \"スタート\"", Play.Screen);
        Assert.Contains("\"閉じる\"", Play.Screen);
        Assert.Equal("commands: tap N, type N TEXT, wait S, quit", Program.Command("wait"));
        Assert.Equal("commands: tap N, type N TEXT, wait S, quit", Program.Command("wait x"));
        Assert.True(SaveDataObject.Contains_Chara_Unlocked("ハナ"));
        Assert.Equal(2, AllStage.GetList(STAGE_TYPE.TUTORIAL)[0]);
    }
}
