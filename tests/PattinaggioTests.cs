/*
 * Tests the skating scene: scaring the crows moves it on to Tubature, and a press and release
 * brakes the skaters.
 */
using UnityEngine;
using Xunit;

public class PattinaggioTests
{
    [Fact]
    public void ScaringEveryCrowSendsThePairOnToTubature()
    {
        Play.Start("2_Pattinaggio");
        Play.Do("wait 3");
        Assert.InRange(Play.Find("skaters").position.y, -11f, 0f);
        Assert.Equal(-5, Play.Find("albero1").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(5, Play.Find("albero2").GetComponent<SpriteRenderer>().sortingOrder);

        foreach (string corvo in new[] { "corvo1", "corvo2", "corvo3" })
        {
            // Holding a crow for 3 seconds must show its open sprite.
            Play.Do("hold " + corvo + " 3");
            Assert.Equal("corvoAperto", Play.Find(corvo).GetComponent<SpriteRenderer>().sprite.name);
        }
        // The scene changes only after a delay, so it is still Pattinaggio right after the last
        // crow.
        Assert.Equal("2_Pattinaggio", Play.Scene());
        Play.Do("wait 8");
        Assert.Equal("3_Tubature", Play.Scene());
    }

    [Fact]
    public void ReleaseBrakesThePairAndANewPressEndsTheBrake()
    {
        Play.Start("2_Pattinaggio");
        Transform skaters = Play.Find("skaters");
        Play.Do("wait 5", "hold 0 10 0.5");
        float early = Step(skaters);
        Play.Do("wait 1");
        float late = Step(skaters);
        // Each step covers less than 0.15 units and shrinks over time, so the pair is braking
        // after the release.
        Assert.True(late < early && early < 0.15f);

        Vector3 before = skaters.position;
        // A new press ends the brake, and the pair moves more than 3 units.
        Play.Do("hold 0 15 0.5");
        Assert.True(Vector2.Distance(before, skaters.position) > 3f);
    }

    static float Step(Transform skaters)
    {
        // Vector2.Distance ignores z, so only the movement on screen counts.
        Vector3 before = skaters.position;
        Play.Do("wait 0.02");
        return Vector2.Distance(before, skaters.position);
    }
}
