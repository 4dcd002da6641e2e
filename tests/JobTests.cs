using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played by gaze through the example's scene.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Sprites are compared by asset name, read straight off the image.
    /// </summary>
    static string Sprite(UnityEngine.UI.Image image)
    {
        return image.sprite.name;
    }

    [Fact]
    public void LevelMenuShowsLockedCurrentAndDoneBags()
    {
        // Level 0 is done in 50 seconds. By the thirds of its 120 seconds that RuleTests checks,
        // 50 falls between 40 and 80, so its bag should show two active stars and one inactive.
        SaveData.Get().SetProgressionLevels(0, 50);
        Wait(0.1f);
        Bag[] bags = m_scene.m_bags;
        // Bags run highest level first. bags[0] is level 3, still locked; bags[1] is level 2, made
        // current by level 1's result; bags[2] is level 1, done.
        Assert.Equal(new[] { "3", "2", "1" }, bags.Take(3).Select(b => b.m_text1.text));
        Assert.Equal("button_locked", Sprite(bags[0].m_button));
        // A locked bag's mesh sits on layer 0, which LayerMask.NameToLayer gives for Default, not
        // Interactable (8), and its number text is hidden.
        Assert.Equal(0, bags[0].m_bagMesh.layer);
        Assert.False(bags[0].m_text1.gameObject.activeSelf);
        Assert.Equal("button_active", Sprite(bags[1].m_button));
        Assert.Equal("star_current", Sprite(bags[1].m_star3));
        Assert.Equal("button_regular", Sprite(bags[2].m_button));
        Assert.Equal(new[] { "star_active", "star_active", "star_inactive" }, new[] { bags[2].m_star1, bags[2].m_star2, bags[2].m_star3 }.Select(Sprite));
        // Only three bags are expected to show at first, because the fourth bag's parent is
        // inactive.
        Assert.False(bags[3].transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void GazingAnArrowScrollsTheBeltUntilItsEnd()
    {
        Belt belt = GameObject.Find("Belt").GetComponent<Belt>();
        AudioSource sound = AudioMgr.Get().m_belt;
        GameObject left = GameObject.Find("ArrowLeft");
        // After 0.3 seconds on the left arrow, the belt should already move faster than 1 unit a
        // second leftward. The belt sound's volume should be within 0.1 of a third of that speed.
        Look(left, 0.3f);
        Assert.True(belt.m_fSpeed < -1);
        Assert.True(sound.isPlaying);
        Assert.InRange(sound.volume - Mathf.Abs(belt.m_fSpeed) / 3, -0.1f, 0.1f);
        // Two more seconds carry the belt past -3, where the arrow shows its inactive texture.
        // Four seconds of looking away then stop the sound, and gazing at the spent arrow again
        // leaves the belt nearly still.
        Look(left, 2);
        Assert.True(belt.transform.localPosition.x < -3);
        Assert.Equal("arrow_inactive", left.GetComponent<MeshRenderer>().material.GetTexture("_MainTex").name);
        Wait(4);
        Assert.False(sound.isPlaying);
        Look(left, 1);
        Assert.True(belt.m_fSpeed > -0.1f);
    }

    [Fact]
    public void SteadyGazeClicksWithSoundDotAndRing()
    {
        GameObject ring = GameObject.Find("Ring");
        GameObject dot = GameObject.Find("Dot");
        GameObject bag = BagOfFirstFrame().m_bagMesh;
        // One second of gaze shows the ring, grows the dot and starts the click sound, but it is
        // not yet a click.
        Look(bag, 1);
        Assert.True(ring.activeSelf);
        Assert.True(dot.transform.localScale.x > 0.1f);
        Assert.True(AudioMgr.Get().m_click.isPlaying);
        // Looking away hides the ring and stops the sound. The next 1.5 seconds on the bag still
        // leave the menu up, so the gaze time restarted from zero; 0.6 seconds more, 2.1 unbroken,
        // opens the level.
        m_scene.Look(() => new Vector3(0, 5, -3), 1.5f);
        Assert.False(ring.activeSelf);
        Assert.False(AudioMgr.Get().m_click.isPlaying);
        Look(bag, 1.5f);
        Assert.Equal("menu", Scene.ScreenShown());
        Look(bag, 0.6f);
        Assert.Equal("in game", Scene.ScreenShown());
    }

    /// <summary>
    /// Waits one frame first so the bags have their number texts before BagOf searches them.
    /// </summary>
    Bag BagOfFirstFrame()
    {
        Wait(Scene.FRAME);
        return BagOf(0);
    }

    [Fact]
    public void ClickingAnUnlockedBagStartsItsLevel()
    {
        SaveData.Get().SetProgressionLevels(0, 50);
        Wait(Scene.FRAME);
        // Bag index 2 is level 3, still locked with only level 0 done, so three seconds on it must
        // not leave the menu.
        Look(BagOf(2).m_bagMesh, 3);
        Assert.Equal("menu", Scene.ScreenShown());
        Look(BagOf(1).m_bagMesh, 2.1f);
        Assert.Equal(1, SaveData.Get().m_selectedLevel);
        Assert.False(ConfigData.Get().m_scrLevelMenu.activeSelf);
        // Level 1 is expected to fill its first two closets with 22 items each, on shelves at
        // heights 0.6 and 1.2. It should also put one item in the first cart slot and set that
        // slot swinging.
        Assert.Equal(new[] { 22, 22, 0 }, m_scene.m_closets.Take(3).Select(c => c.transform.childCount));
        Assert.Equal(new[] { 0.6f, 1.2f }, Children(m_scene.m_closets[0]).Select(g => g.transform.position.y).Distinct().OrderBy(y => y).ToArray());
        Transform slot = ConfigData.Get().m_cart.m_cartItems[0].transform;
        Assert.Equal(1, slot.childCount);
        Quaternion swing = slot.localRotation;
        Wait(0.2f);
        Assert.NotEqual(swing.x, slot.localRotation.x);
        Assert.Contains("[analytics] screen PLAY 1", Printed);
    }

    [Fact]
    public void LookingAlongTheShelvesWalksTheAisleWithinItsLimits()
    {
        Play(0);
        // Both targets lie outside the aisle. The player should walk toward each end while staying
        // between 5 and 8.5 units from the centre along z and within 1.5 along x.
        m_scene.Look(() => new Vector3(4, 1.2f, 7), 3);
        Vector3 p = m_scene.m_player.transform.position;
        Assert.InRange(p.z, 5, 8.5f);
        Assert.InRange(p.x, -1.5f, 1.5f);
        m_scene.Look(() => new Vector3(-4, 1.2f, -7), 4);
        p = m_scene.m_player.transform.position;
        Assert.InRange(p.z, -8.5f, -5);
        Assert.InRange(p.x, -1.5f, 1.5f);
    }

    [Fact]
    public void GazedListedItemsFlyIntoTheCartAndFinishTheLevel()
    {
        // Level 4 has two items to shop, so the first two cart slots show their prefabs.
        Play(4);
        // Each listed item flies to the cart slot that shows the same prefab.
        Transform[] slots = ConfigData.Get().m_cart.m_cartItems.Select(g => g.transform).ToArray();
        GameObject[] items = slots.Take(2).Select(s => Listed().First(g => g.name == s.GetChild(0).name)).ToArray();
        // Once the first item lands, the done sound plays and the level goes on. That slot stops
        // swinging at full scale while the second keeps swinging, and the second item ends the
        // level.
        Shop(items[0]);
        Assert.False(items[0].activeSelf);
        Assert.Contains("[sound] done plays", Printed);
        Assert.Equal("in game", Scene.ScreenShown());
        Quaternion stopped = slots[0].localRotation, swinging = slots[1].localRotation;
        Look(items[1], 0.2f);
        Assert.Equal(stopped, slots[0].localRotation);
        Assert.NotEqual(swinging, slots[1].localRotation);
        Assert.Equal(1, slots[0].GetChild(0).localScale.x);
        Shop(items[1]);
        Assert.Equal("finish", Scene.ScreenShown());
    }

    [Fact]
    public void FinishScreenStoresTheTimeAndDropsTheBagAtTheCentre()
    {
        Play(0);
        ShopAll();
        // The finish stores the play time as level 0's result.
        float time = ConfigData.Get().m_ingame.GetComponent<PlayScr>().m_time;
        Assert.Equal(time, SaveData.Get().GetProgressionLevels(0));
        GameObject bag = ConfigData.Get().m_scrFinish.GetComponent<FinishScr>().m_bag;
        Assert.False(bag.activeSelf);
        // 11 items are still in closet 0 right after the finish. After 8 seconds the player is
        // within 0.4 of the centre and the finish bag has dropped to local height 0 with the hit
        // sound. By then the closet is empty and the bag shows level number 1 with its third star
        // active.
        Assert.Equal(11, m_scene.m_closets[0].transform.childCount);
        Wait(8);
        Vector3 p = m_scene.m_player.transform.position;
        Assert.True(new Vector3(p.x, 0, p.z).magnitude < 0.4f);
        Assert.True(bag.activeSelf);
        Assert.Equal(0, bag.transform.localPosition.y);
        Assert.Contains("[sound] hit plays", Printed);
        Assert.Equal(0, m_scene.m_closets[0].transform.childCount);
        Assert.Equal("1", Children(bag).First(g => g.name == "Text1").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("star_active", Sprite(Children(bag).First(g => g.name == "Star3").GetComponent<UnityEngine.UI.Image>()));
    }

    [Fact]
    public void RunningOutOfTimeWithAnItemMissingShowsTheReplayScreen()
    {
        Play(0);
        // Level 0 allows 120 seconds. At 119.8 it is still running, and 0.2 seconds later it times
        // out to the replay screen with the fail sound.
        Wait(119.8f);
        Assert.Equal("in game", Scene.ScreenShown());
        Wait(0.2f);
        Assert.Equal("replay", Scene.ScreenShown());
        Assert.Contains("[sound] fail plays", Printed);
    }

    /// <summary>
    /// Joins each item's name and layer in order, so two fills of a closet can be told apart.
    /// </summary>
    static string Layout(GameObject closet)
    {
        return string.Join(",", Children(closet).Select(g => g.name + g.layer));
    }

    [Fact]
    public void PlayingAgainStartsTheSameLevelWithANewLayout()
    {
        Play(0);
        string first = Layout(m_scene.m_closets[0]);
        ShopAll();
        float best = SaveData.Get().GetProgressionLevels(0);
        // A second run that starts only after a 3-second wait is expected to leave the saved
        // result unchanged.
        Wait(6);
        Look(GameObject.Find("ButtonAgain"), 2.1f);
        Assert.Equal("in game", Scene.ScreenShown());
        string second = Layout(m_scene.m_closets[0]);
        Assert.NotEqual(first, second);
        Wait(3);
        ShopAll();
        Assert.Equal(best, SaveData.Get().GetProgressionLevels(0));
        Wait(6);
        // The third run is left to time out at 121 seconds, and the replay screen's play button
        // then starts level 0 with yet another layout. With the first start, that makes four PLAY
        // 0 screen lines.
        Look(GameObject.Find("ButtonAgain"), 2.1f);
        Wait(121);
        Look(GameObject.Find("ButtonPlay"), 2.1f);
        Assert.Equal("in game", Scene.ScreenShown());
        Assert.NotEqual(second, Layout(m_scene.m_closets[0]));
        Assert.Equal(4, Regex.Matches(Printed, @"screen PLAY 0").Count);
    }

    [Fact]
    public void BackToTheMenuLogsTheExitAndEmptiesTheCart()
    {
        Play(0);
        // Leaving a timed-out level by the menu button logs Exit_Fail, and leaving a finished one
        // logs Exit_Ok. Either way the cart is emptied, and after the finish the menu shows level
        // 0 done and level 1 current.
        Wait(121);
        Look(GameObject.Find("ButtonMenu"), 2.1f);
        Assert.Contains("[analytics] event Exit_Fail ELevel0 progress0 0", Printed);
        Assert.Equal("menu", Scene.ScreenShown());
        Assert.Equal(0, ConfigData.Get().m_cart.m_cartItems[0].transform.childCount);
        Look(BagOf(0).m_bagMesh, 2.1f);
        ShopAll();
        Wait(6);
        Look(GameObject.Find("ButtonMenu"), 2.1f);
        Assert.Contains("[analytics] event Exit_Ok ELevel0 progress3 3", Printed);
        Assert.Contains("[analytics] screen MAIN_MENU", Printed);
        Assert.Equal(0, ConfigData.Get().m_cart.m_cartItems[0].transform.childCount);
        Assert.Equal("button_regular", Sprite(BagOf(0).m_button));
        Assert.Equal("button_active", Sprite(BagOf(1).m_button));
    }

    [Fact]
    public void ProgressIsReadBackByANewScene()
    {
        Play(0);
        ShopAll();
        float best = SaveData.Get().GetProgressionLevels(0);
        // The best result must survive quitting the host and building a new scene, and level 1
        // stays unlocked by it.
        Host.Quit();
        m_scene = Scene.Build();
        Wait(Scene.FRAME);
        Assert.Equal(best, SaveData.Get().GetProgressionLevels(0));
        Assert.Equal("button_active", Sprite(BagOf(1).m_button));
    }

    [Fact]
    public void AnalyticsSessionSpansTheGame()
    {
        // \r is dropped so the checks hold for either line ending. Building the scene ends with a
        // session start, and quitting ends with dispatching hits, then stopping the session.
        Assert.EndsWith("[analytics] session start\n", Printed.Replace("\r", ""));
        Play(0);
        ShopAll();
        Assert.Contains("[analytics] screen GAME_OVER 0", Printed);
        Host.Quit();
        Assert.EndsWith("[analytics] dispatch hits\n[analytics] session stop\n", Printed.Replace("\r", ""));
    }

    [Fact]
    public void MouseTurnsTheHeadWithPitchHeldWithin90Degrees()
    {
        Transform head = m_scene.m_head.transform;
        // One unit of Mouse X for one frame should turn the head 5 degrees of yaw. Ten frames of a
        // large Mouse Y must stop at straight up (forward.y of 1), and a small opposite move must
        // bring the head down on the front side, with z positive, so pitch never passes 90
        // degrees.
        Input.SetAxis("Mouse X", 1);
        Wait(Scene.FRAME);
        Assert.Equal(5, head.localRotation.eulerAngles.y, 3);
        for (int i = 0; i < 10; i++)
        {
            Input.SetAxis("Mouse Y", 100);
            Wait(Scene.FRAME);
        }
        Assert.Equal(1, head.forward.y, 3);
        Input.SetAxis("Mouse Y", -1);
        Wait(Scene.FRAME);
        Assert.True(head.forward.z > 0);
    }

    [Fact]
    public void PointerRidesTheHeadsAnchor()
    {
        m_scene.Look(() => new Vector3(3, 0, 2), 0.1f);
        Transform pointer = m_scene.m_player.GetComponent<walk>().m_pointer.transform;
        // The pointer hangs under PointerAnchor one unit ahead of the head and faces the same way,
        // to three decimals.
        Assert.Equal("PointerAnchor", pointer.parent.name);
        Assert.Equal((m_scene.m_head.transform.position + m_scene.m_head.transform.forward - pointer.position).magnitude, 0, 3);
        Assert.Equal((m_scene.m_head.transform.forward - pointer.forward).magnitude, 0, 3);
    }

    [Fact]
    public void HudShowsTheFrameRateEveryHalfSecond()
    {
        TextMesh text = GameObject.Find("HUD").GetComponent<TextMesh>();
        // The HUD text stays null until half a second has passed, then shows the frame rate with
        // two decimals.
        Wait(0.45f);
        Assert.Null(text.text);
        Wait(0.1f);
        Assert.Equal("60.00 FPS", text.text);
    }

    [Fact]
    public void SignSwaysItemsSwingAndTheCurrentBagPulses()
    {
        Transform sign = GameObject.Find("RoofSign").transform;
        Transform bag = BagOfFirstFrame().transform;
        Vector3 scale = bag.localScale, position = sign.localPosition;
        Quaternion rotation = sign.localRotation;
        // Within 0.3 seconds the current bag's scale changes, and so do the sign's x position and
        // rotation. The sign sways within 0.3 of x 0 and keeps its height of 4.
        Wait(0.3f);
        Assert.NotEqual(scale.x, bag.localScale.x);
        Assert.NotEqual(position.x, sign.localPosition.x);
        Assert.NotEqual(rotation, sign.localRotation);
        Assert.InRange(sign.localPosition.x, -0.3f, 0.3f);
        Assert.Equal(4, sign.localPosition.y);
    }
}
