/*
 * Starts a scene from a channel symbol and checks what it sets up: an empty game data interface,
 * the wrapper and channel matching the symbol, a log flag request sent to the device, and an
 * engine run that ends without quitting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    [Fact]
    public void SceneWakesUpWithTheWrapperAndChannelOfItsSymbolAndAsksForLogFlags()
    {
        Start("QiHoo");

        Assert.IsType<EmptyGameDataInf>(AldeniaManager.instance.mUIInf);
        Assert.IsType<QihooSDKInstance>(SDKManager.instance.sdkInstance);
        Assert.Equal(GameChannel.Channel_360, GameDataManager.getCurrentChannel());
        Assert.Contains("com.dorteza.aldenia.api.AldeniaSDKAPI.initLogFlag(\"Aldenia\", \"onGotLogFlag\")", AndroidDevice.calls);
        EngineLoop.Run();
        Assert.False(Application.hasQuit);
    }
}
