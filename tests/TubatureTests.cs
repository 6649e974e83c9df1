/*
 * Tests the Tubature houses and the move on to Trivio.
 */
using Xunit;

public class TubatureTests
{
    [Fact]
    public void RevealingSixHousesLeadsToTrivio()
    {
        Play.Start("3_Tubature");
        Play.Do("tap casa1", "wait 0.5");
        Assert.Equal(1f, Play.Find("casa1Mask").localScale.y);
        // A second tap on a revealed house leaves its mask at 1.
        Play.Do("tap casa1");
        Assert.Equal(1f, Play.Find("casa1Mask").localScale.y);

        Play.Do("tap casa2", "tap casa3", "tap casa4", "tap casa5", "tap casa6", "wait 2");
        Assert.Equal("4_Trivio", Play.Scene());
    }

    [Fact]
    public void FiveRevealedHousesLeaveTheSceneWhereItIs()
    {
        Play.Start("3_Tubature");
        // Five houses are not enough, even after 3 seconds.
        Play.Do("tap casa1", "tap casa2", "tap casa3", "tap casa4", "tap casa5", "wait 3");
        Assert.Equal("3_Tubature", Play.Scene());
    }
}
