/*
 * Drives the title scene through Play commands: tapping names, waiting seconds, and answering the
 * stub camera with a photo or a cancel. The second test changes the stub's shared hasCamera flag.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class MainTests
{
    [Fact]
    public void TitleGalleryPhotoAndPreviewLeadToNeve()
    {
        Play.Start("0_Main");
        Play.Do("wait 1");
        Assert.Contains(Play.Find("pioggia").GetComponentsInChildren<SpriteRenderer>(), drop => drop.transform.position.y < 50f);

        Play.Do("tap titolo", "wait 4");
        Assert.True(Host.named["galleria"].activeSelf);
        Assert.False(Host.named["titolo"].activeSelf);
        // An orthographic size of 19 gives a view 38 units tall, which is the layer height checked
        // below.
        Assert.Equal(19f, Camera.main.orthographicSize);

        Play.Do("tap addGoccia", "photo 1000 800", "wait 3");
        SpriteRenderer layer = Play.Find("frottage_0").GetComponent<SpriteRenderer>();
        Assert.Equal(1000, layer.sprite.texture.width);
        // In the 1000×800 photo the height is the narrower side, so the layer is scaled to the
        // full view height of 38.
        Assert.Equal(38f, layer.bounds.size.y, 3);
        Assert.True(Host.named["preview"].activeSelf);
        Assert.Equal(0f, Play.Find("previewGoccia").position.y);

        Play.Do("tap previewGoccia", "wait 3");
        Assert.Equal("1_Neve", Play.Scene());
        Sprite shown = Play.Find("addGocBianco").GetComponent<SpriteRenderer>().sprite;
        Play.Do("wait 2");
        // Over the next 2 seconds the sprite shown must stay the same object.
        Assert.Same(shown, Play.Find("addGocBianco").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CancelReopensTheCameraAndNoCameraStillShowsThePreview()
    {
        Play.Start("0_Main");
        Play.Do("tap titolo", "wait 4", "tap addGoccia", "cancel", "wait 2");
        Assert.False(Host.named["preview"].activeSelf);
        // After the cancel, a new photo still reaches a pending pick, so the cancel must have
        // opened the camera again.
        Play.Do("photo 800 600", "wait 1");
        Assert.True(Host.named["preview"].activeSelf);

        // The flag lives on a static instance, so the finally block restores it for the other
        // tests.
        NPBinding.MediaLibrary.hasCamera = false;
        try
        {
            Play.Start("0_Main");
            Texture2D old = GameManager.control.frottage.frottageTex;
            Play.Do("tap titolo", "wait 4", "tap addGoccia", "wait 1");
            Assert.True(Host.named["preview"].activeSelf);
            // With no camera the preview keeps the texture that was already loaded.
            Assert.Same(old, Play.Find("frottage_0").GetComponent<SpriteRenderer>().sprite.texture);
        }
        finally
        {
            NPBinding.MediaLibrary.hasCamera = true;
        }
    }
}
