/*
 * Drives the example through Program.Play as the console host would and checks the reports it
 * returns, with a few fields read directly or by reflection. Each test begins with Program.Load,
 * which rebuilds the scene, since the engine's objects and Program's fields are static and outlive
 * each test.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, as the stand-in engine's state is shared.
public class Tests
{
    /// <summary>
    /// Plays each line in turn and returns only the last line's report.
    /// </summary>
    static string Play(params string[] lines) => lines.Aggregate("", (_, line) => Program.Play(line));

    [Fact]
    public void Start()
    {
        Program.Load(0);
        StartScript start = Program.start;
        Play("start");
        Assert.True(!start.gameObject.activeSelf && !start.exit.activeSelf && start.slider.activeSelf);
    }

    [Fact]
    public void LoadingShowsProgressUpToAHundredBeforeTheMaze()
    {
        Program.Load(0);
        Assert.Equal("menu: loading '25%'", Play("start", "wait 2"));
        Assert.Equal("menu: loading '100%'", Play("wait 3"));
        Assert.Equal(1f, Program.start.slider.GetComponent<UnityEngine.UI.Slider>().value);
        Assert.StartsWith("maze", Play("wait 1"));
    }

    [Fact]
    public void Exit()
    {
        Program.Load(0);
        Play("exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WalkPassesAnUntaggedColliderAndStopsShortOfAWall()
    {
        Program.Load(1);
        Animator animator = Program.player.animator;
        // An untagged box spanning z 0.7 to 1.7 on the player's path; the walk passes through it
        // and stops only short of the Wall at z 4.5.
        new GameObject { transform = { position = new Vector3(0f, 0f, 1.2f) } }.AddComponent<Collider>().size = new Vector3(1f, 2f, 1f);
        Assert.StartsWith("maze: x 0.0 z 2.0", Play("w 10"));
        Assert.False(animator.GetBool("Static_b"));
        Assert.Equal(1f, animator.GetFloat("Speed_f"));
        Assert.StartsWith("maze: x 0.0 z 3.6", Play("up 20"));
        Assert.True(animator.GetBool("Static_b"));
    }

    [Fact]
    public void TurnEndsOnTheNewFacingAndWalkingGoesThatWay()
    {
        Program.Load(1);
        // After d and eight waiting frames the turn is partway, at 43; nine frames more land it
        // exactly on 90, so w then moves along x.
        Assert.Contains("facing 43 ", Play("d", "wait 8"));
        Play("wait 9");
        Assert.Equal(90f, Program.player.transform.rotation.eulerAngles.y);
        Assert.StartsWith("maze: x 1.0 z 0.0 facing 90", Play("w 5"));
        Assert.Contains("facing 0 ", Play("left", "wait 8", "a", "wait 20"));
        Assert.Contains("facing 180 ", Play("s", "wait 20"));
    }

    [Fact]
    public void Timer()
    {
        Program.Load(1);
        // 6285 frames of 0.02 s are 125.7 s, shown as 02:05.
        Assert.EndsWith("timer '02:05' win ''", Play("wait 6285"));
    }

    [Fact]
    public void FinishStopsTheTimerAndLoadsTheMenuFiveSecondsLater()
    {
        Program.Load(1);
        PlayerMovement player = Program.player;
        Play("wait 110");
        player.transform.position = new Vector3(0f, 0f, player.walls.transform.position.z + 2.9f);
        Play("w 1");
        Assert.False(player.animator.GetBool("Static_b"));
        Play("w 1");
        Assert.True(player.animator.GetBool("Static_b"));
        // After 110 + 2 frames, about 2.24 s, the player has finished; 249 frames later the timer
        // still reads 00:02, matching the win text.
        Assert.EndsWith("timer '00:02' win 'You Completed in 00:02'", Play("wait 249"));
        Assert.EndsWith("'100%'", Play("wait 6", "start", "wait 5"));
    }

    [Fact]
    public void SkyboxFadesFromEachTargetToANewRandomOne()
    {
        Program.Load(1);
        skybox sky = Engine.objects[0].GetComponent<skybox>();
        Color target = default;
        // Starting at -125 lets the first target change, due at frame 0, pass the same 125-frame
        // (2.5 s) spacing check as the later ones.
        int last = -125;
        for (int i = 0; i < 300; i++)
        {
            Play("wait 1");
            Color from = Field(sky, "currentColor"), to = Field(sky, "targetColor"), now = RenderSettings.skybox.GetColor("_GroundColor");
            if (to != target)
            {
                Assert.True(from == target && to.a == 1f && i - last == 125);
                (target, last) = (to, i);
            }
            Assert.True(Between(now.r, from.r, to.r) && Between(now.g, from.g, to.g) && Between(now.b, from.b, to.b) && Between(now.a, from.a, to.a));
        }
        Assert.Equal(250, last);
    }

    /// <summary>
    /// The product is at most zero only when value lies between the two ends, in either order, give
    /// or take the small tolerance.
    /// </summary>
    static bool Between(float value, float from, float to) => (value - from) * (value - to) <= 1e-6f;

    static Color Field(skybox sky, string name) => (Color)typeof(skybox).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sky);
}
