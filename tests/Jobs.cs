/*
 * Drives the game through Example: each test builds a scene with Example.Load, feeds input lines
 * to Example.Step and checks velocities, animator flags, clips, positions and the active scene.
 * The tests share static state (Host.objects, Input's held keys, SceneManager and
 * Application.quit), so each one begins by loading a scene, which clears the objects. The expected
 * numbers follow from the stub's fixed frame of 1/60 s and the bodies' mass of 1.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One short test a job of the game, through the scenes the example builds and its input lines.
public class Jobs
{
    /// <summary>
    /// This is the change in x velocity from one plain "right" frame, 1000/3600 ≈ 0.2778. Other
    /// moves are checked as multiples of it: -1.75 crawling left, 2 running.
    /// </summary>
    const float Push = 1000f / 60 / 60;

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Example.Step(line);
    }

    // Builds the level and runs its first frame, so that no key of an earlier test is still held.
    static GameObject Level()
    {
        Example.Load(1);
        Run("");
        return Example.Get("player");
    }

    static float PushX(GameObject player, string line)
    {
        // The change is measured rather than the velocity, because velocity carries over from
        // frame to frame.
        float before = player.GetComponent<Rigidbody2D>().velocity.x;
        Run(line);
        return player.GetComponent<Rigidbody2D>().velocity.x - before;
    }

    static bool Flag(GameObject player, string name) => player.GetComponent<Animator>().GetBool(name);

    /// <summary>
    /// Debug.Log and Gizmos.DrawLine both write to Console, so swapping Console.Out captures what
    /// they print.
    /// </summary>
    static string Printed(Action action)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    [Fact]
    public void ArrowsPushThePlayerWhileMoving()
    {
        GameObject player = Level();
        Assert.Equal(Push, PushX(player, "right"), 4);
        Assert.True(Flag(player, "Moving"));
        Assert.Equal(-Push, PushX(player, "left"), 4);
        // With no key held the velocity changes by exactly 0, and Moving goes false.
        Assert.Equal(0, PushX(player, ""));
        Assert.False(Flag(player, "Moving"));
    }

    [Fact]
    public void SpaceRunsWithTheLegsOnAndTheTorsoAloneCrawls()
    {
        GameObject player = Level();
        // At the start the legs and torso are apart from the player, so space adds nothing to a
        // plain push.
        Assert.Equal(Push, PushX(player, "right space"), 4);
        Run("touch player torso");
        Assert.Equal(-1.75f * Push, PushX(player, "left space"), 4);
        Run("touch player legs");
        Assert.Equal(2 * Push, PushX(player, "right space"), 4);
    }

    [Fact]
    public void UpJumpsOnlyWithTheLegsOnAndFromTheGround()
    {
        GameObject player = Level();
        // Touching the ground alone is not enough: up jumps only once the legs are back on.
        Run("touch player ground", "up");
        Assert.False(Flag(player, "isJumping"));
        Run("touch player legs", "up");
        Assert.True(Flag(player, "isJumping") && !Flag(player, "onground"));
        // The jump gives a y velocity of 1000/60 ≈ 16.67.
        Assert.Equal(1000f / 60, player.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.Equal("saltar", player.GetComponent<AudioSource>().clip.name);
        Run("");
        Assert.False(Flag(player, "isJumping"));
        // Nothing has touched the ground since the jump, so up does nothing.
        Run("up");
        Assert.False(Flag(player, "isJumping"));
    }

    [Fact]
    public void QTakesTheLegsOffBeforeTheTorsoAndNothingWithoutParts()
    {
        GameObject player = Level(), legs = Example.Get("legs"), torso = Example.Get("torso");
        // With no part on, q leaves the player's clip unset.
        Run("q");
        Assert.Null(player.GetComponent<AudioSource>().clip);
        Run("touch player legs", "touch player torso", "q");
        Assert.True(legs.activeSelf && legs.GetComponent<SpriteRenderer>().enabled && !torso.activeSelf);
        Assert.Equal(-5, legs.transform.position.x);
        Assert.Equal("sacarParte", player.GetComponent<AudioSource>().clip.name);
        Assert.Equal(200f / 60, player.GetComponent<Rigidbody2D>().velocity.y, 4);
        // The empty line releases q, so the next q counts as a new press in GetKeyDown, which
        // compares the current frame with the one before.
        Run("", "q");
        Assert.True(torso.activeSelf && torso.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(-6, torso.transform.position.x);
    }

    [Fact]
    public void TouchingAPartPutsItBack()
    {
        GameObject player = Level(), legs = Example.Get("legs"), torso = Example.Get("torso");
        // Putting a part back both deactivates the part's object and hides its sprite.
        Run("touch player legs");
        Assert.True(Flag(player, "canRun"));
        Assert.False(legs.activeSelf || legs.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("ponerParte", player.GetComponent<AudioSource>().clip.name);
        Run("touch player torso");
        Assert.True(Flag(player, "canGrab"));
        Assert.False(torso.activeSelf || torso.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ThePlayerRidesAPlatformUntilItLeaves()
    {
        Transform player = Level().transform, platform = Example.Get("platform").transform;
        Run("touch player platform");
        Assert.True(Flag(player.gameObject, "onground"));
        // The gap between the platform and the player, which must stay the same while the player
        // rides.
        float offset = platform.position.x - player.position.x;
        Run("");
        Assert.True(player.position.x > 0);
        Assert.Equal(offset, platform.position.x - player.position.x, 4);
        Run("leave player platform");
        float left = player.position.x;
        Run("");
        // After leave the player stays exactly where it was, no longer carried.
        Assert.Equal(left, player.position.x);
    }

    [Fact]
    public void MovingSoundsFollowTheBodyParts()
    {
        AudioSource audio = Level().GetComponent<AudioSource>();
        Run("right");
        // The head alone rolls with headRoll, the torso crawls with arrastrarse, and legs on
        // ground run with run; each loops only while a key moves the player.
        Assert.True(audio.clip.name == "headRoll" && audio.loop);
        Run("");
        Assert.False(audio.loop);
        Run("touch player torso", "left");
        Assert.True(audio.clip.name == "arrastrarse" && audio.loop);
        Run("touch player legs", "touch player ground", "right");
        Assert.True(audio.clip.name == "run" && audio.loop);
        Run("");
        Assert.False(audio.loop);
    }

    [Fact]
    public void TheBodyEndsTheLevelAndEscapeGoesBack()
    {
        Level();
        // The scene loads after the frame, and Level() then rebuilds scene 1 for the escape check.
        Run("touch player body");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Level();
        Run("escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EHoldsTheBoxOnlyWithTheTorsoAndLettingGoDropsIt()
    {
        Level();
        Transform box = Example.Get("box").transform, holder = Example.Get("boxHolder").transform;
        // Without the torso, e does not pick up the box.
        Run("e");
        Assert.Null(box.parent);
        Run("touch player torso", "e");
        Assert.Same(holder, box.parent);
        Assert.Equal(holder.position, box.position);
        Assert.True(box.GetComponent<Rigidbody2D>().isKinematic);
        // Releasing e in the next frame drops the box and makes its body move again.
        Run("");
        Assert.Null(box.parent);
        Assert.False(box.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void ThePlayersPushMakesTheBoxLightAndAnythingElseHeavy()
    {
        Level();
        Rigidbody2D box = Example.Get("box").GetComponent<Rigidbody2D>();
        // Touching the ground makes the box weigh 100, and touching the player's "push" child
        // brings it back to 1.
        Run("touch box ground");
        Assert.Equal(100, box.mass);
        Run("touch box push");
        Assert.Equal(1, box.mass);
    }

    [Fact]
    public void ThePlatformTurnsAtEachEndAndDrawsItsPath()
    {
        Assert.Contains("gizmo line (8.00, 0.00, 0.00) (12.00, 0.00, 0.00)", Printed(() => Level()));
        Transform platform = Example.Get("platform").transform;
        foreach (float end in new[] { 12f, 8f })
        {
            // At speed 2 the platform moves 2/60 = 1/30 per frame, so 4 units take 120 frames,
            // under the cap of 200. MoveTowards lands exactly on the end, so the exact != check
            // stops the loop.
            for (int i = 0; i < 200 && platform.position.x != end; i++)
                Run("");
            Run("");
            // One frame after reaching an end the platform is 1/30 back: 12 - 1/30 at pos2, 8 +
            // 1/30 at pos1.
            Assert.Equal(end + (end == 12 ? -1 : 1) / 30f, platform.position.x, 4);
        }
    }

    [Fact]
    public void TheCameraFollowsThePlayerAndKeepsItsZ()
    {
        GameObject player = Level();
        // The empty line gives the camera a frame to follow the player's new position.
        Run("right", "");
        Assert.True(player.transform.position.x > 0);
        Assert.Equal(player.transform.position + new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void LayersMoveByTheirFactorWithTheCameraAndOtherChildrenStay()
    {
        Level();
        Transform background = Example.Get("background").transform;
        Run("right", "");
        float camera = Camera.main.transform.position.x;
        Assert.True(camera > 0);
        // Each layer sits at the camera's x times its factor and is named by its child index,
        // while "sun" keeps its name and stays at 0.
        Assert.Equal(("Layer-0", camera * 0.5f), (background.GetChild(0).name, background.GetChild(0).position.x));
        Assert.Equal(("sun", 0f), (background.GetChild(1).name, background.GetChild(1).position.x));
        Assert.Equal(("Layer-2", camera * 0.25f), (background.GetChild(2).name, background.GetChild(2).position.x));
    }

    [Fact]
    public void TheMenuStartsQuitsAndGoesBack()
    {
        Example.Load(0);
        Run("EmpezarJuego");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Example.Load(2);
        Run("Volver");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Application.quit stays set for the rest of the run, but only Main's loop reads it, so
        // later tests still run.
        Assert.Contains("Salir", Printed(() => Run("CerrarJuego")));
        Assert.True(Application.quit);
    }

    [Fact]
    public void MusicaPlaysTheButtonSound()
    {
        Example.Load(0);
        Run("Musica");
        // The Musica button starts the menu's AudioSource.
        Assert.True(Example.Get("menu").GetComponent<AudioSource>().isPlaying);
    }
}
