// One test a job of the game, then the rules they rest on; each loads the example's own scenes and
// drives them with the host's input.
using System;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit runs each fact on a new instance, so the constructor resets state before every test. Tests
/// run one at a time because Host, PlayerPrefs, Time.timeScale and Console.Out are shared across
/// the process, and one test's scene or redirected output would otherwise leak into another.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scenes.Register();
        // Clearing PlayerPrefs keeps a level saved by an earlier test from changing which scene
        // this test reaches.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Both lookups go through FindGameObjectWithTag, so each gives null once its object is
    /// destroyed or inactive; Assert.Null(Opponent) relies on that.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static GameObject Opponent => GameObject.FindGameObjectWithTag("opponent");
    static UIManager UI => UIManager.instance;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// If no active object matches the path, Find gives null and the call throws
    /// NullReferenceException, which fails the test at the lookup.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// Half a second of frames lets the loaded scene run before the Play click. With play false the
    /// race is left unstarted, so a test can place a body first.
    /// </summary>
    static void Level(int scene = 1, bool play = true)
    {
        Host.Start(scene);
        Host.Run(0.5f);
        if (play) Program.Step("click:Play Button");
    }

    /// <summary>
    /// Only y changes, so the body keeps its lane; the tests pick world y values that land on a
    /// given obstacle or zone.
    /// </summary>
    static void Drop(GameObject body, float y) =>
        body.transform.position = new Vector3(body.transform.position.x, y, body.transform.position.z);

    /// <summary>
    /// The game's sounds, ad requests and opened pages are checked through what it prints during
    /// act. The finally restores the console even when act throws, so a failed test doesn't swallow
    /// later output.
    /// </summary>
    static string Output(Action act)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { act(); } finally { Console.SetOut(old); }
        return text.ToString();
    }

    // Sets a body on the jumper once its arm is over the body's lane; gives the height gained.
    static float Jump(GameObject body, Func<float, bool> armOverLane, float seconds)
    {
        var jumper = GameObject.Find("Jumper").transform;
        while (!armOverLane(jumper.position.x)) Host.Frame();
        Drop(body, jumper.position.y + 1.1f);
        Host.Run(seconds);
        return body.transform.position.y - jumper.position.y;
    }

    // Never having braked, the player stops in the topmost zone, Loser, worth 10.
    static void Finish()
    {
        Drop(Player, -61.5f);
        Host.Run(2.5f);
    }

    [Fact]
    public void MenuHidesTheNoticeThenLoadsTheSavedLevel()
    {
        // The notice is still there at 1.9 seconds and gone at 2.1, and by 5.05 seconds the saved
        // level 2 is the active scene.
        PlayerPrefs.SetInt("level1", 2);
        Host.Start(0);
        Host.Run(1.9f);
        Assert.NotNull(GameObject.Find("Canvas/jiankang"));
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("Canvas/jiankang"));
        Host.Run(2.95f);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void MenuPastTheLastLevelPicksALevelNotItself()
    {
        PlayerPrefs.SetInt("level1", 9);
        // The twelve starts draw successive values from the stub's single seeded Random, so a pick
        // outside 1 to 2, such as the last level 3, would show up within the loop.
        for (int i = 0; i < 12; i++)
        {
            Host.Start(0);
            Host.Run(5.05f);
            Assert.InRange(Scene, 1, 2);
        }
    }

    [Fact]
    public void PlayStartsTheRaceWithTheHintAndAds()
    {
        // Output wraps the whole start, so a banner request made while the scene loads or on the
        // Play click is caught.
        Assert.Contains("RequestAds(ShowBanner, 10)", Output(() => Level()));
        Assert.True(UI.holdToSlowText.activeSelf);
        Host.Run(1);
        Assert.True(Player.transform.position.y < -4 && Opponent.transform.position.y < 5);
        // The hint shows right after Play and must be gone 3.1 seconds later.
        Host.Run(2.1f);
        Assert.False(UI.holdToSlowText.activeSelf);
        var ads = Output(() => Host.Run(12));
        // Exactly one interstitial request with argument 2 is expected in the twelve seconds that
        // follow, from 3.1 to 15.1 seconds after Play.
        Assert.Single(Regex.Matches(ads, @"RequestAds\(ShowNativeInterstitialAd, 2\)"));
    }

    [Fact]
    public void HoldingBrakesUntilThePullRunsOutAndReleasingFalls()
    {
        Level();
        Host.Run(1);
        var controller = Player.GetComponent<PlayerController>();
        // The press comes one second into the race; the wallBreak sound and the playing drag
        // effect show that braking began.
        Assert.Contains("sound: wallBreak", Output(() => Program.Step("down")));
        Assert.True(controller.axeDragEffect.isPlaying);
        float y = Player.transform.position.y;
        Host.Run(0.5f);
        // During the first half second of holding, the player still sinks, by 0.1 to 1.
        Assert.InRange(y - Player.transform.position.y, 0.1f, 1);
        Host.Run(1.5f);
        y = Player.transform.position.y;
        Host.Run(0.5f);
        // From 2 to 2.5 seconds of holding the player must not move at all, and the drag effect's
        // object must be off.
        Assert.Equal(y, Player.transform.position.y);
        Assert.False(controller.axeDragEffect.gameObject.activeSelf);
        Program.Step("up");
        Host.Run(0.5f);
        // Once released, the player drops more than 2 in half a second.
        Assert.True(Player.transform.position.y < y - 2);
    }

    [Fact]
    public void AJumperThrowsThePlayerUp()
    {
        Level(play: false);
        // Without Play, the player's jumper lane is at negative x; gaining more than 5 within a
        // second counts as the throw.
        Assert.True(Jump(Player, x => x < 0, 1) > 5);
    }

    [Fact]
    public void ABladeKillsThenShardsGatherAndThePlayerRespawnsAboveTheStage()
    {
        Level();
        var blade = GameObject.Find("Blade").transform;
        while (blade.position.x > 0) Host.Frame();
        var player = Player;
        Assert.Contains("sound: cut", Output(() => { Drop(player, -11.5f); Host.Frame(); }));
        Assert.False(player.activeSelf);
        // After the cut, the shards' Dust child is present at 0.5 seconds and gone at 1.7 while
        // the shards remain; by 2.3 seconds the shards are gone.
        Host.Run(0.5f);
        Assert.NotNull(GameObject.Find("PlayerBreakable(Clone)/Dust"));
        Host.Run(1.2f);
        Assert.Null(GameObject.Find("PlayerBreakable(Clone)/Dust"));
        Assert.NotNull(GameObject.Find("PlayerBreakable(Clone)"));
        Host.Run(0.6f);
        Assert.Null(GameObject.Find("PlayerBreakable(Clone)"));
        // The blade's "Circle" stands on a stage based at -12: 5 above, and 5 more for a Circle.
        Assert.Equal(-2, player.transform.position.y, 2);
    }

    [Fact]
    public void APressSplashesThePlayerWhoRespawnsFiveAboveTheStage()
    {
        Level();
        var player = Player;
        // A drop to -17.5 meets the press; 2.3 seconds later the player is at -13, which puts the
        // stage at -18 if the respawn is five above it.
        Assert.Contains("sound: hammer", Output(() => { Drop(player, -17.5f); Host.Frame(); }));
        Assert.NotNull(GameObject.Find("Splash(Clone)"));
        Host.Run(2.3f);
        // Assert.Equal with a precision of 2 compares both values rounded to two decimals.
        Assert.Equal(-13, player.transform.position.y, 2);
    }

    [Fact]
    public void CoinsAddFiveAndAWallBreaksIntoPiecesKnockedDown()
    {
        Level();
        // The race's first second passes a coin, so the count reads 5. Afterwards, a drop to -41
        // meets the wall within 0.2 seconds.
        Assert.Contains("sound: coin", Output(() => Host.Run(1)));
        Assert.Equal("5", UI.coinText.text);
        Drop(Player, -41);
        Assert.Contains("sound: obstacleBreaking", Output(() => Host.Run(0.2f)));
        var broken = GameObject.Find("WallStage/Broken");
        Assert.Null(GameObject.Find("WallStage/Wall"));
        // A broken piece that is no longer kinematic is pulled down by the stub's gravity; three
        // seconds later the Broken object must be gone.
        Assert.False(broken.transform.GetChild(4).GetComponent<Rigidbody>().isKinematic);
        Host.Run(3);
        Assert.Null(GameObject.Find("WallStage/Broken"));
    }

    [Fact]
    public void TheBoosterHoldsThePlayerThenLaunchesItForTwoSeconds()
    {
        Level();
        Host.Run(2);
        var movement = Player.GetComponent<PlayerMovement>();
        // The player meets the booster at -35, two seconds into the race. After the drop it is
        // held still with speed 0 from 0.3 to 0.45 seconds, launched at -10 by 0.95, and back to
        // -5 by 2.95.
        Drop(Player, -35);
        Host.Run(0.3f);
        float y = Player.transform.position.y;
        Host.Run(0.15f);
        Assert.Equal(0, movement.speed);
        Assert.Equal(y, Player.transform.position.y);
        Host.Run(0.5f);
        Assert.Equal(-10, movement.speed);
        Host.Run(2);
        Assert.Equal(-5, movement.speed);
    }

    [Fact]
    public void TheOpponentReachingItsFinishRevealsTheStopPlaceAndStopsOnIt()
    {
        Level();
        var opponent = Opponent;
        var stop = GameObject.FindGameObjectWithTag("stop");
        Assert.False(stop.GetComponent<MeshRenderer>().enabled);
        Host.Run(1);
        // Dropped to -53.5 one second into the race, the opponent reaches its finish. A second
        // later the stop place is shown and its collider is on, and the sliders read over 0.9 and
        // over 0.1.
        Drop(opponent, -53.5f);
        Host.Run(1);
        Assert.True(stop.GetComponent<MeshRenderer>().enabled && stop.GetComponent<BoxCollider>().enabled);
        Assert.False(opponent.GetComponent<OpponentMovement>().enabled);
        Assert.True(UI.opponentSlider.value > 0.9f && UI.playerSlider.value > 0.1f);
        // After five more seconds the opponent is gone, so the tag lookup gives null.
        Host.Run(5);
        Assert.Null(Opponent);
    }

    [Fact]
    public void TheOpponentWaitsWhileItsRayMeetsAnObstacle()
    {
        // Its lane's press rests in the lane for the level's first second.
        Level(play: false);
        // Moved to -15 before Play, the opponent starts in the press's lane. It must hold that
        // height for 0.75 seconds and be below -16 by 1.75.
        Drop(Opponent, -15);
        Program.Step("click:Play Button");
        Host.Run(0.75f);
        Assert.Equal(-15, Opponent.transform.position.y, 2);
        Host.Run(1);
        Assert.True(Opponent.transform.position.y < -16);
    }

    [Fact]
    public void APressCrushingTheOpponentLeavesTheFallingPlayersCameraAlone()
    {
        Level();
        var camera = Object.FindObjectOfType<CameraFollow>();
        // The opponent is crushed in the first frame after the drop, while the player is still
        // falling; the camera that follows the player must keep falling true.
        Drop(Opponent, -17.5f);
        Host.Frame();
        Assert.NotNull(GameObject.Find("Splash(Clone)"));
        Assert.True(camera.falling);
    }

    [Fact]
    public void TheOpponentRespawnsAboveTheBladeThatKilledItAndJumpsOffAJumper()
    {
        Level(play: false);
        var opponent = Opponent;
        // Killed by the blade at -11.5 before Play, the opponent is hidden and its shards spawn;
        // 2.2 seconds later it stands at -7.
        Drop(opponent, -11.5f);
        Host.Frame();
        Assert.False(opponent.activeSelf);
        Assert.NotNull(GameObject.Find("OpponentBreakable(Clone)"));
        Host.Run(2.2f);
        // 5 above the blade, which is the first child of its Circle.
        Assert.Equal(-7, opponent.transform.position.y, 2);
        // The opponent's jumper lane is past x 2.5, and half a second there must lift it more than
        // 3.
        Assert.True(Jump(opponent, x => x > 2.5f, 0.5f) > 3);
    }

    [Fact]
    public void StoppingInAZoneAddsItsCoinsSlidesItAndShowsTheWinPanel()
    {
        Level();
        // Finish leaves the player in Loser, which gives 10 coins, the zone slid to local z -0.7,
        // and the win panel with an interstitial request of argument 1.
        var zone = GameObject.Find("Finish_Lines/Loser").transform;
        var ads = Output(Finish);
        Assert.Equal(InGameManager.State.FINISH_REACH, InGameManager.instance.state);
        Assert.Equal("10", UI.coinText.text);
        Assert.Equal(-0.7f, zone.localPosition.z, 2);
        Assert.True(UI.winCanvas.activeSelf);
        Assert.Contains("RequestAds(ShowNativeInterstitialAd, 1)", ads);
    }

    [Fact]
    public void AZoneWithoutIFinishLineFinishesButPaysNothing()
    {
        Level();
        // DestroyImmediate removes the component at once, so it is gone before the player arrives.
        // The zone still ends the race, but the coin count stays 0.
        Object.DestroyImmediate(GameObject.Find("Finish_Lines/Loser").GetComponent<FinishRect>());
        Finish();
        Assert.True(UI.winCanvas.activeSelf);
        Assert.Equal("0", UI.coinText.text);
    }

    [Fact]
    public void TheFloorWinsWithADance()
    {
        Level();
        // In a single frame at -80 the player must dance, the celebration particles must play, the
        // zone Loser (1) must lose its collider and the win panel must show.
        Drop(Player, -80);
        Host.Frame();
        Assert.True(Player.GetComponent<Animator>().GetBool("dance"));
        Assert.True(ParticleManager.instance.celebrationParticle.isPlaying);
        Assert.False(GameObject.Find("Finish_Lines/Loser (1)").GetComponent<Collider>().enabled);
        Assert.True(UI.winCanvas.activeSelf);
    }

    [Fact]
    public void PassingTheOpponentsFinishFirstRemovesTheOpponent()
    {
        Level();
        // The player is put at -54, just past the opponent's finish at -53.5, right after Play, so
        // the player is the first to pass it.
        Drop(Player, -54);
        Assert.Contains("sound: victory", Output(() => Host.Run(0.5f)));
        Assert.Null(Opponent);
        Assert.False(UI.playerSlider.gameObject.activeSelf);
        Assert.False(GameObject.FindGameObjectWithTag("stop").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheStopPlaceLosesAndRetryReloadsTheLevel()
    {
        // This test runs scene 2. The opponent reaches its finish first, and then the player,
        // dropped to -57 onto the revealed stop place, loses within 0.1 seconds.
        Level(2);
        Drop(Opponent, -53.5f);
        Host.Run(1);
        Drop(Player, -57);
        Assert.Contains("sound: lose", Output(() => Host.Run(0.1f)));
        Assert.True(UI.loseCanvas.activeSelf);
        Program.Step("click:Lose Panel/Retry  Button");
        Host.Frame();
        Assert.Equal(2, Scene);
        Assert.False(UI.loseCanvas.activeSelf);
        // GetInt's default is also 1, so this passes whether level1 holds 1 or was never written;
        // retry must not advance the saved level.
        Assert.Equal(1, PlayerPrefs.GetInt("level1", 1));
    }

    [Fact]
    public void NextAndSpaceAdvanceTheSavedLevelAndItsLabel()
    {
        Level();
        Finish();
        // Next moves to scene 2 and saves 2. Space then moves to 3, the last level, and a second
        // Space picks 1 or 2 while both saved counters go on to 4 instead of following the scene.
        Program.Step("click:WinPanel/Next");
        Host.Frame();
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("level1"));
        Assert.Equal("关卡 2", UI.levelNumber.text);
        Program.Step("key:Space");
        Assert.Equal(3, Scene);
        // From the last level, a random level that isn't the last.
        Program.Step("key:Space");
        Assert.InRange(Scene, 1, 2);
        Assert.Equal(4, PlayerPrefs.GetInt("level1"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelnumber"));
    }

    [Fact]
    public void SceneTwoOnSetsTheBrickTexturesAndChineseLabels()
    {
        Level(play: false);
        InGameManager.instance.defaultBrickMat.mainTexture = null;
        Level(2, play: false);
        // Scene 2's setup must assign both brick textures, its translated labels and a hidden PP
        // button; the next test checks that scene 1 keeps the English label and shows PP.
        Assert.Equal("brick0", InGameManager.instance.defaultBrickMat.mainTexture.name);
        Assert.Equal("brickDark0", InGameManager.instance.defaultBrickDarkMat.mainTexture.name);
        Assert.Equal("点击减速", UI.holdToSlowText.transform.Find("text").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("低级", Text("Finish_Lines/Loser/text"));
        Assert.Equal("太棒了", Text("Finish_Lines/Pro (1)/text"));
        Assert.False(UI.winCanvas.transform.Find("PP").gameObject.activeSelf);
    }

    [Fact]
    public void SceneOneKeepsItsOwnLabels()
    {
        Level(play: false);
        Assert.Equal("Loser", Text("Finish_Lines/Loser/text"));
        Assert.Equal("关卡 1", UI.levelNumber.text);
        Assert.True(UI.winCanvas.transform.Find("PP").gameObject.activeSelf);
    }

    [Fact]
    public void PrivacyAndSupportPanelsPauseTheGameAndMoreAndPPOpenPages()
    {
        Level();
        // The privacy panel sets timeScale to 0, so a second of frames leaves the player where it
        // was. Opening support closes privacy, and closing support restores timeScale 1.
        Program.Step("click:Other/YinSiBtn");
        Assert.NotNull(GameObject.Find("Other/YinSi"));
        Assert.Equal(0, Time.timeScale);
        float y = Player.transform.position.y;
        Host.Run(1);
        Assert.Equal(y, Player.transform.position.y);
        Program.Step("click:Other/KeFuBtn");
        Assert.Null(GameObject.Find("Other/YinSi"));
        Program.Step("click:KeFu/Panel/Button");
        Assert.Null(GameObject.Find("Other/KeFu"));
        Assert.Equal(1, Time.timeScale);
        // More must print JumpAndroid(3), and after the finish, PP on the win panel must print the
        // page it opens.
        Assert.Contains("JumpAndroid(3)", Output(() => Program.Step("click:Other/More")));
        Finish();
        Assert.Contains("open url: https://publisher.example/2021/01/contact.html", Output(() => Program.Step("click:WinPanel/PP")));
    }

    [Fact]
    public void AdRequestsGoToTheAndroidSideByTheSdkType()
    {
        Host.Start(1);
        // Without Play, only these steps print. NONE sends no ad request in a frame, DEMO prints
        // JumpAndroid(3) without the android prefix, and AD calls it on the Unity player's current
        // activity.
        SDKManager.Ins.sdkType = SDKType.NONE;
        Assert.DoesNotContain("RequestAds", Output(Host.Frame));
        SDKManager.Ins.sdkType = SDKType.DEMO;
        var demo = Output(() => Program.Step("click:Other/More"));
        Assert.Contains("JumpAndroid(3)", demo);
        Assert.DoesNotContain("android:", demo);
        SDKManager.Ins.sdkType = SDKType.AD;
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.JumpAndroid(3)", Output(() => Program.Step("click:Other/More")));
    }

    [Fact]
    public void CameraSoundAndTheEffectAndMotionScriptsRun()
    {
        Host.Start(0);
        // The menu camera must move by itself during the menu's first second.
        var menuCamera = GameObject.Find("Main Camera").transform;
        float x = menuCamera.position.x;
        Host.Run(1);
        Assert.NotEqual(x, menuCamera.position.x);

        Level();
        var sound = SoundManager.instance;
        var jumper = GameObject.Find("Jumper");
        var coin = GameObject.Find("Coin").transform;
        x = jumper.transform.position.x;
        float coinTurn = (coin.rotation * Vector3.forward).x;
        // The jumper's Animator starts disabled and must be on within the race's first second, by
        // which time the jumper has moved and the coin has turned.
        Assert.False(jumper.GetComponent<Animator>().enabled);
        Host.Run(1);
        Assert.True(jumper.GetComponent<Animator>().enabled);
        Assert.NotEqual(x, jumper.transform.position.x);
        Assert.NotEqual(coinTurn, (coin.rotation * Vector3.forward).x);
        var camera = Object.FindObjectOfType<CameraFollow>();
        // The race camera must stay within 3 of the player's position plus the camera's offset.
        Assert.True(Vector3.Distance(camera.transform.position, Player.transform.position + camera.offset) < 3);

        // Held long enough, the looped drag effect stops itself and its motion before the pull runs out.
        Drop(Player, -38);
        // After the drop come 1.5 seconds of falling and then 2.6 seconds of holding, after which
        // the drag effect's object is still active but the effect and its motion script have
        // stopped.
        Host.Run(1.5f);
        Program.Step("down");
        var drag = Player.GetComponent<PlayerController>().axeDragEffect;
        Host.Run(2.6f);
        Assert.True(drag.gameObject.activeSelf);
        Assert.False(drag.isPlaying || drag.GetComponent<CFX_Demo_Translate>().enabled);

        // Reloading scene 1 must keep the same SoundManager instance instead of replacing it.
        SceneManager.LoadScene(1);
        Host.Frame();
        Assert.Same(sound, SoundManager.instance);
    }

    [Fact]
    public void RepeatRotationRestsASecondAtToAngleBeforeSwingingBack()
    {
        Host.Start(1);
        var press = GameObject.Find("Press").GetComponent<RepeatRotation>();
        // With duration 2, the sequence takes 1 + 2 + 2 = 5 seconds, so 5.5 seconds falls in the
        // rest at toAngle, where the press's right axis must point along -z to two decimals.
        press.duration = 2;
        // A second's rest, the swing to fromAngle, the swing to toAngle, then the rest there.
        Host.Run(5.5f);
        Assert.Equal(-1, (press.transform.rotation * Vector3.right).z, 2);
    }
}
