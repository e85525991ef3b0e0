using System.IO;
using Xunit;

public class JobTests
{
    [Fact]
    public void TitleShowsItsButtonsOnceLoadedAndUnlocksHana()
    {
        Play.Start();
        Assert.Contains("== Title ==", Play.Screen);
        Assert.Contains("[1] スタート \"スタート\"", Play.Screen);
        Assert.True(SaveDataObject.Contains_Chara_Unlocked("ハナ"));
        Assert.Equal(2, AllStage.GetList(STAGE_TYPE.TUTORIAL)[0]);
    }
}
