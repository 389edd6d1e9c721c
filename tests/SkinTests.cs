/*
 * Drives the running game through Game's launch, wait, click, drag and screen-text calls to check
 * the skin screen end to end: the list, wearing, diamond unlocks, video and share counts, the tip
 * and buy popups, and camera dragging. Each test launches, mostly through OpenSkins, then
 * alternates clicks with waits so timed effects finish before it asserts on Screen() text or on
 * GameData and StartEffectController state. Launch(true) starts from cleared data, while
 * OpenSkins(clearData: false) and a bare Launch() check that counts and the worn skin survive a
 * restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SkinTests
{
    // The main menu's skin button after a fresh start (or on the saved data).
    static string OpenSkins(bool clearData = true, int diamonds = 0)
    {
        Game.Launch(clearData);
        // Diamonds are set only on a cleared start, so a restart keeps the saved balance.
        if (clearData)
        {
            GameData.Instance.DiamondAllNum = diamonds;
        }
        Game.Wait(1.5f);
        // Asserting the "clicked" reply makes a missing button fail here, not later in a screen
        // check.
        Assert.StartsWith("clicked", Game.Click("GameMainPanel", "OnClickSkinBtn"));
        Game.Wait(0.5f);
        return Game.Screen();
    }

    // Skin 0 is the cell in the grid, skin N its N-th copy.
    static string TapSkin(int id)
    {
        // For example, TapSkin(3) clicks "skinItem(Clone):3", which the list shows as Role4.
        return Game.Click(id == 0 ? "skinItem" : "skinItem(Clone):" + id, "OnClickItemBtn");
    }

    static Transform Model(string name)
    {
        // Null when Game.Nth finds nothing, otherwise the parent, which tests compare with the
        // player transform to see who wears the skin.
        GameObject go = Game.Nth(name);
        return go == null ? null : go.transform.parent;
    }

    static List<string> DoorTriggers()
    {
        // Trigger names in the order they were set on the door animator; empty means no skin
        // change started.
        return StartEffectController.Instance.doorAnimator.triggers;
    }

    [Fact]
    public void ListShowsEverySkinWithSavedLocksAndWornSkinCameraLoweredUntilReturn()
    {
        string screen = OpenSkins();
        // Each label comes before its skinName: Role1 shows Equipped, Role2 and Role5 a diamond
        // price of 100 and 300, Role3 and Role4 counts of 0/3 and 0/2.
        Assert.Contains("successEquipLabel: Equipped\n  skinName: Role1\n  diaNumLabel: 100\n  skinName: Role2\n"
            + "  diaNumLabel: 0/3\n  skinName: Role3\n  diaNumLabel: 0/2\n  skinName: Role4\n  diaNumLabel: 300\n  skinName: Role5\n", screen);
        Assert.Contains("state: 2", screen);
        Assert.Equal(new List<int> { 1, 0, 0, 0, 0 }, GameData.Instance.Skin_LockInfoList);
        // While the panel is open the camera pivot sits at 0.3; returning puts it back at 0.6877.
        Assert.Equal(0.3f, StartEffectController.Instance.rotateTrans.localPosition.y, 3);

        Game.Click("SkinPanel", "OnClickReturnBtn");
        Game.Wait(0.5f);
        screen = Game.Screen();
        Assert.DoesNotContain("[SkinPanel]", screen);
        Assert.Contains("[GameMainPanel]", screen);
        Assert.Contains("state: 0", screen);
        Assert.Equal(0.6877f, StartEffectController.Instance.rotateTrans.localPosition.y, 3);

        // Reopened: the same five cells, not a second list.
        Game.Click("GameMainPanel", "OnClickSkinBtn");
        Game.Wait(0.5f);
        // Five names split the text into six parts; a duplicated list would give ten.
        Assert.Equal(5, Game.Screen().Split("skinName: Role").Length - 1);
    }

    [Fact]
    public void WearingAnOwnedSkinChangesTheModelBehindTheDoorAndRefusesAQuickSecondChange()
    {
        Game.Launch(true);
        // Set after Launch(true) has cleared data, so Role2 is owned without a purchase.
        GameData.Instance.Skin_LockInfoList = new List<int> { 1, 1, 0, 0, 0 };
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickSkinBtn");
        Game.Wait(0.5f);
        Transform player = PlayerController.Instance.transform;

        TapSkin(1);
        // This tap comes within 0.3 s of the first and is refused, so the selection stays 1 with a
        // single door trigger.
        TapSkin(0);
        Assert.Contains("successEquipLabel: Owned\n  skinName: Role1\n  successEquipLabel: Equipped\n  skinName: Role2\n", Game.Screen());
        Assert.Equal(1, GameData.Instance.Skin_SelectedID);
        Assert.Equal(new List<string> { "chngeSkinOpen" }, DoorTriggers());

        // At 0.3 s Role2 is under the player and Role1 under playerModelParent; by 0.8 s Role1 is
        // gone and CloseDoor has fired.
        Game.Wait(0.3f);
        Assert.Equal(player, Model("Role2"));
        Assert.Equal(StartEffectController.Instance.playerModelParent, Model("Role1"));
        Game.Wait(0.5f);
        Assert.Null(Game.Nth("Role1"));
        Assert.Equal(new List<string> { "chngeSkinOpen", "CloseDoor" }, DoorTriggers());

        // Past 0.3 s the next change is taken.
        TapSkin(0);
        Game.Wait(1f);
        Assert.Equal(0, GameData.Instance.Skin_SelectedID);
        Assert.Equal(player, Model("Role1"));
        Assert.Null(Game.Nth("Role2"));
    }

    [Fact]
    public void DiamondUnlockOpensThePopupWhenShortAndItsVideoAddsFiftyThenPaysUnlocksAndWears()
    {
        // 50 diamonds is short of Role2's price of 100.
        OpenSkins(diamonds: 50);
        TapSkin(1);
        Game.Wait(0.1f);
        Assert.Contains("tipLb: Lack of GEM", Game.Screen());
        // A refused purchase leaves the balance untouched.
        Assert.Equal(50, GameData.Instance.DiamondAllNum);

        // The video reward of 50 brings the balance to exactly 100 and closes the popup.
        Game.Click("SkinPanel", "OnClickPopVedioGetDiaBtn");
        Game.Wait(0.6f);
        string screen = Game.Screen();
        Assert.DoesNotContain("tipLb", screen);
        Assert.Contains("vedioGetDiaRewardLb: +50", screen);
        Assert.Contains("diamonds: 100", screen);

        Game.Wait(1f);
        // With 100 diamonds the purchase goes through: 100 − 100 = 0, Role2 unlocks at index 1 and
        // is worn.
        TapSkin(1);
        Game.Wait(0.1f);
        screen = Game.Screen();
        Assert.Contains("getSkinTipLabel: Get New Skin", screen);
        Assert.Contains("successEquipLabel: Owned\n  skinName: Role1\n  successEquipLabel: Equipped\n  skinName: Role2\n", screen);
        Assert.Contains("diamonds: 0", screen);
        Assert.Equal(1, GameData.Instance.Skin_SelectedID);
        Assert.Equal(new List<int> { 1, 1, 0, 0, 0 }, GameData.Instance.Skin_LockInfoList);
        // After 1.2 s the new-skin tip is gone and Role2 is on the player.
        Game.Wait(1.2f);
        Assert.Equal(PlayerController.Instance.transform, Model("Role2"));
        Assert.DoesNotContain("getSkinTipLabel", Game.Screen());
    }

    [Fact]
    public void VideosAndSharesCountTowardsTheirSkinAcrossRestartsAndUnlockAtTheTarget()
    {
        OpenSkins();
        // Each tap on a counted skin adds one: Role3 goes from 0/3 to 1/3 and Role4 from 0/2 to
        // 1/2.
        TapSkin(2);
        Game.Wait(0.1f);
        TapSkin(3);
        Game.Wait(0.1f);
        Assert.Contains("diaNumLabel: 1/3\n  skinName: Role3\n  diaNumLabel: 1/2\n", Game.Screen());

        // Restarting without clearing data keeps both counts.
        string screen = OpenSkins(clearData: false);
        Assert.Contains("diaNumLabel: 1/3\n  skinName: Role3\n  diaNumLabel: 1/2\n", screen);
        TapSkin(2);
        Game.Wait(0.1f);
        // The third tap reaches 3/3, so Role3 unlocks and is worn at once.
        TapSkin(2);
        Game.Wait(0.1f);
        Assert.Contains("successEquipLabel: Equipped\n  skinName: Role3\n  diaNumLabel: 1/2\n", Game.Screen());
        // Role4 reaches 2/2 and is worn, which turns Role3 to Owned; Role2 stays locked in the
        // list.
        TapSkin(3);
        Game.Wait(0.1f);
        Assert.Contains("successEquipLabel: Owned\n  skinName: Role3\n  successEquipLabel: Equipped\n  skinName: Role4\n", Game.Screen());
        Assert.Equal(new List<int> { 1, 0, 1, 1, 0 }, GameData.Instance.Skin_LockInfoList);
        Assert.Equal(3, GameData.Instance.Skin_SelectedID);

        // The worn skin is on the player at the next start.
        Game.Launch();
        Game.Wait(1.5f);
        Assert.Equal(PlayerController.Instance.transform, Model("Role4"));
        Assert.Null(Game.Nth("Role1"));
    }

    [Fact]
    public void VideoNotLoadedShowsTheTipForOnePointFourSecondsAndCountsNothing()
    {
        OpenSkins();
        // The variable is set only around the tap, and the finally block clears it even if the tap
        // throws, so later steps see normal video.
        System.Environment.SetEnvironmentVariable("VIDEO_NOT_LOADED", "1");
        try
        {
            TapSkin(2);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("VIDEO_NOT_LOADED", null);
        }
        Game.Wait(0.1f);
        string screen = Game.Screen();
        Assert.Contains("[TipPanel]\n  tipLabel: Video loading is incomplete", screen);
        Assert.Contains("diaNumLabel: 0/3\n  skinName: Role3\n", screen);
        // The tip is still up at 1.3 s and gone by 1.5 s, which brackets its 1.4 s lifetime.
        Game.Wait(1.2f);
        Assert.Contains("[TipPanel]", Game.Screen());
        Game.Wait(0.2f);
        Assert.DoesNotContain("[TipPanel]", Game.Screen());
    }

    [Fact]
    public void TappingTheWornSkinChangesNothing()
    {
        string before = OpenSkins();
        TapSkin(0);
        Game.Wait(1f);
        // The same screen text and no door trigger show that wearing the already worn skin starts
        // nothing.
        Assert.Equal(before, Game.Screen());
        Assert.Empty(DoorTriggers());
        Assert.Equal(0, GameData.Instance.Skin_SelectedID);
    }

    [Fact]
    public void AGameStartedWithASkinPlaysThatSkinsMusic()
    {
        OpenSkins();
        // Two taps bring Role4 to its target of 2, which unlocks and wears it.
        TapSkin(3);
        Game.Wait(0.1f);
        TapSkin(3);
        Game.Click("SkinPanel", "OnClickReturnBtn");
        Game.Wait(1f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        Assert.Contains("music: bgm_ComonBg3 playing", Game.Screen());
    }

    [Fact]
    public void OpenedFromTheGameOverScreenReturnLeavesTheMainMenuHidden()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        // The waits let each state settle so that the game-over panel, which holds its own skin
        // button, is showing by the click.
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        Game.Enter("Start");
        Game.Wait(0.5f);
        Game.Enter("Death");
        Game.Wait(7f);
        Assert.StartsWith("clicked", Game.Click("OverPanel", "OnClickSkinBtn"));
        Game.Wait(0.5f);
        Assert.Contains("[SkinPanel]", Game.Screen());

        Game.Click("SkinPanel", "OnClickReturnBtn");
        Game.Wait(0.5f);
        string screen = Game.Screen();
        Assert.DoesNotContain("[SkinPanel]", screen);
        Assert.DoesNotContain("[GameMainPanel]", screen);
        // Returning goes back to OverPanel and leaves the main menu hidden.
        Assert.Contains("[OverPanel]", screen);
    }

    [Fact]
    public void ClosingTheBuyPopupPaysNothingAndDraggingTurnsTheCameraWithinItsRange()
    {
        // 20 diamonds is short of Role5's price of 300, so the tap opens the buy popup.
        OpenSkins(diamonds: 20);
        TapSkin(4);
        Game.Click("SkinPanel", "OnClickClosePop");
        Game.Wait(0.5f);
        string screen = Game.Screen();
        Assert.DoesNotContain("tipLb", screen);
        Assert.Contains("diamonds: 20", screen);
        Assert.Equal(new List<int> { 1, 0, 0, 0, 0 }, GameData.Instance.Skin_LockInfoList);
        // Closing the popup leaves the balance, the lock list and the door unchanged.
        Assert.Empty(DoorTriggers());

        Transform pivot = StartEffectController.Instance.rotateTrans;
        // A 3000-unit drag goes far past the turn limit, so it shows the clamp.
        Assert.StartsWith("dragged", Game.Drag("returnBtn", 3000, 0));
        // Clamped at 45, then the drag end turns it back over 0.4 s (one frame of it has run).
        Assert.InRange(pivot.eulerAngles.y, 41f, 45f);
        Game.Wait(0.5f);
        // The Equal check with precision 1 allows a small residue from the tween back to zero.
        Assert.Equal(0f, pivot.eulerAngles.y, 1);
    }
}
