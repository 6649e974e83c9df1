/*
 * Tests the snow scene: opening the flakes in turn, and the wrapping of the vertical frottage
 * layers.
 */
using UnityEngine;
using Xunit;

public class NeveTests
{
    [Fact]
    public void OpeningEveryFlakeStartsTheSnowfallAndTheHookLeadsOn()
    {
        Play.Start("1_Neve");
        Play.Do("wait 4", "tap fiocco1", "wait 1");
        Assert.Equal(300f, Play.Find("fiocco1petalo5").localEulerAngles.z, 2);
        Assert.Equal(300f, Play.Find("fiocco1ext2petalo5").localEulerAngles.z, 2);
        // Only the tapped flake turns, including its ext2 copy, while fiocco2 stays at 0.
        Assert.Equal(0f, Play.Find("fiocco2ext2petalo5").localEulerAngles.z);

        Play.Do("tap fiocco2", "tap fiocco3", "wait 1");
        // After three flakes the window is still at scale 15, and only the fourth tap shrinks it
        // to 1.
        Assert.Equal(15f, Play.Find("finestra").localScale.x);
        Play.Do("tap fiocco4", "wait 3");
        Assert.Equal(1f, Play.Find("finestra").localScale.x);

        Play.Do("tap appendi", "wait 1");
        Assert.Equal("2_Pattinaggio", Play.Scene());
    }

    [Fact]
    public void AVerticalLayerLeavingTheViewComesBackBeyondTheOther()
    {
        Play.Start("1_Neve");
        Frottage frottage = GameManager.control.frottage;
        SpriteRenderer central = Play.Find("frottage_0").GetComponent<SpriteRenderer>();
        SpriteRenderer south = Play.Find("frottage_S").GetComponent<SpriteRenderer>();
        // The south layer's top edge touches the central layer's bottom edge, before and after the
        // swing.
        Assert.Equal(central.bounds.min.y, south.bounds.max.y, 3);

        Play.Do("wait 1");
        frottage.SwingCentralFrottage(1f);
        frottage.SetVerticalFrottages();
        Assert.Equal(central.bounds.min.y, south.bounds.max.y, 3);

        // After 2000 units of movement the south layer has wrapped above the central one, so its
        // bottom edge now touches the central layer's top.
        for (int i = 0; i < 20; i++)
        {
            frottage.MoveVerticalFrottages(100f);
        }
        Assert.True(south.bounds.max.y > 19f);
        Assert.Equal(south.bounds.min.y, central.bounds.max.y, 3);
    }
}
