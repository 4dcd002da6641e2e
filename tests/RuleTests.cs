/*
 * Checks the rules the job tests rest on: how levels unlock and earn stars, the shape of the
 * response curve, how a level fills its closets and lists items, and that a level does not time
 * out while its last item is on its way to the cart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelsUnlockInOrderAndEarnStarsByThirdsOfTheirTime()
    {
        SaveData save = SaveData.Get();
        // A fresh save unlocks only level 0, with no stars.
        Assert.Equal(0, save.GetLastUnlockedLevel());
        Assert.Equal(0, save.GetStarLevels(0));
        // Level 0 has 120 seconds.
        Assert.Equal(new[] { 3, 2, 2, 1 }, new[] { 40, 40.5f, 80, 80.5f }.Select(t =>
        {
            // Each result overwrites the last. 40 seconds, a third of 120, still earns 3 stars;
            // 40.5 and 80 earn 2; 80.5 earns 1. Any result unlocks level 1.
            save.SetProgressionLevels(0, t);
            return save.GetStarLevels(0);
        }));
        Assert.Equal(1, save.GetLastUnlockedLevel());
        // With a 1-second result for each of ConfigData.NLEVELS levels, the last unlocked index is
        // expected to be 29, with 3 stars.
        for (int i = 0; i < ConfigData.NLEVELS; i++)
        {
            save.SetProgressionLevels(i, 1);
        }
        Assert.Equal(29, save.GetLastUnlockedLevel());
        Assert.Equal(3, save.GetStarLevels(29));
    }

    [Fact]
    public void ResponseCurveIsLinearBetweenItsPointsAndFlatBeyondThem()
    {
        ResponseCurve curve = new ResponseCurve();
        // Between -45 and -22 the value falls from 0.4 to 0, so -33.5, halfway, gives 0.2, and
        // 33.5 mirrors it. Past -60 and 60 it stays at 1.
        curve.Initialize(new float[] { -60, -45, -22, 22, 45, 60 }, new float[] { 1, 0.4f, 0, 0, 0.4f, 1 });
        Assert.Equal(new[] { 1, 1, 0.2f, 0, 0, 0.2f, 0.4f, 1, 1 },
            new float[] { -90, -60, -33.5f, -22, 0, 33.5f, 45, 60, 180 }.Select(curve.GetValue).Select(v => (float)System.Math.Round(v, 4)));
    }

    [Fact]
    public void LevelLayoutFillsItsFirstClosetsAndListsDifferentItems()
    {
        // Level 4 has four closets of two shelves, and two items to shop.
        Play(4);
        Assert.Equal(4, SaveData.Get().m_selectedLevel);
        Assert.Equal(new[] { 22, 22, 22, 22, 0, 0, 0, 0, 0, 0 }, m_scene.m_closets.Select(c => c.transform.childCount));
        GameObject[] listed = Listed();
        Assert.Equal(2, listed.Select(g => g.name).Distinct().Count());
        Assert.Equal(listed.Select(g => g.name).OrderBy(n => n),
            ConfigData.Get().m_cart.m_cartItems.Take(2).Select(s => s.transform.GetChild(0).name).OrderBy(n => n));
        // Items in closet 1 are expected to face the opposite way, yaw 180, from those in closet
        // 0.
        Assert.Equal(180, Children(m_scene.m_closets[1])[0].transform.rotation.eulerAngles.y, 2);
        Assert.Equal(0, Children(m_scene.m_closets[0])[0].transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void NoTimeOutWhileTheLastItemIsOnItsWay()
    {
        Play(0);
        // The item is gazed at from 1.5 seconds before the 120-second limit. The recorded time
        // passes 120, yet the level finishes without the fail sound.
        Wait(118.5f);
        Shop(Listed()[0]);
        Assert.Equal("finish", Scene.ScreenShown());
        Assert.True(SaveData.Get().GetProgressionLevels(0) > 120);
        Assert.DoesNotContain("[sound] fail plays", Printed);
    }
}
