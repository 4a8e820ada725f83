/*
 * Plays the Battle scene frame by frame through Host and checks the rules of a run: play and
 * tutorial flow, tap jumps, colour-matched floors with combos, timed Hp and Bullet pickups, the
 * 100-jump finish, game over with its saved record, and the ranking. Floors are active objects
 * whose tag ends in "Floor", and pickups are found by their exact tag. The cube is often taken out
 * of physics (body2D.simulated = false), so it neither falls nor touches anything until a helper
 * places it. UI state is read through Text and Active, and sound, ad and score events through the
 * host log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>
    /// Takes in every floor colour, since the tags are the colour name followed by "Floor".
    /// </summary>
    private static GameObject[] Floors()
    {
        return Host.ActiveObjects().Where(o => o.tag.EndsWith("Floor")).ToArray();
    }

    [Fact]
    public void B1_Play_StartsTheRunWithFloorsRisingAndTheClockCounting()
    {
        // After OnPlayBtn the cube starts at (0, 4, 0) with 10 jumps and speed 2.0. Floors rise
        // while the clock counts whole seconds, so 1.1 s shows 00:00:01.
        GameController game = Battle();
        game.OnPlayBtn();
        Assert.False(Active("PlayPanel"));
        Assert.Equal(new Vector3(0, 4, 0), game.iceCubeCtrl.transform.position);
        Assert.Equal("10", Text("JumpCountText"));
        Assert.Equal("2.0", Text("SpeedText"));
        Assert.True(Logged("Sound: GameStart"));
        GameObject floor = Floors().First();
        float y = floor.transform.position.y;
        Host.Wait(1.1f);
        Assert.True(floor.transform.position.y > y);
        Assert.Equal("00:00:01", Text("TimeText"));
    }

    /// <summary>
    /// Gives the x positions of the active floors of one colour, used to check the tutorial's fixed
    /// layout.
    /// </summary>
    private static float[] FloorXs(string color)
    {
        return Floors().Where(f => f.tag == color + "Floor").Select(f => f.transform.position.x).ToArray();
    }

    [Fact]
    public void B2_Tutorial_RunsOnFirstLaunch_StepByStep_ThenWaitsOnThePlayPanel()
    {
        // On a first launch the tutorial comes up after about a second, with the cube out of
        // physics, one red floor at x -1.125 and one blue floor at 1.125.
        Load("Battle");
        GameController game = GameController.instance;
        Animator teach = Find("Teach").GetComponent<Animator>();
        Host.Wait(1.1f);
        Assert.True(Active("TeachingLeft"));
        Assert.Equal("LeftTouch", teach.state);
        Assert.False(game.iceCubeCtrl.body2D.simulated);
        Assert.Equal(new[] { -1.125f }, FloorXs("Red"));
        Assert.Equal(new[] { 1.125f }, FloorXs("Blue"));

        // Each OnTeach call moves the Teach animator to its next state (LeftTouch, RightTouch,
        // Bounce, TryIt). Each step needs its wait, here 1.1, 2.1 or 1.6 s, before its panel is
        // active.
        game.OnTeachLeft();
        Host.Wait(1.1f);
        Assert.Equal("RightTouch", teach.state);
        Assert.True(Active("TeachingRight"));
        Assert.Equal(new[] { 0f }, FloorXs("Green"));
        game.OnTeachRight();
        Host.Wait(2.1f);
        Assert.Equal("Bounce", teach.state);
        Assert.True(Active("TeachingBounce"));
        game.OnTeachBounce();
        Host.Wait(1.6f);
        Assert.Equal("TryIt", teach.state);
        Assert.True(Active("TeachingTryIt"));
        Assert.Contains(1.125f, FloorXs("Yellow"));
        Assert.False(Logged("Sound: GameOver"));
        // OnTeachTryIt closes the tutorial and returns the cube to physics. Within two seconds it
        // lands on one more matching floor, the combo reads Combo 4, and no game over happens.
        game.OnTeachTryIt();
        Assert.False(Active("Teach"));
        Assert.True(game.iceCubeCtrl.body2D.simulated);
        int corrects = Count("Sound: FloorCorrect");
        Host.Wait(2);
        Assert.Equal(corrects + 1, Count("Sound: FloorCorrect"));
        Assert.Equal("Combo 4", game.iceCubeCtrl.comboText.text);
        Assert.False(Logged("Sound: GameOver"));

        // After a restart the stored teach flag sends Battle to the play panel, and OnTeachingBtn
        // replays the tutorial from its first step.
        Restart();
        Load("Battle");
        Host.Wait(1.1f);
        Assert.True(Active("PlayPanel"));
        Assert.False(Active("TeachingLeft"));
        GameController.instance.OnTeachingBtn();
        Host.Wait(1.1f);
        Assert.True(Active("TeachingLeft"));
        Assert.False(GameController.instance.iceCubeCtrl.body2D.simulated);
    }

    [Fact]
    public void B3_Taps_JumpLeftOrRightForOneJumpEach_AndDoNothingWithNoJumpsLeft()
    {
        GameController game = Battle();
        game.OnPlayBtn();
        Rigidbody2D body = game.iceCubeCtrl.body2D;
        // Host.Tap takes a screen x: 200 jumps up and to the left, 700 jumps to the right, and
        // each costs one jump.
        Host.Tap(200);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.Equal("9", Text("JumpCountText"));
        Host.Tap(700);
        Assert.True(body.velocity.x > 0);
        Assert.Equal("8", Text("JumpCountText"));
        // Eight more taps use up the jumps, and a tap at zero changes neither the count nor plays
        // the Jump sound.
        for (int i = 0; i < 8; i++) Host.Tap(200);
        Assert.Equal("0", Text("JumpCountText"));
        int jumps = Count("Sound: Jump");
        Host.Tap(700);
        Assert.Equal("0", Text("JumpCountText"));
        Assert.Equal(jumps, Count("Sound: Jump"));
    }

    // Puts the cube on a floor of its own colour (or of another) with no other floor in its column, and
    // runs the frame that touches it; the cube waits out of play until there is such a floor.
    private static GameObject Touch(IceCubeCtrl cube, bool sameColour)
    {
        Color colour = cube.spriteRenderer.color;
        GameObject floor = null;
        cube.body2D.simulated = false;
        // A usable floor lies below y 3 with no other floor within 0.5 horizontally and 1.5
        // vertically, so the contact can only be with it.
        WaitFor(() => (floor = Floors().FirstOrDefault(f => f.GetComponent<SpriteRenderer>().color.Equals(colour) == sameColour
            && f.transform.position.y < 3 && !Floors().Any(o => o != f && System.Math.Abs(o.transform.position.x - f.transform.position.x) < 0.5f
                && System.Math.Abs(o.transform.position.y - f.transform.position.y) < 1.5f))) != null);
        cube.body2D.simulated = true;
        cube.body2D.velocity = Vector2.zero;
        // The cube is set 0.2 above the floor with zero velocity, so the single frame that follows
        // makes the touch.
        cube.transform.position = floor.transform.position + new Vector3(0, 0.2f, 0);
        Host.Frame();
        return floor;
    }

    [Fact]
    public void B4_Floors_SameColourAddsAndBounces_WithCombo_OtherColourTakesHalf()
    {
        GameController game = Battle();
        game.OnPlayBtn();
        IceCubeCtrl cube = game.iceCubeCtrl;
        // A matching floor adds one jump (10 to 11), shows a +1 popup and plays FloorCorrect. The
        // next frame bounces the cube and hides that floor, leaving at least three floors with one
        // in the cube's colour.
        GameObject floor = Touch(cube, true);
        Assert.Equal("11", Text("JumpCountText"));
        Assert.Equal("+1", Find("AddJump(Clone)").GetComponentInChildren<TMPro.TextMeshPro>().text);
        Assert.True(Logged("Sound: FloorCorrect"));
        Host.Frame();
        Assert.True(cube.body2D.velocity.y > 0);
        Assert.False(floor.activeSelf);
        Assert.True(Floors().Length >= 3);
        Assert.Contains(Floors(), f => f.GetComponent<SpriteRenderer>().color.Equals(cube.spriteRenderer.color));
        // A single touch shows no combo text, while three matching touches in a row show Combo 3.
        Assert.False(Active("ComboText"));
        Touch(cube, true);
        Touch(cube, true);
        Assert.Equal("13", Text("JumpCountText"));
        Assert.Equal("Combo 3", Text("ComboText"));
        // A wrong colour takes half the jumps, 13 leaving 7, and hides the combo.
        Touch(cube, false);
        Assert.Equal("7", Text("JumpCountText"));
        Assert.False(Active("ComboText"));
        Assert.True(Logged("Sound: FloorError"));
    }

    [Fact]
    public void B4_OtherColour_TakesAtLeastOne()
    {
        GameController game = Battle();
        game.OnPlayBtn();
        // Nine taps leave one jump, and a wrong floor still takes it, leaving 0.
        for (int i = 0; i < 9; i++) Host.Tap(200);
        Touch(game.iceCubeCtrl, false);
        Assert.Equal("0", Text("JumpCountText"));
    }

    /// <summary>
    /// Returns the first active object with exactly this tag, or null.
    /// </summary>
    private static GameObject Pickup(string name)
    {
        return Host.ActiveObjects().FirstOrDefault(o => o.tag == name);
    }

    // A run in which the cube waits out of play, so that it lives until a pickup comes.
    private static GameController PlayWithTheCubeOutOfPlay()
    {
        GameController game = Battle();
        game.OnPlayBtn();
        game.iceCubeCtrl.body2D.simulated = false;
        return game;
    }

    /// <summary>
    /// Gives the cube one simulated frame on the target, then takes it out of physics again so that
    /// nothing else touches it.
    /// </summary>
    private static void Hit(IceCubeCtrl cube, GameObject target)
    {
        cube.body2D.simulated = true;
        cube.transform.position = target.transform.position;
        Host.Frame();
        cube.body2D.simulated = false;
    }

    [Fact]
    public void B5_Pickups_HpFrom5sEvery10s_BulletsFrom8sEvery5sOnceAFinishIsScored()
    {
        GameController game = PlayWithTheCubeOutOfPlay();
        IceCubeCtrl cube = game.iceCubeCtrl;
        // The first Hp appears between 4.9 and 5.1 s and adds its 3 jumps (10 to 13).
        Host.Wait(4.9f);
        Assert.Null(Pickup("Hp"));
        Host.Wait(0.2f);
        GameObject hp = Pickup("Hp");
        Assert.Equal("3", hp.GetComponentInChildren<TMPro.TextMeshPro>().text);
        Hit(cube, hp);
        Assert.Equal("13", Text("JumpCountText"));
        Assert.False(hp.activeSelf);
        Assert.True(Logged("Sound: Hp"));
        // No Bullet shows at 8 s until a finish is scored. After AddFinish(2) one arrives within
        // 5.1 s, and hitting it takes its 6 jumps (13 to 7).
        Host.Wait(3);
        Assert.Null(Pickup("Bullet"));
        game.AddFinish(2);
        Assert.True(WaitFor(() => Pickup("Bullet") != null, 5.1f));
        GameObject bullet = Pickup("Bullet");
        Assert.Equal("6", bullet.GetComponentInChildren<TMPro.TextMeshPro>().text);
        Hit(cube, bullet);
        Assert.Equal("7", Text("JumpCountText"));
        Assert.True(Logged("Sound: Bullet"));
        // The next Hp carries 5 jumps instead of 3.
        Assert.True(WaitFor(() => Pickup("Hp") != null, 5));
        Assert.Equal("5", Pickup("Hp").GetComponentInChildren<TMPro.TextMeshPro>().text);
    }

    [Fact]
    public void B6_Finish_Past100Jumps_CountBackTo10_EffectFliesToTheFinishText()
    {
        GameController game = PlayWithTheCubeOutOfPlay();
        IceCubeCtrl cube = game.iceCubeCtrl;
        Assert.True(WaitFor(() => Pickup("Hp") != null));
        GameObject hp = Pickup("Hp");
        // The pickup is set to 95, and 10 + 95 passes 100, which scores a finish and sets the
        // count back to 10.
        game.GetHp(hp.transform).Set(95);
        Hit(cube, hp);
        Assert.Equal("10", Text("JumpCountText"));
        Assert.True(Logged("Sound: Get100"));
        // The FinishRun effect flies to FinishText's world point, its screen position at depth 10
        // through the main camera. The finish count goes from 0 to 1 only once the effect has
        // arrived and turned off, and the speed rises from 2.0 to 2.2.
        GameObject run = Find("FinishRun(Clone)");
        Assert.Equal("0", Text("FinishText"));
        Assert.True(WaitFor(() => !run.activeSelf));
        Vector3 target = Camera.main.ScreenToWorldPoint(Find("FinishText").transform.position + new Vector3(0, 0, 10));
        Assert.Equal(target, run.transform.position);
        Assert.Equal("1", Text("FinishText"));
        Assert.Equal("2.2", Text("SpeedText"));
        Assert.True(Logged("Sound: Get100End"));
    }

    [Fact]
    public void B7_GameOver_InTheDeathZone_StopsTheClock_SavesTheRecord_ShowsThePanels()
    {
        GameController game = Battle();
        game.OnPlayBtn();
        // The cube stays in physics and falls to game over, and the one finish lets the run set a
        // record.
        game.AddFinish(1);
        Assert.True(WaitFor(() => Logged("Sound: GameOver")));
        string time = Text("TimeText");
        Assert.NotEqual("00:00:00", time);
        Assert.False(Active("PlayPanel"));
        // The play panel returns about a second after game over and NewRecord a second after that.
        // The time text stays frozen meanwhile.
        Host.Wait(1.1f);
        Assert.True(Active("PlayPanel"));
        Assert.False(Active("NewRecord"));
        Host.Wait(1);
        Assert.True(Active("NewRecord"));
        Assert.Equal(time, Text("TimeText"));
        Assert.Equal("1", Text("RecordFinishText"));
        Assert.Equal(time, Text("RecordTimeText"));
        Assert.Equal(1, JsonUtility.FromJson<K_ClientData>(PlayerPrefs.GetString("ClientData")).playerData.recordFinish);
    }

    /// <summary>
    /// Plays one whole run: play, score the given finishes, then wait for game over to bring back
    /// the play panel.
    /// </summary>
    private static void PlayAndDie(GameController game, int finish)
    {
        game.OnPlayBtn();
        game.AddFinish(finish);
        Assert.True(WaitFor(() => Active("PlayPanel")));
    }

    [Fact]
    public void B8_Ranking_ShowsTheBestReportedScore()
    {
        GameController game = Battle();
        PlayAndDie(game, 1);
        PlayAndDie(game, 3);
        PlayAndDie(game, 2);
        // The runs score 1, 3 and 2, and the ranking shows 3, the best rather than the last.
        game.OnRankingBtn();
        Assert.Equal("  " + Bounce100.leaderboard_bounce100 + ": 3", Host.log.Last());
    }

    [Fact]
    public void B9_TheRecordAndTheTeachFlag_LastToTheNextLaunch()
    {
        // The record and the teach flag come back after Restart, so the new launch skips the
        // tutorial and shows the earlier record.
        PlayAndDie(Battle(), 2);
        string time = Text("RecordTimeText");
        Restart();
        Load("Battle");
        Host.Wait(1.1f);
        Assert.Equal("2", Text("RecordFinishText"));
        Assert.Equal(time, Text("RecordTimeText"));
        Assert.False(Active("TeachingLeft"));
        Assert.True(Active("PlayPanel"));
    }
}
