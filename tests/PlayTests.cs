/*
 * Plays runs through the Game harness and checks the player's motion, scoring, track building,
 * tunnels, revives and game-over rules. Tests reach objects by tag and index with Game.Nth, Enter
 * and Leave, and read state from the singletons PlayerController, PlayerCollisionManager,
 * GameController and GeneratePath. StartRun gives a first-play run that is already moving. Land
 * and Pass move the player along by steering onto a flat road's score line or by leaving path
 * signs. Every test relaunches with cleared data, except where a later launch checks that a first
 * play was remembered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A game from the start button to the game-over screen, then the rules it rests on.
public class PlayTests
{
    static Transform Player => PlayerController.Instance.transform;
    static Rigidbody Body => PlayerController.Instance.GetComponent<Rigidbody>();
    static int Score => PlayerCollisionManager.Instance.Score;

    // Main menu, start button, door and fall, the start platform; on a first play the tap.
    static void StartRun()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        // ChangeWhite is entered before Start so the game lighting and fog are in place. Launching
        // with cleared data makes this a first play, which waits for the tap on dragToGameBtn.
        Game.Enter("ChangeWhite");
        Game.Enter("ChangeBlack");
        Game.Enter("Start");
        Game.Tap("dragToGameBtn");
    }

    static List<RoadItem> Roads()
    {
        // Only active road pieces count. Groups that have been left behind and deactivated are not
        // returned.
        return Engine.AllObjects().Where(o => o.activeInHierarchy && o.GetComponent<RoadItem>() != null).Select(o => o.GetComponent<RoadItem>()).ToList();
    }

    // Leaves the sign of piece n of group g; false when there is none.
    static bool Pass(int g, int n)
    {
        List<GameObject> signs = Engine.AllObjects().Where(o => o.activeInHierarchy && o.tag == "PathSign").ToList();
        // k is the sign's position among the active PathSign objects. Game.Leave counts from 1,
        // hence k + 1.
        int k = signs.FindIndex(s => s.transform.parent.GetComponent<RoadItem>().groupIndex == g && s.transform.parent.GetComponent<RoadItem>().numIndex == n);
        if (k < 0)
        {
            return false;
        }
        Game.Leave("PathSign", k + 1);
        Game.Wait(0.05f);
        return true;
    }

    // Steers onto the score line of the k-th flat road (moved by off), lands and leaves: the points it gave.
    static int Land(int k, float off = 0)
    {
        Transform line = Game.Nth("FlatRoad", k).transform.FindChildByName("scoreLine");
        // One swipe unit moves the player 0.0128 along x: a swipe of 50 gives 0.64 in the swipes
        // test. The gap is measured again before each swipe, for up to 12 swipes, until the player
        // is within 0.01 of the line, so a swipe cut short on a U-road is made up by the next one.
        for (int i = 0; i < 12 && Mathf.Abs(line.position.x + off - Player.position.x) > 0.01f; i++)
        {
            Game.Swipe((line.position.x + off - Player.position.x) / 0.0128f);
        }
        int before = Score;
        Game.Enter("FlatRoad", k);
        Game.Leave("FlatRoad", k);
        return Score - before;
    }

    static void DieAndSkip()
    {
        // OnClickSkip turns down the revive offer so that the over panel follows.
        Game.Enter("DeathFlat");
        Game.Click("RevivePanel", "OnClickSkip");
        Game.Wait(0.1f);
    }

    [Fact]
    public void StartGameOpensDoorFallsFadesBuildsTrackAndFirstPlayWaitsForTap()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(1f);
        // After 1 s the door has been triggered and the player is falling under the black fade.
        Assert.Contains("OpenDoor", StartEffectController.Instance.doorAnimator.triggers);
        Assert.True(Body.velocity.y < 0);
        Assert.True(StartEffectController.Instance.changeBlackEffect.gameObject.activeSelf);
        // The first group of 20 path signs is built at once. A 21st sign appears within 3 s as the
        // second group is added.
        Assert.NotNull(Game.Nth("PathSign", 20));
        Assert.Null(Game.Nth("PathSign", 21));
        Game.Wait(2f);
        Assert.NotNull(Game.Nth("PathSign", 21));
        Game.Wait(2f);
        Assert.False(StartEffectController.Instance.changeBlackEffect.gameObject.activeSelf);
        Assert.Contains("[InGamePanel]", Game.Screen());
        Assert.Contains("dragToGameBtn (", Game.Screen());
        Game.Enter("ChangeWhite");
        Game.Enter("ChangeBlack");
        Game.Enter("Start");
        Game.Wait(1f);
        // On a first play, Start leaves the player still at state 1 until the drag button is
        // tapped. The tap records IsFirstPlayGame = 1, and a second of running gives 250.
        Assert.Contains("score: 0  state: 1", Game.Screen());
        Assert.Equal(Vector3.zero, Body.velocity);
        Game.Tap("dragToGameBtn");
        Assert.Equal(1, GameData.Instance.IsFirstPlayGame);
        Game.Wait(1f);
        Assert.Contains("scoreLabel: 250", Game.Screen());
        Assert.DoesNotContain("dragToGameBtn", Game.Screen());

        // A later play: no drag button, moving and scoring from the start platform at once.
        Game.Launch();
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        Assert.DoesNotContain("dragToGameBtn", Game.Screen());
        Game.Enter("Start");
        Assert.Equal(20, Body.velocity.z);
        Game.Wait(1f);
        Assert.Contains("scoreLabel: 250", Game.Screen());
    }

    [Fact]
    public void SwipesSteerThePlayerAndTurnTheStartCameraClamped()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Transform pivot = StartEffectController.Instance.rotateTrans;
        Game.Swipe(10000);
        // On the start screen a large swipe turns the camera pivot by at most about 45°, to 40..45
        // for a positive swipe or 315..320 (that is, -45..-40) for a negative one. The pivot eases
        // back to 0 within a second.
        Assert.InRange(pivot.eulerAngles.y, 40f, 45f);
        Game.Wait(1f);
        Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, pivot.eulerAngles.y)), 0f, 0.01f);
        Game.Swipe(-10000);
        Assert.InRange(pivot.eulerAngles.y, 315f, 320f);

        StartRun();
        Game.Enter("FlatRoad", 1);
        // Standing on a flat road turns gravity off, and steering off it with a swipe turns
        // gravity back on.
        Assert.False(Body.useGravity);
        Game.Swipe(50);
        Assert.Equal(0.64f, Player.position.x, 3);
        Assert.True(Body.useGravity);

        // On a U-road a swipe moves at most 1.6.
        Game.Leave("FlatRoad", 1);
        // Stands the player 3 left of the U-road's centre before entering, so that the 6.4 a -500
        // swipe would give on flat ground is cut to 1.6.
        Game.Swipe((Game.Nth("URoad").transform.position.x - 3 - Player.position.x) / 0.0128f);
        float x = Player.position.x;
        Game.Enter("URoad");
        Game.Swipe(-500);
        Assert.Equal(x - 1.6f, Player.position.x, 3);
    }

    [Fact]
    public void ScoringBaseLineChainDiamondsAndSpeedTools()
    {
        StartRun();
        Game.Wait(1f);
        Assert.Contains("scoreLabel: 250", Game.Screen());
        PlayerAnimatorController fx = PlayerCollisionManager.Instance.PlayerAnimator;
        // Consecutive score lines double: 500, 1000, 2000. The second line shows +1000 and lights
        // the first effect, and the third lights the second effect and speeds the player above 20.
        Assert.Equal(500, Land(1));
        Assert.Equal(1000, Land(2));
        Assert.Contains("extraScoreLabel: +1000", Game.Screen());
        Assert.True(fx.firstScoreLineEffect.gameObject.activeSelf);
        float chainSpeed = Body.velocity.z;
        Assert.Equal(2000, Land(3));
        Assert.True(fx.secondScoreLineEffect.gameObject.activeSelf);
        Assert.True(Body.velocity.z > chainSpeed && chainSpeed > 20);
        // Landing 1 off the line scores nothing, puts the speed back to 20 and turns the chain
        // effect off.
        Assert.Equal(0, Land(4, 1f));
        Assert.Equal(20, Body.velocity.z);
        Assert.False(fx.secondScoreLineEffect.gameObject.activeSelf);

        Game.Enter("Diamond", 1);
        Game.Enter("Diamond", 2);
        Game.Wait(0.1f);
        // Each diamond picked up is saved at once, under the same key MenuTests builds from
        // GameMainData + Diamond.
        Assert.Equal(2, PlayerPrefs.GetInt("GameMainDataDiamond", 0));
        Assert.Contains("diamondNumLabel: 2", Game.Screen());
        Game.Enter("AddSpeed");
        // AddSpeed raises forward speed by 0.5. Pop adds another 0.5 forward and 2 upward.
        Assert.Equal(20.5f, Body.velocity.z);
        float up = Body.velocity.y;
        Game.Enter("Pop");
        Assert.Equal(21f, Body.velocity.z);
        Assert.Equal(up + 2, Body.velocity.y, 3);
    }

    [Fact]
    public void TrackGroupsComeAndGoTunnelsAndWaterBalls()
    {
        StartRun();
        for (int n = 0; n < 20; n++)
        {
            Pass(1, n);
        }
        // Passing all 20 signs of group 1 has built group 2 and nothing beyond it.
        Assert.Equal(2, Roads().Max(r => r.groupIndex));
        Pass(2, 0);
        // Leaving group 2's first sign removes group 1.
        Assert.Equal(2, Roads().Min(r => r.groupIndex));
        for (int n = 1; n < 15; n++)
        {
            Pass(2, n);
        }
        Assert.Equal(2, Roads().Max(r => r.groupIndex));
        Pass(2, 15);
        // Group 3 appears only when group 2's sign 15 is left, not before.
        Assert.Equal(3, Roads().Max(r => r.groupIndex));
        // Passes the rest of group 2 until no sign is left.
        for (int n = 16; Pass(2, n); n++)
        {
        }

        List<int> tunnels = new List<int>();
        bool swam = false;
        for (int g = 3; g <= 14; g++)
        {
            // The water ball is checked on its first appearance: entering it lights the swim
            // effect, and 0.2 s after leaving the effect is off.
            if (!swam && Game.Nth("Water") != null)
            {
                Game.Enter("Water");
                Assert.True(PlayerCollisionManager.Instance.PlayerAnimator.swimWaterEffect.gameObject.activeSelf);
                Game.Leave("Water");
                Game.Wait(0.2f);
                Assert.False(PlayerCollisionManager.Instance.PlayerAnimator.swimWaterEffect.gameObject.activeSelf);
                swam = true;
            }
            // A group is treated as a tunnel when any of its road pieces is of the tunnel type.
            // Other groups are passed sign by sign.
            if (!Roads().Any(r => r.groupIndex == g && r.roadType == RoadType.Tunnel))
            {
                for (int n = 0; Pass(g, n); n++)
                {
                }
                continue;
            }
            tunnels.Add(g);
            Game.Leave("TunnelGenerate");
            Game.Wait(0.1f);
            // Only the first tunnel is checked in detail; later ones are just generated and
            // counted.
            if (tunnels.Count > 1)
            {
                continue;
            }
            CameraManager cams = CameraManager.Instance;
            // Leaving the generator builds more than 30 pieces under the tunnel end point while
            // keeping this group and the next one alive.
            Assert.True(Game.Nth("TunnelGenerate").transform.parent.GetComponent<TunnelSetting>().tunnelEndPoint.childCount > 30);
            Assert.Equal(g, Roads().Min(r => r.groupIndex));
            Assert.Equal(g + 1, Roads().Max(r => r.groupIndex));
            Color theme = RenderSettings.fogColor;
            Game.Enter("TunnelFlatOver");
            Assert.True(cams.came_TunnelFollow.activeSelf && !cams.came_CommonFollow.activeSelf);
            // In the tunnel the tunnel camera takes over and fog reaches 300. Input is off from
            // ChangeCamera until 0.5 s after entering TunnelRoad, and the theme's fog colour
            // changes.
            Assert.Equal(300, RenderSettings.fogEndDistance);
            Game.Enter("ChangeCamera");
            Assert.False(InputManager.Instance.enabled);
            Game.Enter("TunnelRoad");
            Game.Wait(0.5f);
            Assert.True(InputManager.Instance.enabled);
            Assert.NotEqual(theme, RenderSettings.fogColor);
            Game.Swipe(100);
            // Inside the tunnel a swipe of 100 rolls the player 1.6° about z instead of moving
            // along x.
            Assert.Equal(1.6f, Player.eulerAngles.z, 2);
            Game.Leave("PassOver");
            Game.Leave("TunnelDestroy");
            Game.Enter("OverTunnelCamera");
            Assert.True(cams.came_CommonFollow.activeSelf && !cams.came_TunnelFollow.activeSelf);
            // Leaving the tunnel brings back the common camera and a fog end of 60.
            Assert.Equal(60, RenderSettings.fogEndDistance);
        }
        // From a fresh run, groups 7 and 9 are the tunnels among groups 3 to 14.
        Assert.Equal(new[] { 7, 9 }, tunnels);
        Assert.True(swam);
    }

    [Fact]
    public void DeathOffersReviveTwiceThenGameOver()
    {
        StartRun();
        Game.Wait(0.5f);
        Assert.Equal(500, Land(1));
        Pass(1, 0);
        Game.Enter("DeathFlat");
        int score = Score;
        // A death with revives left opens the revive panel with a five-second countdown in place
        // of the in-game panel. The countdown reads 3 after 2 s, and the score is held meanwhile.
        Assert.Contains("reviveTimeLabel: 5", Game.Screen());
        Assert.DoesNotContain("[InGamePanel]", Game.Screen());
        Game.Wait(2f);
        Assert.Contains("reviveTimeLabel: 3", Game.Screen());
        Assert.Equal(score, Score);
        Game.Click("RevivePanel", "OnClickVedioRevive");
        Game.Wait(0.1f);
        Vector3 above = Game.Nth("FlatRoad", 1).transform.position + Vector3.up * 10 + Vector3.forward * 2;
        // The player comes back 10 above and 2 ahead of the first flat road. Positions are
        // compared through ToString, which formats each axis to two decimals, so float noise below
        // that is ignored.
        Assert.Equal(above.ToString(), Player.position.ToString());
        Assert.Contains("dragToGameBtn (", Game.Screen());
        // Paused before the drag, the revived run still steers; the chain broken by the fall
        // starts again at 500.
        Game.Click("InGamePanel", "OnClickPauseBtn");
        Game.Click("InGamePanel", "OnClickGoOnBtn");
        Game.Drag("dragToGameBtn", 5, 0);
        Game.Wait(1f);
        Assert.True(Score > score);
        Assert.Equal(500, Land(2));
        // The third flat road's score line is still active.
        Assert.True(Game.Nth("FlatRoad", 3).transform.FindChildByName("scoreLine").gameObject.activeSelf);

        // Leaves up to 399 signs in turn until a tunnel generator exists, which puts an obstacle
        // ahead.
        for (int i = 1; i < 400 && Game.Nth("TunnelGenerate") == null; i++)
        {
            Game.Leave("PathSign", i);
        }
        Game.Wait(0.1f);
        float z = Player.position.z;
        Game.Enter("Obstacle");
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.Contains("[RevivePanel]", Game.Screen());
        Game.Click("RevivePanel", "OnClickShareRevive");
        // A share revive stops the player and moves them back 0.4 × speed along z; at speed 20
        // that is 8 units. A tap then restarts scoring.
        Assert.Equal(z - 0.4f * PlayerController.Instance.speed, Player.position.z, 3);
        score = Score;
        Game.Tap("dragToGameBtn");
        Game.Wait(0.5f);
        Assert.True(Score > score);

        Game.Enter("DeathFlat");
        // After two revives a third death goes straight to the over panel.
        Assert.Contains("[OverPanel]", Game.Screen());
        Assert.DoesNotContain("[RevivePanel]", Game.Screen());
    }

    [Fact]
    public void PauseGoOnRestartAndMainMenu()
    {
        StartRun();
        Game.Wait(0.5f);
        Game.Click("InGamePanel", "OnClickPauseBtn");
        int score = Score;
        Vector3 pos = Player.position;
        Game.Wait(1f);
        Assert.Equal(score, Score);
        // While paused, both the score and the position stay exactly as they were for a full
        // second.
        Assert.Equal(pos, Player.position);
        Assert.NotNull(Game.Nth("popPausePanel"));
        Game.Click("InGamePanel", "OnClickGoOnBtn");
        Assert.Null(Game.Nth("popPausePanel"));
        // Going on after a pause needs a drag on dragToGameBtn before the run moves again.
        Game.Drag("dragToGameBtn", 5, 0);
        Game.Wait(1f);
        Assert.True(Score > score && Body.velocity.z > 0);
        // The change-colour button holds the player until play is resumed by a drag.
        Game.Click("InGamePanel", "OnClickChangeCorlor");
        Game.Wait(0.5f);
        Assert.Equal(Vector3.zero, Body.velocity);
        Game.Click("InGamePanel", "OnClickPauseBtn");
        Game.Click("InGamePanel", "OnClickGoOnBtn");
        Game.Drag("dragToGameBtn", 5, 0);
        Game.Wait(0.5f);
        Assert.True(Body.velocity.z > 0);

        Game.Click("InGamePanel", "OnClickPauseBtn");
        Game.Click("InGamePanel", "OnClickRestart");
        Game.Wait(0.1f);
        // Restart does not open the door again. It drops the player from y -26..-25, and the
        // in-game panel returns within about 2 s.
        Assert.Empty(StartEffectController.Instance.doorAnimator.triggers);
        Assert.InRange(Player.position.y, -26f, -25f);
        Assert.DoesNotContain("[InGamePanel]", Game.Screen());
        Game.Wait(2f);
        Assert.Contains("[InGamePanel]", Game.Screen());
        Game.Enter("Start");
        // This is not a first play, so Start moves the player at once.
        Assert.Equal(20, Body.velocity.z);

        Game.Click("InGamePanel", "OnClickPauseBtn");
        Game.Click("InGamePanel", "OnClickReturnMainPanel");
        Game.Wait(1f);
        string screen = Game.Screen();
        Assert.Contains("[CommonPanel]", screen);
        Assert.Contains("[GameMainPanel]", screen);
        Assert.DoesNotContain("[InGamePanel]", screen);
        // Returning to the menu shows the common and main panels, hides the in-game panel and puts
        // the state back to 0.
        Assert.Contains("state: 0", screen);
    }

    [Fact]
    public void GameOverShowsScoreBestDoublesOnceSharesAndPlaysAgain()
    {
        StartRun();
        Game.Wait(1f);
        Game.Enter("Diamond", 1);
        Game.Enter("Diamond", 2);
        DieAndSkip();
        int best = Score;
        string screen = Game.Screen();
        Assert.Contains("scoreLb: " + best, screen);
        // The first game's score is a new best: the best sprite shows, and BestScore is saved as
        // that score.
        Assert.Contains("getBestSp (", screen);
        // The video offer names the 2 diamonds picked up. Watching twice leaves 4 in all: the
        // first video doubles 2 into 4, and the second adds nothing.
        Assert.Contains("vedioCoinNumlabel: 2", screen);
        Assert.Equal(best, GameData.Instance.BestScore);
        Game.Click("OverPanel", "OnClickVedioGetCoinBtn");
        Game.Wait(1.5f);
        Game.Click("OverPanel", "OnClickVedioGetCoinBtn");
        Game.Wait(1.5f);
        Assert.Equal(4, GameData.Instance.DiamondAllNum);
        Game.Click("OverPanel", "OnClickShareBtn");
        Assert.Contains(Activity.calls, c => c.StartsWith("FBShare"));
        Game.Click("OverPanel", "OnClickSkinBtn");
        Assert.Contains("[SkinPanel]", Game.Screen());
        Game.Click("SkinPanel", "OnClickReturnBtn");

        Game.Click("OverPanel", "OnClickPlayAgainBtn");
        // Play again fades through changeMask instead of the door, and the in-game panel is back
        // within 3 s.
        Assert.NotNull(Game.Nth("changeMask"));
        Game.Wait(3f);
        Assert.Empty(StartEffectController.Instance.doorAnimator.triggers);
        Assert.Contains("[InGamePanel]", Game.Screen());
        Game.Enter("Start");
        DieAndSkip();
        // Dying right after Start scores less than the best, so there is no best sprite and
        // BestScore is unchanged.
        Assert.DoesNotContain("getBestSp", Game.Screen());
        Assert.Equal(best, GameData.Instance.BestScore);
        Game.Click("OverPanel", "OnClickReturnMainBtn");
        Game.Wait(1f);
        // Whole lines are compared so that, for example, a best of 123 cannot match a line reading
        // 1234.
        Assert.Contains("  scoreLabel: " + best, Game.Screen().Split('\n'));
        Game.Click("GameMainPanel", "OnClickRankBtn");
        Game.Wait(3f);
        Assert.Contains("  scoreLb: " + best, Game.Screen().Split('\n'));
    }

    [Fact]
    public void StartScreenAndGameHaveTheirOwnLightFogAndProfile()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        GameController gc = GameController.Instance;
        // The start screen uses its own light, the startProcess profile and a fog start of 400.
        Assert.True(gc.startLightTrans.gameObject.activeSelf && !gc.gameLightTrans.gameObject.activeSelf);
        Assert.Same(gc.startProcess, gc.cameraMainProcess.profile);
        Assert.Equal(400, RenderSettings.fogStartDistance);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        // Starting a game picks a fog colour from the theme array. Entering ChangeWhite swaps to
        // the game light, the gameProcess profile and fog from 20 to 60.
        Assert.Contains(RenderSettings.fogColor, gc.fogColorArray);
        Game.Enter("ChangeWhite");
        Assert.True(!gc.startLightTrans.gameObject.activeSelf && gc.gameLightTrans.gameObject.activeSelf);
        Assert.Same(gc.gameProcess, gc.cameraMainProcess.profile);
        Assert.Equal(20, RenderSettings.fogStartDistance);
        Assert.Equal(60, RenderSettings.fogEndDistance);
    }

    [Fact]
    public void TunnelCadenceAndNoTwoWaterBallGroupsRunning()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(3f);
        for (int i = 3; i <= 43; i++)
        {
            // Groups 1 and 2 exist after 3 s, so these calls build groups 3 to 43 without the
            // player passing anything. Every group therefore stays for the checks below.
            GeneratePath.Instance.GenerateGroupPath(20f);
        }
        Dictionary<int, RoadType> types = Roads().GroupBy(r => r.groupIndex).ToDictionary(g => g.Key, g => g.First().roadType);
        // Each group's type is read from its first road piece. Tunnels fall on 7 and 9, then on
        // every seventh group: 15, 22, 29, 36, 43.
        Assert.Equal(new[] { 7, 9, 15, 22, 29, 36, 43 }, types.Where(t => t.Value == RoadType.Tunnel).Select(t => t.Key).OrderBy(k => k));
        for (int g = 2; g <= 43; g++)
        {
            // Two water-ball groups never come one after the other.
            Assert.False(types[g] == RoadType.WaterBall && types[g - 1] == RoadType.WaterBall);
        }
    }

    [Fact]
    public void ScoreLineChainIgnoresRepeatsAndURoadsAndRestartsAfterAMiss()
    {
        StartRun();
        Assert.Equal(500, Land(1));
        // Landing on the same line again scores 0. Passing a U-road between lines does not break
        // the chain, so the next line gives 1000.
        Assert.Equal(0, Land(1));
        Game.Enter("URoad");
        Game.Leave("URoad");
        Assert.Equal(1000, Land(2));
        // A miss scores 0 and the chain starts again at 500.
        Assert.Equal(0, Land(3, 1f));
        Assert.Equal(500, Land(4));
    }

    [Fact]
    public void ReviveLimitStartsAgainInTheNextGameAndTheOfferRunsOut()
    {
        StartRun();
        // Uses both share revives of the first game, so DieAndSkip then ends that game.
        for (int i = 0; i < 2; i++)
        {
            Game.Enter("DeathFlat");
            Game.Click("RevivePanel", "OnClickShareRevive");
            Game.Tap("dragToGameBtn");
        }
        DieAndSkip();
        Game.Click("OverPanel", "OnClickPlayAgainBtn");
        Game.Wait(3f);
        Game.Enter("Start");
        Game.Enter("DeathFlat");
        // In the next game the revive offer is back with its full countdown. Left alone, it reads
        // 1 at 4.5 s and gives way to the over panel by 5.5 s.
        Assert.Contains("reviveTimeLabel: 5", Game.Screen());
        Game.Wait(4.5f);
        Assert.Contains("reviveTimeLabel: 1", Game.Screen());
        Game.Wait(1f);
        Assert.Contains("[OverPanel]", Game.Screen());
        Assert.DoesNotContain("[RevivePanel]", Game.Screen());
    }

    [Fact]
    public void InterstitialOnlyFromTheSecondGameOverAndOnceBeforeTheFifth()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(5f);
        List<int> ads = new List<int>();
        for (int over = 1; over <= 4; over++)
        {
            Game.Enter("Start");
            Game.Wait(0.5f);
            DieAndSkip();
            // Records the running total of interstitial calls after each game over. The second and
            // third totals are not checked.
            ads.Add(Activity.calls.Count(c => c == "ShowInserAd"));
            Game.Click("OverPanel", "OnClickPlayAgainBtn");
            Game.Wait(3f);
        }
        // No interstitial after the first game over, and exactly one by the fourth.
        Assert.Equal(0, ads[0]);
        Assert.Equal(1, ads[3]);
    }

    [Fact]
    public void ThemeNeverRepeatsAndItsTexturesBelongToIt()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(1f);
        GameController gc = GameController.Instance;
        for (int i = 0; i < 30; i++)
        {
            Color last = RenderSettings.fogColor;
            gc.ChangeMaterial(false);
            // The theme is the fog colour's index in fogColorArray, and each call must move to a
            // different one.
            int theme = Array.IndexOf(gc.fogColorArray, RenderSettings.fogColor);
            Assert.NotEqual(last, RenderSettings.fogColor);
            // Theme t owns flat-road textures t*3 .. t*3+2 (for example, theme 2 owns 6..8) and
            // U-road texture t.
            Assert.InRange(Array.IndexOf(gc.flatURoadColorArray, gc.materialList[0].mainTexture), theme * 3, theme * 3 + 2);
            Assert.Same(gc.uRoadColorArray[theme], gc.materialList[1].mainTexture);
        }
    }

    [Fact]
    public void DestroySomeOfRoadListTakesTheOldestAndNothingWhenAskedTooMany()
    {
        Game.Launch(true);
        Game.Wait(1.5f);
        Game.Click("GameMainPanel", "OnClickStartGame");
        Game.Wait(3f);
        int count = Roads().Count;
        RoadItem first = Roads().First(r => r.groupIndex == 1 && r.numIndex == 0);
        // A count larger than the list removes nothing.
        GeneratePath.Instance.DestroySomeOfRoadList(count + 1);
        Game.Wait(0.1f);
        Assert.Equal(count, Roads().Count);
        // Removing one takes group 1's first piece, which is the oldest. Removing the remaining
        // count-1 then empties the track.
        GeneratePath.Instance.DestroySomeOfRoadList(1);
        Game.Wait(0.1f);
        Assert.DoesNotContain(first, Roads());
        Assert.Equal(count - 1, Roads().Count);
        GeneratePath.Instance.DestroySomeOfRoadList(count - 1);
        Game.Wait(0.1f);
        Assert.Empty(Roads());
    }
}
