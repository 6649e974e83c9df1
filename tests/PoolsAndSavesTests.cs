/*
 * Tests the object pools, which hand out copies in turn, and the round trip of a save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PoolsAndSavesTests
{
    [Fact]
    public void PoolsHandOutTheirCopiesInTurnAndSkipARemovedOne()
    {
        Host.Load(() =>
        {
            GameObject pools = new GameObject("Pools");
            // The Pools object stays inactive until the child pool is set up, so PoolsManager only
            // starts with rootObj and iniEvocs already set.
            pools.SetActive(false);
            pools.AddComponent<PoolsManager>();
            GameObject bullet = new GameObject("bullet");
            bullet.transform.localScale = new Vector3(2f, 2f, 2f);
            GameObject bullets = new GameObject("bullets");
            bullets.transform.SetParent(pools.transform);
            SinglePoolManager pool = bullets.AddComponent<SinglePoolManager>();
            pool.rootObj = bullet;
            pool.iniEvocs = 3;
            pools.SetActive(true);
        });

        PooledElement first = PoolsManager.control.GetPooledElement("bullets");
        PooledElement second = PoolsManager.control.GetPooledElement("bullets");
        PooledElement third = PoolsManager.control.GetPooledElement("bullets");
        Assert.Equal("bullet(Clone)", first.myObj.name);
        Assert.NotSame(first, second);
        first.myObj.SetActive(true);
        first.myObj.transform.localScale = Vector3.one;
        // With 3 copies, the fourth request wraps round to the first one, and hands it back
        // inactive at the root's scale of 2 even though the test changed it.
        Assert.Same(first, PoolsManager.control.GetPooledElement("bullets"));
        Assert.False(first.myObj.activeSelf);
        Assert.Equal(2f, first.myObj.transform.localScale.x);
        // A pool name that does not exist gives null.
        Assert.Null(PoolsManager.control.GetPooledElement("arrows"));

        // Before the removal the turn has reached second. After it the pool cycles over the two
        // copies left: second, first, second.
        PoolsManager.control.RemovePooledElement("bullets", third);
        Assert.Same(second, PoolsManager.control.GetPooledElement("bullets"));
        Assert.Same(first, PoolsManager.control.GetPooledElement("bullets"));
        Assert.Same(second, PoolsManager.control.GetPooledElement("bullets"));
    }

    [Fact]
    public void ASaveFileGivesBackItsDrawingsAndTutorialFlag()
    {
        SavesContainer saves = new SavesContainer();
        saves.toShowTutorial = false;
        saves.drawingContainers = new[] { new SerializableTexture(new Texture2D(64, 32)) };
        // The bytes are set by hand, so the test checks that texBytes comes back as stored.
        saves.drawingContainers[0].texBytes = new byte[] { 1, 2, 3 };
        string path = Path.GetTempFileName();
        saves.Save(path);

        // Loading by path and loading from the file's text must give the same result.
        foreach (SavesContainer loaded in new[] { SavesContainer.Load(path), SavesContainer.LoadFromText(File.ReadAllText(path)) })
        {
            Assert.False(loaded.toShowTutorial);
            SerializableTexture drawing = Assert.Single(loaded.drawingContainers);
            Assert.Equal(64, drawing.texWidth);
            Assert.Equal(32, drawing.texHeight);
            Assert.Equal("RGBA32", drawing.texFormat);
            Assert.Equal(new byte[] { 1, 2, 3 }, drawing.texBytes);
        }
        File.Delete(path);
    }
}
