/*
 * Tests the Trivio scene: the water stream from the mixer and the restart that follows a filled
 * container.
 */
using UnityEngine;
using Xunit;

public class TrivioTests
{
    [Fact]
    public void FillingAContainerRestartsTheGame()
    {
        Play.Start("4_Trivio");
        GameManager first = GameManager.control;
        Play.Do("tap miscelatore", "wait 2");
        Assert.True(Host.named["acqua"].activeSelf);

        Play.Do("drag provetta 0 -10", "wait 2");
        Assert.Equal(1f, Play.Find("provettaMask").localScale.y, 3);
        Play.Do("wait 2.5");
        // The restart replaces GameManager.control with a new instance.
        Assert.NotSame(first, GameManager.control);
        Assert.Equal("0_Main", Play.Scene());
        Assert.True(Host.named["titolo"].activeInHierarchy);
    }

    [Fact]
    public void TheStreamEndsAtTheBottomOfTheContainerUnderIt()
    {
        Play.Start("4_Trivio");
        Transform acqua = Play.Find("acqua");
        Play.Do("tap miscelatore", "wait 2");
        Assert.Equal(1f, acqua.localScale.y);

        Play.Do("drag bicchiere 0 -5");
        // The stream is scaled to end at the glass's fondo. With fondo at y -4, for example, the
        // scale would be 0.04×(6+4) = 0.4.
        Assert.Equal(0.04f * (6f - Play.Find("bicchiere").Find("fondo").position.y), acqua.localScale.y, 4);

        // With the glass moved aside, the stream returns to full length 1 and is hidden.
        Play.Do("drag bicchiere 6 -2", "tap miscelatore", "wait 2");
        Assert.Equal(1f, acqua.localScale.y);
        Assert.False(acqua.gameObject.activeSelf);
    }
}
