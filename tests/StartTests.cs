/*
 * Tests the first frame after the host loads, and how frottage layers are fitted to the view.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstFrameShowsTheTitleOverAFrottageCoveringTheView()
    {
        Host.Load();

        foreach (GameObject scene in GameManager.control.scenes)
        {
            // Only the 0_Main scene is active.
            Assert.Equal(scene.name == "0_Main", scene.activeSelf);
        }
        Assert.True(Host.named["titolo"].activeInHierarchy);
        Assert.Same(Host.named["0_Main"].GetComponent<MainManager>().ost, GameManager.control.ost.clip);
        Assert.True(GameManager.control.ost.isPlaying);
        Assert.Equal(38f, Play.Find("frottage_0").GetComponent<SpriteRenderer>().bounds.size.y, 3);
    }

    [Fact]
    public void APhotoCoversTheViewByItsNarrowerSide()
    {
        Host.Load();
        SpriteRenderer layer = Play.Find("frottage_0").GetComponent<SpriteRenderer>();

        // In a 1000×800 picture the height is the narrower side, so it fits the 38-unit view
        // height.
        GameManager.control.frottage.Reset(new Texture2D(1000, 800));
        Assert.Equal(38f, layer.bounds.size.y, 3);

        GameManager.control.frottage.Reset(new Texture2D(500, 2000));
        // In a 500×2000 picture the width is narrower, so it fits the view width of 19×2×9/16 =
        // 21.375 units. The layer is then four times as tall, and frottage_S sits at -50.
        Assert.Equal(19f * 2f * 9f / 16f, layer.bounds.size.x, 3);
        Assert.Equal(-50f, Play.Find("frottage_S").position.y);
    }
}
