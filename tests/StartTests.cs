using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsLogoLogsInAndOpensMainMenu()
    {
        StartToMain();
        Assert.True(Logged("action=login"));
        Assert.Equal(10, VDataManager.GameConfig.reborn);
        Assert.Contains("BtnArea/Rank [button]", Screen);
    }
}
