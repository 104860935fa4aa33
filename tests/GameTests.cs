/*
 * Tests drive the cube-stacking game headlessly: each test builds the scene, feeds typed input
 * lines such as touches, clicks and waits through Game.Play, and checks both the static Global
 * state and the text the game writes to the console. The helpers layer on each other: Play sends
 * lines and returns all output so far, WaitFor advances time in 0.02 second frames until a
 * condition holds, and DropAt uses WaitFor to time a drop to a chosen drop point. Shared static
 * state, the console and the PlayerPrefs file are why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and plays it through the player loop with typed input.
public class GameTests
{
    /// <summary>
    /// Screen coordinates for the start, reset and login buttons and for an empty spot that drops a
    /// cube, going by how the tests use them.
    /// </summary>
    const string Start = "touch 240 520", Reset = "touch 240 400", Login = "touch 240 340", Drop = "touch 240 640";

    /// <summary>
    /// Collects everything written to the console during one test; it only grows, so tests count
    /// matches across the whole text or cut off an earlier prefix.
    /// </summary>
    StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this setup runs before every test.
    /// </summary>
    public GameTests()
    {
        // Removes the saved prefs so the stored high score starts empty, which the record checks
        // depend on.
        File.Delete("PlayerPrefs.txt");
        // Redirected before Build so that output from building the scene is captured too.
        Console.SetOut(output);
        Game.Build(false);
    }

    string Play(params string[] lines)
    {
        foreach (string line in lines)
            Game.Play(line);
        return output.ToString();
    }

    void WaitFor(Func<bool> done)
    {
        // Capped at 1000 frames, or 20 simulated seconds, so a condition that never comes true
        // fails the assertion below rather than looping forever.
        for (int frame = 0; frame < 1000 && !done(); frame++)
            Game.Play("wait 0.02");
        Assert.True(done());
    }

    // Touches empty space when the drop point is at index, then waits until the cube has landed.
    void DropAt(int index)
    {
        // Waits for the phase the tests see right after Start, with the moving drop point at the
        // wanted index, so the touch lands exactly there.
        WaitFor(() => Global.phase == 1 && Global.dropIndex == index);
        Play(Drop);
        // Returns once the phase leaves 2, whether the cube stacked (back to 1) or missed (3).
        WaitFor(() => Global.phase != 2);
    }

    void TouchTheCube()
    {
        // Lets the scene run briefly before the cube's position is read.
        Play("wait 0.1");
        // Turns the cube's height above the camera into a screen y, 400 pixels per unit around y
        // 400; a cube 0.5 above the camera gives a touch at y 600.
        Play("touch 240 " + (int)(400 + (GameObject.Find("Cube(Clone)").transform.position.y - Camera.main.transform.position.y) * 400));
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void TitleScreenSignsInOnADevice()
    {
        string shown = Play("wait 1");
        Assert.Contains("Banner: FadeIn", shown);
        Assert.Contains("StartButton: hidden\n", shown);
        Assert.Contains("[Play Games] Authenticate", shown);
        Assert.Contains("LoginButton: hidden\nLoggedInButtons: shown", shown);
        Assert.True(shown.IndexOf("StartButton: shown") > shown.IndexOf("StartButton: hidden"));
        Assert.NotNull(GameObject.Find("StartButton"));
        Assert.Equal(0, Find<GUIText>("ScoreText").color.a);
        Assert.InRange(Find<AudioSource>("MusicHandler").volume, 0.4f, 0.6f);
    }

    [Fact]
    public void InTheEditorSignInFailsAndTheLoginButtonRetries()
    {
        // Building again with true gives the case where sign-in fails.
        Game.Build(true);
        Play("wait 0.1", Login);
        string failed = "StatusText: \"Login failed.\\nPlease check your connection.\"";
        // Splitting on a string and subtracting one counts its matches: one failure at startup and
        // one after the login touch.
        Assert.Equal(2, output.ToString().Split(failed).Length - 1);
        Assert.Equal(2, output.ToString().Split("[Play Games] Authenticate").Length - 1);
        Assert.NotNull(GameObject.Find("StartButton"));
        Assert.Null(GameObject.Find("AchievementsButton"));
    }

    [Fact]
    public void StartButtonShowsTheInstructionsAndHidesTheMenu()
    {
        string shown = Play("wait 0.1", Start);
        Assert.Contains("StatusText: \"Tap anywhere to drop a cube\\n", shown);
        Assert.Contains("Banner: FadeOut", shown);
        Assert.Contains("Menu: hidden", shown);
        Assert.Contains("ScoreText: \"Cubes: 0\"", shown);
        Assert.Equal(1, Global.phase);
    }

    [Fact]
    public void DropIndicatorsFollowTheDropPointAndSpeedRisesWithTheStack()
    {
        Play("wait 0.1");
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(0, Find<SpriteRenderer>("Drop" + i).color.a));
        Play(Start, "wait 0.3");
        int index = Global.dropIndex;
        Play("wait 0.02");
        for (int i = 0; i < 9; i++)
        {
            // The current drop point shows green, its two neighbours a dim green and every other
            // one black.
            Color expected = i == index ? Color.green : Math.Abs(i - index) == 1 ? new Color(0, 0.2f, 0, 1) : Color.black;
            Assert.Equal(expected, Find<SpriteRenderer>("Drop" + i).color);
        }
        // After four cubes on the stack, with one more frame to update, the speed reads 3.
        for (int cubes = 0; cubes < 4; cubes++)
            DropAt(4);
        Play("wait 0.02");
        Assert.Equal(3, Global.speed);
    }

    [Fact]
    public void TouchesAndClicksDropCubesThatStackWhileTheCameraRises()
    {
        Color sky = Camera.main.backgroundColor;
        Play("wait 0.1", Start);
        DropAt(4);
        Assert.Contains("Cube(Clone): made at (0, 0.85)", output.ToString());
        Assert.Contains("ScoreText: \"Cubes: 1\"", output.ToString());
        // Index 3 is one step left of index 4, which gives the x of -0.125 checked below against
        // the 0 of the first cube.
        WaitFor(() => Global.dropIndex == 3);
        Play("click 240 640");
        WaitFor(() => Global.phase == 1);
        Assert.Contains("Cube(Clone): made at (-0.125, ", output.ToString());
        Assert.Contains("ScoreText: \"Cubes: 2\"", output.ToString());
        Play("wait 1");
        Assert.InRange(Camera.main.transform.position.y, 0.3f, 0.5f);
        Assert.NotEqual(sky, Camera.main.backgroundColor);
        Assert.Contains("Cloud(Clone): sprite cloud", output.ToString());
        Assert.All(GameObject.FindGameObjectsWithTag("Used"), c => Assert.InRange(c.GetComponent<SpriteRenderer>().color.r, 0.2f, 1));
    }

    [Fact]
    public void ADropWhileACubeFallsIsIgnored()
    {
        Play("wait 0.1", Start, Drop, Drop, "wait 1");
        // Skip(1) leaves one piece per match, so exactly one cube was made despite the second
        // drop.
        Assert.Single(output.ToString().Split("Cube(Clone): made").Skip(1));
    }

    [Fact]
    public void LandingOnTheSameDropPointExtendsThePerfectChain()
    {
        Play("wait 0.1", Start);
        DropAt(4);
        DropAt(4);
        Assert.Contains("Cube(Clone): plays pop", output.ToString());
        Assert.Contains("ComboText: \"Perfect! x1\"", output.ToString());
        GUIText combo = Find<GUIText>("ComboText");
        Assert.InRange(combo.color.r, 0.3f, 1);
        Play("wait 0.2");
        Assert.InRange(combo.color.a, 0.7f, 0.9f);
        Assert.InRange(combo.fontSize, 40, 55);
        DropAt(5);
        Assert.Contains("Cube(Clone): plays hit", output.ToString());
        Assert.Equal(0, Global.comboCounter);
        Assert.Equal(1, Global.bestCombo);
    }

    [Fact]
    public void MissingTheStackEndsTheGameAndTheRecordIsKeptOnlyWhenBeaten()
    {
        Play("wait 0.1", Start);
        DropAt(4);
        DropAt(4);
        // Index 6 is two steps from the stack at 4, so this cube misses and the game ends with 2
        // cubes.
        DropAt(6);
        string shown = output.ToString();
        Assert.Equal(3, Global.phase);
        Assert.Contains("Cube(Clone): plays lose\nResetButton: FadeIn\nFace: sprite loseFace", shown);
        // Highest Stack shows the old record of 0 at this point; the new record of 2 is then
        // saved.
        Assert.Contains("ScoreText: \"Cubes: 2\\nHighest Stack: 0\\nLongest Perfect Chain: 1\"", shown);
        Assert.Contains("[Play Games] ReportScore 2 LEADERBOARD_ID_HIGHEST_STACK", shown);
        Assert.Contains("[Play Games] ReportScore 1 LEADERBOARD_ID_BEST_COMBO", shown);
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
        Assert.All(GameObject.FindGameObjectsWithTag("Used"), c => Assert.False(c.GetComponent<Rigidbody2D>().isKinematic));
        Assert.Equal(0, Find<AudioSource>("MusicHandler").volume);

        // The three second wait lets the return to the title finish before Start is touched.
        Play(Reset, "wait 3", Start);
        DropAt(4);
        DropAt(6);
        Assert.Contains("ScoreText: \"Cubes: 1\\nHighest Stack: 2\\nLongest Perfect Chain: 1\"", output.ToString());
        // A game of 1 cube does not beat 2, so the record is unchanged.
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));

        // A longer perfect chain is kept though the stack is no higher.
        Play(Reset, "wait 3", Start);
        DropAt(4); DropAt(5); DropAt(6); DropAt(4);
        Play(Reset, "wait 3", Start);
        DropAt(4); DropAt(4); DropAt(4); DropAt(6);
        Play(Reset, "wait 3");
        // The record rises to 3, and bestCombo becomes 2 from the second round's two perfect
        // landings.
        Assert.Equal(3, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal(2, Global.bestCombo);
    }

    [Fact]
    public void ResetButtonReturnsToTheTitleAndEverySecondGameOverShowsAnAd()
    {
        Play("wait 0.1", Start);
        DropAt(4);
        DropAt(6);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("BackgroundObjects"));
        Assert.DoesNotContain("AdBuddiz", output.ToString());
        string before = output.ToString();
        // Only the output written since the reset is checked.
        string shown = Play(Reset, "wait 3").Substring(before.Length);
        Assert.Equal("", Find<GUIText>("StatusText").text);
        Assert.Contains("ResetButton: FadeOut", shown);
        Assert.Contains("Menu: shown", shown);
        Assert.Contains("Banner: FadeIn", shown);
        Assert.Contains("MusicHandler: plays track", shown);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BackgroundObjects"));
        Assert.InRange(Camera.main.transform.position.y, -0.01f, 0.01f);

        Play(Start);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Used").Concat(GameObject.FindGameObjectsWithTag("Cube")));
        DropAt(4);
        DropAt(6);
        Play("wait 0.02");
        // Two games have ended but only one ad was shown.
        Assert.Single(output.ToString().Split("AdBuddiz: ad shown").Skip(1));
    }

    [Fact]
    public void ATallPerfectStackUnlocksAchievementsShownWithTheLeaderboards()
    {
        Play("wait 0.1", Start);
        // Fifty cubes on one drop point give a stack of 50 and a perfect chain of 49, since the
        // first cube has nothing to match.
        for (int cubes = 0; cubes < 50; cubes++)
            DropAt(4);
        Assert.Equal(5, Global.speed);
        DropAt(6);
        // The two touches after the title returns open the achievements and the leaderboards.
        Play(Reset, "wait 5", "touch 120 240", "touch 360 240");
        Assert.Contains("Achievements unlocked: ACHIEVEMENT_ID_COMBO_25, ACHIEVEMENT_ID_HEIGHT_50", output.ToString());
        Assert.Contains("Leaderboard LEADERBOARD_ID_HIGHEST_STACK: 50", output.ToString());
        Assert.Contains("Leaderboard LEADERBOARD_ID_BEST_COMBO: 49", output.ToString());
    }

    [Fact]
    public void TappingACubeWithAQuestionMarkTypesAComment()
    {
        // A chance of 100 here and of 0 in the next test fixes whether the dropped cube offers a
        // comment.
        Game.cube.GetComponent<CommentAvailableScript>().chance = 100;
        Play("wait 0.1", Start);
        DropAt(4);
        TouchTheCube();
        Assert.Contains("CommentBox: shown\nCommentText: shown\nFace: sprite loseFace", output.ToString());
        string[] comments = Find<CommentText>("CommentText").comments;
        Play("wait 3");
        // Any one of the cube's comments being typed out passes.
        Assert.Contains(comments, c => output.ToString().Contains("CommentText: \"" + c + "\""));
        Assert.Contains("CommentText: hidden\nCommentBox: hidden", output.ToString());
    }

    [Fact]
    public void TappingAPlainCubeDropsACube()
    {
        Game.cube.GetComponent<CommentAvailableScript>().chance = 0;
        Play("wait 0.1", Start);
        DropAt(4);
        TouchTheCube();
        Assert.Equal(2, output.ToString().Split("Cube(Clone): made").Length - 1);
    }

    [Fact]
    public void BackQuits()
    {
        Play("wait 0.1", "back");
        // The back input sets the engine's quit flag.
        Assert.True(Engine.quit);
    }
}
