/*
 * Drives the main menu, settings, gift, store, leaderboard and game-over screens through the Game
 * harness. Each test checks both the rendered screen text and the state saved in GameData and
 * PlayerPrefs. Every test starts from Menu, which relaunches and waits past the splash;
 * Menu(false) relaunches without clearing, and that is how the tests check that a setting was
 * saved. Calls to the platform side are read by prefix from Activity.calls, and Paid delivers a
 * successful store answer. Screen text is searched by substring, so many checks depend on each
 * line's two-space indent and "label: value" shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Relaunches, clearing saved data unless told not to, and waits 1.5 s so the loading panel is
    /// gone, as LaunchTests shows. It returns the screen text of the main menu.
    /// </summary>
    static string Menu(bool clearData = true)
    {
        Game.Launch(clearData);
        Game.Wait(1.5f);
        return Game.Screen();
    }

    /// <summary>
    /// ShowHidePanel is called with only a name, and the panel then appears on screen after a 0.1 s
    /// wait. SettingsPanel test uses it to open SetPanel from both the menu and a run.
    /// </summary>
    static string Shown(string panel)
    {
        UIManager.Instance.ShowHidePanel(panel);
        Game.Wait(0.1f);
        return Game.Screen();
    }

    // The phone's billing answering paid, within a frame: only a test's own call buys.
    static void Paid()
    {
        // Goes through Engine.Post rather than Game.Click because GameBridge is not a clickable
        // panel: the Click attempt in the remove-ads test is refused with "GameBridge is not on
        // screen" and changes nothing.
        Engine.Post(() => GameBridge.Instance.PayComplete("removeads_03"));
        Engine.Frame();
    }

    // From the main menu (or, later, from the game-over screen by playing again) to the game-over screen.
    static string PlayToGameOver(bool again = false)
    {
        Game.Click(again ? "OverPanel" : "GameMainPanel", again ? "OnClickPlayAgainBtn" : "OnClickStartGame");
        // A run from the menu waits 5 s for the door, the fall and the fade; play again skips the
        // door and needs 2 s. The 6 s wait after death outlasts the five-second revive countdown,
        // so the over panel is up when the screen is read.
        Game.Wait(again ? 2 : 5);
        Game.Enter("Start");
        Game.Enter("Death");
        Game.Wait(6);
        return Game.Screen();
    }

    static int Count(string text, string part)
    {
        // The part is escaped so that it is matched literally: "(k_qiansan)" would otherwise be
        // read as a regex group and match without the brackets.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    static int Calls(string call)
    {
        // Matches by prefix, so "PayForItem" also counts "PayForItem removeads_03", and
        // "TDTriggerEvent G首次进排行" counts the event whatever text follows it.
        return Activity.calls.Count(c => c.StartsWith(call));
    }

    static List<int> Numbers(string text, string label)
    {
        // Reads the number from each line of the form "  label: 123", in screen order. For
        // example, "  rankLb: 7" gives 7. Lines whose value is not all digits are skipped.
        return Regex.Matches(text, "  " + label + ": (\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
    }

    [Fact]
    public void MusicSwitchOnMainMenuAndGameOverSavesSwapsIconAndSilences()
    {
        Menu();
        AudioSource[] sources = AudioManager.Instance.GetComponents<AudioSource>();
        // OnClickSetBtnClose toggles music: the first click swaps the icon to musicCloseSp, stops
        // the menu music and clears IsCanPlayBgm, and the second click undoes all three.
        Assert.Contains("clicked", Game.Click("GameMainPanel", "OnClickSetBtnClose"));
        string screen = Game.Screen();
        Assert.Contains("musicCloseSp (musicCloseSp)", screen);
        Assert.DoesNotContain("musicOpen (musicOpen)", screen);
        Assert.Contains("music: bgm_MainPanel stopped", screen);
        Assert.False(GameData.Instance.IsCanPlayBgm);
        Game.Click("CommonPanel", "OnClickGiftBtn");
        Assert.DoesNotContain(sources, s => s.clip != null && s.clip.name == "signSuccess");

        Game.Click("GameMainPanel", "OnClickSetBtnClose");
        screen = Game.Screen();
        Assert.Contains("musicOpen (musicOpen)", screen);
        Assert.Contains("music: bgm_MainPanel playing", screen);
        Assert.True(GameData.Instance.IsCanPlayBgm);

        Assert.Contains("[OverPanel]", PlayToGameOver());
        // The over panel has its own toggle, OnClickSetBtn. The screen is searched for " stopped"
        // and " playing" without a track name because the track playing there is not the menu one.
        Game.Click("OverPanel", "OnClickSetBtn");
        Assert.Contains(" stopped", Game.Screen());
        Assert.False(GameData.Instance.IsCanPlayBgm);
        Game.Click("OverPanel", "OnClickSetBtn");
        Assert.Contains(" playing", Game.Screen());
        Assert.True(GameData.Instance.IsCanPlayBgm);
    }

    [Fact]
    public void SettingsPanelSavesAndShowsSwitchesAndReturnsToMenuOnlyFromStartScreen()
    {
        Menu();
        // GameMainPanel is hidden first, so the return button's effect can be seen: it shows
        // GameMainPanel again when the settings were opened from the menu.
        UIManager.Instance.ShowHidePanel("GameMainPanel", false);
        string screen = Shown("SetPanel");
        // All three switches start on after a data clear. Each button flips one switch, and
        // turning music off also stops the menu track at once.
        Assert.Contains("musicOn (musicOn)\n  soundOn (soundOn)\n  shakeOn (shakeOn)", screen);
        Game.Click("SetPanel", "OnClickMusicBtn");
        Game.Click("SetPanel", "OnClickSoundBtn");
        Game.Click("SetPanel", "OnClickShakeBtn");
        screen = Game.Screen();
        Assert.Contains("musicOff (musicOff)\n  soundOff (soundOff)\n  shakeOff (shakeOff)", screen);
        Assert.Contains("music: bgm_MainPanel stopped", screen);
        Game.Click("SetPanel", "OnClickReturnBtn");
        screen = Game.Screen();
        Assert.DoesNotContain("[SetPanel]", screen);
        Assert.Contains("[GameMainPanel]", screen);

        // A relaunch without clearing shows all three switches still off, so each button's change
        // is saved, not just drawn.
        Menu(false);
        Assert.Contains("musicOff (musicOff)\n  soundOff (soundOff)\n  shakeOff (shakeOff)", Shown("SetPanel"));
        Assert.False(GameData.Instance.IsCanPlayBgm || GameData.Instance.IsCanPlaySounEffect || GameData.Instance.IsCanShake);
        Game.Click("SetPanel", "OnClickReturnBtn");

        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5);
        Game.Enter("Start");
        // Opened during a run, after Start, the same return button goes back to InGamePanel and
        // does not bring up the main menu.
        Shown("SetPanel");
        Game.Click("SetPanel", "OnClickReturnBtn");
        screen = Game.Screen();
        Assert.DoesNotContain("[SetPanel]", screen);
        Assert.DoesNotContain("[GameMainPanel]", screen);
        Assert.Contains("[InGamePanel]", screen);
    }

    [Fact]
    public void DiamondGiftGivesTwentyCountsDownInMinutesAndSecondsAndRefusesUntilZero()
    {
        Menu();
        Game.Click("CommonPanel", "OnClickGiftBtn");
        string screen = Game.Screen();
        // A claim adds 20 diamonds, saves them under GameMainData + Diamond, starts a three-minute
        // countdown and hides the ready mark tanHaoSp.
        Assert.Contains("diamondNumLabel: 20", screen);
        Assert.Contains("giftTimeLabel: 03:00", screen);
        Assert.DoesNotContain("tanHaoSp", screen);
        Assert.Equal(20, PlayerPrefs.GetInt(StringManager.GameMainData + GameDataType.Diamond, 0));
        Game.Wait(2);
        // A second click 2 s later is refused. The label has moved to 02:58 and the diamonds stay
        // at 20.
        Game.Click("CommonPanel", "OnClickGiftBtn");
        Assert.Contains("giftTimeLabel: 02:58", Game.Screen());
        // Elapsed time adds up from here: 2+48 = 50 s gives 02:10, +71 = 121 s gives 00:59, and
        // +50 = 171 s gives 00:09. The label is minutes and seconds, zero-padded.
        Game.Wait(48);
        Assert.Contains("giftTimeLabel: 02:10", Game.Screen());
        Game.Wait(71);
        Assert.Contains("giftTimeLabel: 00:59", Game.Screen());
        Game.Wait(50);
        Assert.Contains("giftTimeLabel: 00:09", Game.Screen());
        Assert.Equal(20, GameData.Instance.DiamondAllNum);
        // The last 9 s bring the total to 180 s. The label reads 00:00, tanHaoSp returns, and the
        // next claim adds 20 more for 40.
        Game.Wait(9);
        screen = Game.Screen();
        Assert.Contains("giftTimeLabel: 00:00", screen);
        Assert.Contains("tanHaoSp (tanHaoSp)", screen);
        Game.Click("CommonPanel", "OnClickGiftBtn");
        Assert.Contains("diamondNumLabel: 40", Game.Screen());
    }

    [Fact]
    public void GiftStaysRefusedAndKeepsCountingAfterAGameAndBackToTheMenu()
    {
        Menu();
        Game.Click("CommonPanel", "OnClickGiftBtn");
        // The timer keeps counting through a run: 5 s of start sequence plus 1 s after returning
        // give 6 s, so 03:00 has become 02:54 and a claim is still refused.
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5);
        Game.Click("InGamePanel", "OnClickPauseBtn");
        Game.Click("InGamePanel", "OnClickReturnMainPanel");
        Game.Wait(1);
        string screen = Game.Screen();
        Assert.Contains("[GameMainPanel]", screen);
        Assert.Contains("giftTimeLabel: 02:54", screen);
        Assert.DoesNotContain("tanHaoSp", screen);
        Game.Click("CommonPanel", "OnClickGiftBtn");
        Game.Wait(1);
        Assert.Contains("diamondNumLabel: 20", Game.Screen());
        Assert.Contains("giftTimeLabel: 02:53", Game.Screen());
    }

    [Fact]
    public void RemoveAdsFailsUnpaidThenTipsWhenBoughtAndClearDataForgetsAll()
    {
        Menu();
        // The billing side never answers here, so the request fails. "Purchasing..." shows at
        // once, "Failed purchase" shows by 0.1 s and is still up at 0.9 s, and the label is gone
        // by 1.1 s.
        Game.Click("CommonPanel", "OnClickRemoveADSBtn");
        Assert.Contains("purchasingLabel: Purchasing...", Game.Screen());
        // Exactly one PayForItem call is sent for the removeads_03 item.
        Assert.Equal(1, Calls("PayForItem removeads_03"));
        Game.Wait(0.1f);
        Assert.Contains("purchasingLabel: Failed purchase", Game.Screen());
        Game.Wait(0.8f);
        Assert.Contains("purchasingLabel: Failed purchase", Game.Screen());
        Game.Wait(0.2f);
        Assert.DoesNotContain("purchasingLabel", Game.Screen());
        Assert.Equal(0, GameData.Instance.IsCanPlayADS);

        Assert.Equal("GameBridge is not on screen", Game.Click("GameBridge", "PayComplete", "removeads_03"));
        Assert.Equal(0, GameData.Instance.IsCanPlayADS);
        // After the paid answer, a second click shows only the already-bought tip for about a
        // second. The PayForItem count stays at 1, so no new purchase is started.
        Paid();
        Game.Click("CommonPanel", "OnClickRemoveADSBtn");
        Game.Wait(0.1f);
        string screen = Game.Screen();
        Assert.Contains("alredayBuyLabel: You've already purchased this", screen);
        Assert.DoesNotContain("purchasingLabel", screen);
        Assert.Equal(1, Calls("PayForItem"));
        Game.Wait(1);
        Assert.DoesNotContain("alredayBuyLabel", Game.Screen());
        // Four game overs (one from the menu, three by playing again) make no interstitial or
        // banner call once ads are bought.
        PlayToGameOver();
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains("[OverPanel]", PlayToGameOver(true));
        }
        Assert.Equal(0, Calls("ShowInserAd") + Calls("ShowBannerAd") + Calls("HideBannerAd"));

        // Unlocked skins, a selected skin, diamonds and a best score are set just before the
        // clear, so the zeros after the relaunch show that OnClickClearBtn wiped them.
        GameData.Instance.DiamondAllNum = 300;
        GameData.Instance.BestScore = 4000;
        GameData.Instance.Skin_LockInfoList = new List<int> { 1, 0, 1, 0, 0 };
        GameData.Instance.Skin_SelectedID = 2;
        Game.Click("OverPanel", "OnClickReturnMainBtn");
        Game.Wait(0.5f);
        Game.Click("CommonPanel", "OnClickClearBtn");
        // Menu(false) relaunches without the clear flag, so the reset can only come from the clear
        // button. IsCanPlayADS is back to the unpaid value 0 asserted earlier.
        screen = Menu(false);
        Assert.Contains("  diamondNumLabel: 0", screen);
        Assert.Contains("  scoreLabel: 0", screen);
        Assert.Equal(0, GameData.Instance.IsCanPlayADS);
        Game.Click("GameMainPanel", "OnClickSkinBtn");
        Game.Wait(0.5f);
        // After the clear, only the first skin is unlocked and skin 0 is selected again.
        Assert.Equal(new List<int> { 1, 0, 0, 0, 0 }, GameData.Instance.Skin_LockInfoList);
        Assert.Equal(0, GameData.Instance.Skin_SelectedID);
    }

    [Fact]
    public void LeaderboardShowsTwentyRowsTopThreeAndOwnRankReportingFirstEntryOnce()
    {
        Menu();
        Game.Click("GameMainPanel", "OnClickRankBtn");
        Game.Wait(0.1f);
        // At 0.1 s no rank rows are drawn yet, but 50 rival scores are already stored as one
        // slash-separated string.
        Assert.DoesNotContain("rankLb", Game.Screen());
        Assert.Equal(50, GameData.Instance.GetRankScoreData().Split('/').Length);
        Game.Wait(1.4f);
        string screen = Game.Screen();
        // 20 rival rows numbered 1 to 20 are drawn, plus the player's own row, which gives 21
        // rankLb labels. The top three rows carry the k_qiansan sprite.
        Assert.Equal(Enumerable.Range(1, 20), Numbers(screen, "rankLb").Take(20));
        Assert.Equal(21, Count(screen, "rankLb"));
        Assert.Equal(3, Count(screen, "(k_qiansan)"));
        Assert.Equal(1, Count(screen, "nameLb: You\n  scoreLb: 0"));
        // With a best score of 0 the player places nowhere, so the first-entry event has not
        // fired.
        Assert.Equal(0, Calls("TDTriggerEvent G首次进排行"));

        // Rival i scores 25632-200i less 50..99: 25000 is the 4th place, 25400 the 2nd, 26000 the 1st.
        foreach (int place in new[] { 4, 2, 1 })
        {
            GameData.Instance.BestScore = place == 4 ? 25000 : place == 2 ? 25400 : 26000;
            screen = Game.Screen();
            // Each place appears twice: once among the 20 rows and once in the player's own row,
            // both reading rank then "You".
            Assert.Equal(2, Count(screen, "rankLb: " + place + "\n  nameLb: You"));
        }
        // The event fires once across all three placings, and IsEnterRank is then set to 1.
        Assert.Equal(1, Calls("TDTriggerEvent G首次进排行 事件触发"));
        Assert.Equal(1, GameData.Instance.IsEnterRank);

        Game.Click("RankPanel", "OnClickReturnBtn");
        screen = Game.Screen();
        Assert.DoesNotContain("[RankPanel]", screen);
        Assert.Contains("scoreLabel: 26000", screen);
    }

    [Fact]
    public void RivalScoresAreStoredOnceAndDriftOnlyOnANewDay()
    {
        // Opens the leaderboard and returns the first 20 scoreLb values, which are the rival rows
        // in rank order.
        List<int> ShownScores()
        {
            Game.Click("GameMainPanel", "OnClickRankBtn");
            Game.Wait(1.5f);
            return Numbers(Game.Screen(), "scoreLb").Take(20).ToList();
        }
        Menu();
        List<int> first = ShownScores();
        List<int> stored = GameData.Instance.GetRankScoreData().Split('/').Select(int.Parse).ToList();
        for (int i = 0; i < 50; i++)
        {
            // Rival i lies in 25632-200i-99 .. 25632-200i-50. For example, i = 0 gives
            // 25533..25582, and i = 49 gives 15733..15782.
            Assert.InRange(stored[i], 25632 - 200 * i - 99, 25632 - 200 * i - 50);
        }
        Assert.Equal(stored.Take(20), first);
        // The stored date is the day of the month of the last time the rival scores were set up.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt(StringManager.DateStore, 0));

        Menu(false);
        Assert.Equal(first, ShownScores());

        // Day % 28 + 1 is in 1..28 and differs from today for every day of the month. For example,
        // day 28 gives 1, day 31 gives 4, and day 5 gives 6. This makes the next launch see a new
        // day.
        PlayerPrefs.SetInt(StringManager.DateStore, DateTime.Now.Day % 28 + 1);
        Menu(false);
        List<int> drifted = ShownScores();
        for (int i = 0; i < 20; i++)
        {
            int change = drifted[i] - first[i];
            // On a new day each shown score either stays or rises by 50..99, and at least one of
            // the 20 changes.
            Assert.True(change == 0 || (change >= 50 && change < 100), "drift " + change);
        }
        Assert.Contains(drifted.Zip(first), p => p.First != p.Second);
        // The stored string is unchanged after the drift while the date is updated, so the drift
        // shows up on screen but the base scores stay the same.
        Assert.Equal(string.Join("/", stored), GameData.Instance.GetRankScoreData());
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt(StringManager.DateStore, 0));
    }

    [Fact]
    public void PlatformBridgeCarriesBannersInterstitialsEventsShareAndLanguage()
    {
        Menu();
        // The language is asked of the platform once at launch.
        Assert.Equal(1, Calls("getLanguage"));
        string screen = PlayToGameOver();
        // One game brings one banner shown and hidden, one death-position event, and no
        // interstitial at the first game over.
        Assert.Equal(1, Calls("ShowBannerAd"));
        Assert.Equal(1, Calls("HideBannerAd"));
        Assert.Equal(1, Calls("TDTriggerEvent A死亡位置 GroupIndex"));
        Assert.Equal(0, Calls("ShowInserAd"));

        Game.Click("OverPanel", "OnClickShareBtn");
        // Sharing sends one FBShare call with an http link and one share event.
        Assert.Equal(1, Calls("FBShare http"));
        Assert.Equal(1, Calls("TDTriggerEvent D分享_结算"));
        Assert.Contains("doubleLabel: DOUBLE!!", screen);
        Game.Click("OverPanel", "OnClickVedioGetCoinBtn");
        // After a successful video the "DOUBLE!!" offer is gone from the over panel, and a
        // matching success event is recorded.
        Assert.Equal(1, Calls("ShowVedioAd"));
        Game.Wait(0.1f);
        Assert.Equal(1, Calls("TDTriggerEvent B播放视频_结算界面_成功"));
        Assert.DoesNotContain("doubleLabel", Game.Screen());

        // From the 2nd game over an interstitial may come; by the 4th one has come.
        for (int i = 0; i < 3; i++)
        {
            PlayToGameOver(true);
        }
        Assert.Equal(4, Calls("ShowBannerAd"));
        // Each interstitial call is paired with a C event, so the two counts match.
        Assert.InRange(Calls("ShowInserAd"), 1, 2);
        Assert.Equal(Calls("ShowInserAd"), Calls("TDTriggerEvent C播放插屏"));
    }

    [Fact]
    public void SignInAndShopPanelsOpenFromTheMainMenu()
    {
        Menu();
        Game.Click("GameMainPanel", "OnClickSignBtn");
        string screen = Game.Screen();
        Assert.Contains("[SignPanel]", screen);
        // Opening the sign-in or shop panel replaces the main menu panel on screen.
        Assert.DoesNotContain("[GameMainPanel]", screen);
        Menu(false);
        Game.Click("GameMainPanel", "OnClickShopBtn");
        screen = Game.Screen();
        Assert.Contains("[ShopPanel]", screen);
        Assert.DoesNotContain("[GameMainPanel]", screen);
    }

    [Fact]
    public void SavedDataSurvivesARelaunchAndOnlyABeatenBestIsKept()
    {
        Menu();
        Game.Click("CommonPanel", "OnClickGiftBtn");
        Game.Click("GameMainPanel", "OnClickSetBtnClose");
        GameData.Instance.IsCanShake = false;
        // The first argument is the game's score. 700 becomes the best, and 300 afterwards leaves
        // it at 700.
        GameData.Instance.UpdateGamedata(700, 0, 0, 0, 0, 0, 0, 0, 0, 0, false);
        GameData.Instance.UpdateGamedata(300, 0, 0, 0, 0, 0, 0, 0, 0, 0, false);
        Paid();

        // After the relaunch without clearing, the gift diamonds, best score, music and shake
        // switches, and the paid state are all still in effect.
        string screen = Menu(false);
        Assert.Contains("diamondNumLabel: 20", screen);
        Assert.Contains("scoreLabel: 700", screen);
        Assert.Contains("musicCloseSp (musicCloseSp)", screen);
        Assert.Contains("music: bgm_MainPanel stopped", screen);
        Assert.False(GameData.Instance.IsCanShake);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5);
        Game.Enter("Start");
        // With ads bought, a run starts without a banner.
        Assert.Equal(0, Calls("ShowBannerAd"));
    }
}
