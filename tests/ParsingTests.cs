using System.Linq;
using Xunit;

public class ParsingTests
{
    [Fact]
    public void StageFileReadsIntoMapAndMissingStageGivesEmptyMap()
    {
        Fresh.Start();
        MAP.Map map = MAP.MapLoad.ReadFile("TUTORIAL_01");
        Assert.Equal("TUTORIAL_01", map.Name);
        Assert.True(map.PreparetionTime > 0 && map.ActionTime > 0);
        Assert.NotEmpty(map.mapData);
        Assert.NotEmpty(map.TargetList);
        Assert.NotEmpty(map.WallList);
        Assert.NotEmpty(map.AttachableWallList);
        Assert.NotEmpty(map.EnemyDataList);
        Assert.NotEmpty(map.rewardList);

        MAP.Map none = MAP.MapLoad.ReadFile("TUTORIAL_99");
        Assert.Equal("", none.Name);
        Assert.Empty(none.mapData);
    }
}
