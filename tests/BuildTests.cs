using Xunit;

public class BuildTests : Play
{
    [Fact]
    public void LevelStartLoadsTheFirstShotAndHud()
    {
        Start("Level01");
        Assert.Equal(new UnityEngine.Vector3(-6, -1, 0), O("Banger(Clone)").transform.position);
        Assert.Equal("x3", Text("UI_Banger"));
        Assert.Equal("第1关", Text("UI_Level"));
    }
}
