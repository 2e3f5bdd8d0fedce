/*
 * Drives the game through a Player that runs one text line at a time, building scenes and objects,
 * setting fields, advancing frames and simulating GUI clicks, triggers, hits and mouse looks, then
 * checks what it prints and the state it leaves. Every test starts by resetting all public static
 * fields of GlobalVars and capturing Console output in a StringWriter, and Dispose gives the
 * console back. Play clears that capture before each batch, so its result holds only that batch's
 * output. Tests run one at a time because they share these statics and the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the game, typed into the player as a user would, then the rules that
/// the jobs rest on.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Builds the Menu scene with MenuObject and its Menu component, binding five textures by name.
    /// Tests append it after Main so that a later return to the menu has a Menu scene to load, and
    /// check for MenuObject to see that it loaded.
    /// </summary>
    private const string Menu = @"
scene Menu
object MenuObject
add MenuObject Menu
set MenuObject.Menu.backgr background
set MenuObject.Menu.help help
set MenuObject.Menu.about about
set MenuObject.Menu.credits credits
set MenuObject.Menu.back back
end";

    /// <summary>
    /// Has no scene line of its own, so it is pasted straight after a "scene" line. It gives the
    /// click and look tests an object called Camera with a Camera component.
    /// </summary>
    private const string Camera = @"
object Camera MainCamera
add Camera Camera";

    /// <summary>
    /// The reset test lists an expected spot for each piece by its index here, so reordering this
    /// array breaks that test.
    /// </summary>
    private static readonly string[] Pieces = { "SHChrome", "SHWord", "SHRam", "SHCpu", "SHMotherboard", "SHPhotoshop", "SHDVD", "SHPaint" };

    /// <summary>
    /// Each entry begins with a newline, so the text can follow any script line. For i = 1 it adds
    /// "\nobject pillarBall1\nadd pillarBall1 Renderer".
    /// </summary>
    private static readonly string Balls = string.Concat(Enumerable.Range(1, 8).Select(i => $"\nobject pillarBall{i}\nadd pillarBall{i} Renderer"));

    /// <summary>
    /// The main level up to its end line: the checkpoint keeper, the hero with its HUD and
    /// firework, and the pillar puzzle.
    /// </summary>
    private static readonly string Main = @"
scene Main
object Vars
add Vars GlobalVars
set Vars.GlobalVars.CheckPoint -1
object TuxHero Hero
add TuxHero Actions AudioSource
set TuxHero.AudioSource.clip music
set TuxHero.Actions.pageTexture page
set TuxHero.Actions.soundONTexture soundOn
set TuxHero.Actions.soundOFFTexture soundOff
set TuxHero.Actions.menuTexture menu
set TuxHero.Actions.Firework Firework
set TuxHero.Actions.FireworkSound bang
object Firework" + string.Concat(Pieces.Select(p => "\nobject " + p)) + Balls;

    /// <summary>
    /// Kept so Dispose can put the real console back after the test.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// One buffer serves the whole test; Play empties it before each batch rather than making a new
    /// one.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// xUnit makes a new instance of this class for each test, so each test gets its own Player,
    /// but the GlobalVars statics are shared and are reset by hand below.
    /// </summary>
    private readonly Player player = new Player();

    public GameTests()
    {
        // Sets each public static field to Activator.CreateInstance of its type, which gives 0 or
        // false for the int and bool fields the tests read. Without this, values such as cp, dead
        // or the page flags would carry over from the previous test.
        foreach (FieldInfo field in typeof(GlobalVars).GetFields(BindingFlags.Static | BindingFlags.Public))
        {
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        }
        // Must come after the reset loop, which would leave music at 0. The HUD test treats 1 as
        // music on and -1 as off.
        GlobalVars.music = 1;
        // Redirected only after the reset, so everything the player prints during the test lands
        // in output.
        Console.SetOut(this.output);
    }

    public void Dispose()
    {
        Console.SetOut(this.console);
    }

    /// <summary>
    /// Splits on '\n' only, so the leading newline of the script constants reaches Run as an empty
    /// line. The result is only what these lines printed. For example, Play("frames 1") returns the
    /// text of that single frame.
    /// </summary>
    private string Play(string lines)
    {
        this.output.GetStringBuilder().Clear();
        foreach (string line in lines.Split('\n'))
        {
            this.player.Run(line);
        }
        return this.output.ToString();
    }

    /// <summary>
    /// Checks done() before every frame, so no frame runs if it already holds. It stops after
    /// 100000 frames without failing and leaves the caller's assertions to catch a condition that
    /// never came true. It returns the output of all frames joined together.
    /// </summary>
    private string PlayUntil(Func<bool> done)
    {
        string heard = "";
        for (int frame = 0; frame < 100000 && !done(); frame++)
        {
            heard += this.Play("frames 1");
        }
        return heard;
    }

    private static Transform At(string name)
    {
        return GameObject.Find(name).transform;
    }

    /// <summary>
    /// Checks the spot and that the object stands upright with that heading.
    /// </summary>
    private static void AssertAt(string name, double x, double y, double z, double heading)
    {
        Transform t = At(name);
        Vector3 turn = t.rotation.eulerAngles;
        // Positions are floats widened to double, so 67.1f arrives as 67.0999984 and only matches
        // after the rounding below.
        double[] actual = { t.position.x, t.position.y, t.position.z, turn.x, turn.y, turn.z };
        // Rounds all six values to two places, then takes the three angles modulo 360. The
        // positions use double.MaxValue as modulus, which leaves them unchanged. For example, a
        // heading of 359.996 rounds to 360.00 and becomes 0. Pitch and roll must then be exactly
        // 0.
        Assert.Equal(new[] { x, y, z, 0, heading, 0 }, actual.Select((v, i) => Math.Round(v, 2) % (i < 3 ? double.MaxValue : 360)));
    }

    private static Color ColorOf(string name)
    {
        // Reads the colour through the Renderer's material, the same path the puzzle and reset
        // tests use to paint and check the pillar balls.
        return GameObject.Find(name).GetComponent<Renderer>().material.color;
    }

    [Fact]
    public void MenuShowsEachPageWithABackButtonStartsAndQuits()
    {
        // The Main scene here holds only Level, so pressing start later has a scene to switch to
        // and Level shows that it loaded.
        this.Play(Menu + "\nscene Main\nobject Level\nend\nframes 1");
        // Pairs each menu label with the texture its page must show.
        foreach (var (label, texture) in new[] { ("Βοήθεια", "help"), ("Σχετικά", "about"), ("Πηγές", "credits") })
        {
            string screen = this.Play("gui " + label + "\nscreen");
            // The page fills 1280 by 720, and the back button is 50 pixels square in the
            // bottom-right corner: 1280 - 50 = 1230 and 720 - 50 = 670. Nothing else may be drawn.
            Assert.Equal($"texture {texture} (0.00, 0.00, 1280.00, 720.00)\nbutton back (1230.00, 670.00, 50.00, 50.00)\n", screen);
            Assert.Contains("button Έναρξη", this.Play("gui back\nscreen"));
        }
        Assert.Contains("Application quits", this.Play("gui Έξοδος"));
        this.Play("gui Έναρξη");
        // Starting must remove the menu object, not just hide its buttons.
        Assert.Null(GameObject.Find("MenuObject"));
        Assert.NotNull(GameObject.Find("Level"));
    }

    [Fact]
    public void HeroStartsAtTheSpawnAndRespawnsAtTheFurthestCheckpoint()
    {
        this.Play(Main + @"
object Zone2
add Zone2 ZoneCheckPoint
set Zone2.ZoneCheckPoint.Zone 2
object Zone3
add Zone3 ZoneCheckPoint
set Zone3.ZoneCheckPoint.Zone 3
object Stranger
end
frames 1");
        // Main sets CheckPoint to -1, and after the first frame the hero is expected at the spawn
        // spot with cp still 0.
        AssertAt("TuxHero", 157, 68, 151, 255);
        Assert.Equal(0, GlobalVars.cp);
        // Only the Hero may move the checkpoint; a stranger entering zone 3 leaves cp at 0.
        this.Play("enter Stranger Zone3");
        Assert.Equal(0, GlobalVars.cp);
        // Zone 3 is entered before zone 2, and cp must stay 3, so a lower zone never lowers the
        // checkpoint.
        this.Play("enter TuxHero Zone3\nenter TuxHero Zone2");
        Assert.Equal(3, GlobalVars.cp);
        GlobalVars.dead = true;
        this.Play("frames 1");
        // One frame with dead set sends the hero to checkpoint 3's spot and clears dead.
        AssertAt("TuxHero", 61, 67.1, 136, 63);
        Assert.False(GlobalVars.dead);
    }

    [Theory]
    [InlineData(0, 58, 81, 30, 353)]
    [InlineData(1, 16.5, 80, 69, 239)]
    [InlineData(2, 50, 67.1, 85, 323)]
    [InlineData(4, 85, 59, 300, 85)]
    [InlineData(5, 100, 68, 75, 180)]
    [InlineData(6, 119, 68, 37, 142)]
    [InlineData(7, 174, 68, 77, 357)]
    [InlineData(8, 157, 68, 151, 255)]
    public void EachCheckpointHasItsSpotAndAnUnknownOneLeavesTheHero(int checkpoint, double x, double y, double z, double heading)
    {
        // The first frame puts the hero at the spawn spot before cp is forced, so each row starts
        // from the same place.
        this.Play(Main + "\nend\nframes 1");
        GlobalVars.cp = checkpoint;
        GlobalVars.dead = true;
        this.Play("frames 1");
        AssertAt("TuxHero", x, y, z, heading);
    }

    [Fact]
    public void HazardsKillTheHeroAfterTheirDelays()
    {
        this.Play(@"
scene Main
object TuxHero Hero
object Stranger
object DeadZone
add DeadZone Dead
object Water
add Water DeadInWater AudioSource
set Water.DeadInWater.clip splash
object Wall
add Wall CheckHitByMovingWall AudioSource
set Wall.CheckHitByMovingWall.hit crash
end
enter Stranger DeadZone
enter TuxHero DeadZone
frames 49");
        Assert.False(GlobalVars.dead);
        this.Play("frames 1");
        Assert.True(GlobalVars.dead);
        GlobalVars.dead = false;
        // Water plays its splash at once but takes 100 frames to kill: 99 here, then 1 more.
        Assert.Contains("Water plays splash", this.Play("enter TuxHero Water\nframes 99"));
        Assert.False(GlobalVars.dead);
        this.Play("frames 1");
        Assert.True(GlobalVars.dead);
        // Entering water while already dead is expected to play no splash.
        Assert.DoesNotContain("splash", this.Play("enter TuxHero Water"));
        GlobalVars.dead = false;
        // A wall hit on anything but the hero must print nothing and kill no one. The hero's hit
        // plays the crash and kills on the same line.
        Assert.Equal("", this.Play("hit Stranger Wall"));
        Assert.False(GlobalVars.dead);
        Assert.Contains("Wall plays crash", this.Play("hit TuxHero Wall"));
        Assert.True(GlobalVars.dead);
    }

    [Fact]
    public void HudShowsFoundPagesTogglesTheMusicAndGoesToTheMenu()
    {
        // The Menu script follows Main so that the HUD's menu button has a scene to load.
        this.Play(Main + "\nend" + Menu + "\nframes 1");
        GlobalVars.page2Found = true;
        GlobalVars.page4Found = true;
        // Keeps every drawn page icon. With pages 2 and 4 found, exactly two icons are expected,
        // at y 80 and 220, and none for the unfound pages 1 and 3.
        string pages = string.Concat(this.Play("frames 1\nscreen").Split('\n').Where(l => l.StartsWith("texture page")));
        Assert.Equal("texture page (10.00, 80.00, 80.00, 60.00)texture page (10.00, 220.00, 80.00, 60.00)", pages);
        // While music is on, the HUD offers the soundOn button. Pressing it stops the music and
        // sets music to -1, and soundOff reverses both.
        Assert.Contains("TuxHero stops music", this.Play("gui soundOn"));
        Assert.Equal(-1, GlobalVars.music);
        Assert.Contains("TuxHero plays music", this.Play("gui soundOff"));
        Assert.Equal(1, GlobalVars.music);
        this.Play("gui menu");
        Assert.NotNull(GameObject.Find("MenuObject"));
    }

    [Fact]
    public void ResetRespawnsAndAtCheckpointSixResetsThePillarPuzzle()
    {
        this.Play(Main + "\nend\nframes 1");
        Quaternion turned = Quaternion.identity;
        // The eulerAngles setter with only y = 90 gives a pure turn of heading 90, which the reset
        // must undo.
        turned.eulerAngles = new Vector3(0f, 90f, 0f);
        foreach (string piece in Pieces)
        {
            At(piece).position = new Vector3(1f, 2f, 3f);
            At(piece).rotation = turned;
        }
        GameObject.Find("pillarBall1").GetComponent<Renderer>().material.color = Color.red;
        GlobalVars.cp = 3;
        GlobalVars.CurrentPillarBall = 1;
        // At checkpoint 3 the reset only respawns the hero. The red ball and CurrentPillarBall = 1
        // must survive it.
        this.Play("gui Επαναφορά\nframes 1");
        AssertAt("TuxHero", 61, 67.1, 136, 63);
        Assert.Equal(Color.red, ColorOf("pillarBall1"));
        Assert.Equal(1, GlobalVars.CurrentPillarBall);
        GlobalVars.cp = 6;
        GlobalVars.CorrectPillarBall = 1;
        this.Play("gui Επαναφορά\nframes 1");
        AssertAt("TuxHero", 119, 68, 37, 142);
        Assert.All(Enumerable.Range(1, 8), i => Assert.Equal(Color.white, ColorOf("pillarBall" + i)));
        // Checks both counters through their sum, which is 0 once both are cleared.
        Assert.Equal(0, GlobalVars.CurrentPillarBall + GlobalVars.CorrectPillarBall);
        // Each pair is the x and z of the piece at the same index in Pieces; all share y 67.4 and
        // heading 0.
        double[][] spots = { new[] { 159, 28.0 }, new[] { 154, 28.0 }, new[] { 154, 33.0 }, new[] { 157, 25.0 }, new[] { 159, 34.0 }, new[] { 162, 31.0 }, new[] { 150, 26.0 }, new[] { 149, 33.0 } };
        for (int i = 0; i < 8; i++)
        {
            AssertAt(Pieces[i], spots[i][0], 67.4, spots[i][1], 0);
        }
    }

    [Fact]
    public void PagesAreFoundByClicksAndTheBookOpensAndCloses()
    {
        // The camera has no coordinates, and the four pages sit 10 units off it to the right,
        // left, up and down, so each click names one page.
        this.Play(@"
scene Main" + Camera + @"
object Book 0 0 -10
add Book Book AudioSource
set Book.Book.aTexture bookPage
set Book.Book.clip leaf
object page1 10 0 0
object page2 -10 0 0
object page3 0 10 0
object page4 0 -10 0
end
click page3");
        // The values are in page order 1 to 4: only the clicked page3 counts as found.
        Assert.Equal(new[] { false, false, true, false }, new[] { GlobalVars.page1Found, GlobalVars.page2Found, GlobalVars.page3Found, GlobalVars.page4Found });
        this.Play("click page1\nclick page2\nclick page4");
        Assert.True(GlobalVars.page1Found && GlobalVars.page2Found && GlobalVars.page4Found);
        Assert.Contains("Book plays leaf", this.Play("click Book"));
        // The 800 by 600 page is centred on a 1280 by 720 screen: (1280 - 800) / 2 = 240 and (720
        // - 600) / 2 = 60.
        Assert.Equal("texture bookPage (240.00, 60.00, 800.00, 600.00)\nbutton Κλείσιμο (670.00, 605.00, 90.00, 30.00)\n", this.Play("screen"));
        Assert.Equal("", this.Play("gui Κλείσιμο\nscreen"));
        Book book = GameObject.Find("Book").GetComponent<Book>();
        book.aTexture = null;
        book.display = true;
        // With no texture, the frame and the screen dump together print only the error line, so
        // nothing is drawn.
        Assert.Equal("Error: Assign a Texture in the inspector.\n", this.Play("frames 1\nscreen"));
    }

    [Fact]
    public void ButtonCodeUpTwoDownThreeLaunchesTheBall()
    {
        // For row Up or Down and i from 1 to 3, this makes e.g. ButtonUp1 at (-2, 2, -0.45) and
        // ButtonDown3 at (2, -2, -0.45). StartButton launches Ball and plays the Particles
        // animation.
        this.Play(@"
scene Main
object Camera MainCamera 0 0 -10
add Camera Camera" + string.Concat(from row in new[] { "Up", "Down" } from i in new[] { 1, 2, 3 }
            select $"\nobject Button{row}{i} {2 * i - 4} {(row == "Up" ? 2 : -2)} -0.45\nadd Button{row}{i} ButtonPressed AudioSource") + @"
object StartButton 0 0 -0.45
add StartButton StartButton AudioSource
set StartButton.StartButton.whatToMove Ball
set StartButton.StartButton.particle Particles
set StartButton.StartButton.force 100
set StartButton.StartButton.clip buzz
set StartButton.StartButton.clipSwoosh swoosh
object Ball 10 0 10
add Ball Rigidbody
object Particles 20 0 10
add Particles Animation
set Particles.Animation.clip sparkle
end
click ButtonUp1
click ButtonUp2");
        // After clicking Up1 and then Up2, only Up2 stays pushed 0.1 along z. Up1 is back at
        // -0.45.
        Assert.Equal(new[] { -0.45f, -0.35f, -0.45f }, new[] { 1, 2, 3 }.Select(i => (float)Math.Round(At("ButtonUp" + i).localPosition.z, 2)));
        // With only two up presses, start must buzz and leave the ball still and the particles
        // unplayed.
        string plain = this.Play("click StartButton\nshow Ball\nshow Particles");
        Assert.Contains("StartButton plays buzz", plain);
        Assert.DoesNotContain("swoosh", plain);
        Assert.Contains("velocity (0.00, 0.00, 0.00)", plain);
        Assert.Contains("animation none", plain);
        this.Play("click ButtonDown3");
        // Reads the two counters as one number, so 23 means two up presses and three down presses.
        Assert.Equal(2 * 10 + 3, GlobalVars.buttonUp * 10 + GlobalVars.buttonDown);
        string launched = this.Play("click StartButton\nshow Ball\nshow Particles");
        Assert.Contains("StartButton plays swoosh", launched);
        Assert.Contains("velocity (2.00, 0.00, 0.00)", launched);
        Assert.Contains("animation sparkle", launched);
    }

    [Fact]
    public void TheBallKnocksTheLeverOnceAndOpensTheCave()
    {
        this.Play(@"
scene Main
object TuxHero Hero
object Stranger
object Ball
add Ball BallScript
object Lever
object Rock
object Entrance
add Entrance CaveEntrance
end
hit TuxHero Entrance
hit Ball Rock");
        AssertAt("TuxHero", 0, 0, 0, 0);
        // Hitting the rock gives it no Rigidbody and does not open the cave; only the lever
        // counts.
        Assert.Null(GameObject.Find("Rock").GetComponent<Rigidbody>());
        Assert.False(GlobalVars.caveEnter);
        this.Play("hit Ball Lever");
        Assert.Equal(0.01f, GameObject.Find("Lever").GetComponent<Rigidbody>().mass);
        Assert.True(GlobalVars.caveEnter);
        GlobalVars.caveEnter = false;
        // The lever works once: with caveEnter cleared, a second hit leaves it false.
        this.Play("hit Ball Lever");
        Assert.False(GlobalVars.caveEnter);
        GlobalVars.caveEnter = true;
        this.Play("hit Stranger Entrance\nhit TuxHero Entrance");
        AssertAt("Stranger", 0, 0, 0, 0);
        // Once the cave is open, only the hero is moved, to the same spot as checkpoint 4.
        AssertAt("TuxHero", 85, 59, 300, 85);
    }

    [Fact]
    public void TheCaveMonsterWalksWithTheFourPagesAndThrowsTheStone()
    {
        this.Play(@"
scene Main
object TuxHero Hero 0 5 0
object Monster 0 0 10
add Monster MonsterInsideCaveActions Animation AudioSource
set Monster.MonsterInsideCaveActions.stone Stone
set Monster.MonsterInsideCaveActions.clip rumble
object Stone 0 0 20
object Goal 10 0 10
object CaveTrigger
add CaveTrigger MonsterMoveToHeroCave
set CaveTrigger.MonsterMoveToHeroCave.target Monster
set CaveTrigger.MonsterMoveToHeroCave.lookAtTarget TuxHero
set CaveTrigger.MonsterMoveToHeroCave.goToTarget Goal
object caveExitDestroyer
object Exit
add Exit CaveExit
end
stay TuxHero CaveTrigger");
        // The hero is at (0, 5, 0) and the monster at (0, 0, 10), so facing the hero means looking
        // along -z, heading 180.
        AssertAt("Monster", 0, 0, 10, 180);
        GlobalVars.page1Found = GlobalVars.page2Found = GlobalVars.page3Found = true;
        this.Play("enter TuxHero CaveTrigger");
        // Three pages are not enough: the monster's action stays 0.
        Assert.Equal(0, GlobalVars.MonsterInsideCaveAction);
        GlobalVars.page4Found = true;
        Assert.Contains("animation walk", this.Play("enter TuxHero CaveTrigger\nstay TuxHero CaveTrigger\nshow Monster"));
        Assert.Equal(1, GlobalVars.MonsterInsideCaveAction);
        Assert.False(GlobalVars.page1Found || GlobalVars.page2Found || GlobalVars.page3Found || GlobalVars.page4Found);
        // Once all four pages are found, one stay moves the monster 0.04 toward Goal at (10, 0,
        // 10), along +x, heading 90. It also clears the four page flags.
        AssertAt("Monster", 0.04, 0, 10, 90);
        this.Play("enter TuxHero Exit");
        // At action 1 the exit must not move the hero.
        AssertAt("TuxHero", 0, 5, 0, 0);
        // Ninety frames after the monster reaches caveExitDestroyer it attacks, at action 2, and
        // the stone still has no Rigidbody.
        Assert.Contains("animation attack", this.Play("enter Monster caveExitDestroyer\nframes 90\nshow Monster"));
        Assert.Equal(2, GlobalVars.MonsterInsideCaveAction);
        Assert.Null(GameObject.Find("Stone").GetComponent<Rigidbody>());
        string thrown = this.Play("frames 20\nshow Stone\nshow Monster");
        Assert.Equal(3, GlobalVars.MonsterInsideCaveAction);
        Assert.Contains("Monster plays rumble", thrown);
        Assert.Contains("velocity (0.00, 0.00, -6.00)", thrown);
        Assert.Contains("animation idle", thrown);
        this.Play("enter TuxHero Exit");
        // After the throw, at action 3, the exit sends the hero to checkpoint 5's spot.
        AssertAt("TuxHero", 100, 68, 75, 180);
    }

    [Fact]
    public void TheOutsideMonsterStopsForTheHeroThenWalksBetweenItsTurns()
    {
        this.Play(@"
scene Main
object TuxHero Hero 0 3 150
object Stranger
object Monster 5 0 150
add Monster MonsterActions Animation
object Turn 5 0 160
object Trigger
add Trigger MonsterMoveToHero
set Trigger.MonsterMoveToHero.target Monster
set Trigger.MonsterMoveToHero.lookAtTarget TuxHero
set Trigger.MonsterMoveToHero.resetLookAt Turn
end
stay Stranger Trigger
exit Stranger Trigger");
        // The stranger's stay and exit must leave the monster without an animation.
        Assert.Contains("animation none", this.Play("show Monster"));
        Assert.Contains("animation idle", this.Play("stay TuxHero Trigger\nframes 5\nshow Monster"));
        // The hero at (0, 3, 150) lies along -x from the monster at (5, 0, 150), so facing it
        // means heading 270.
        AssertAt("Monster", 5, 0, 150, 270);
        Assert.Contains("animation walk", this.Play("exit TuxHero Trigger\nframes 9\nshow Monster"));
        // After the hero leaves, the monster walks toward Turn at (5, 0, 160), heading 0, and
        // covers 0.15 along z over the exit and nine frames.
        AssertAt("Monster", 5, 0, 150.15, 0);
        At("Monster").position = new Vector3(5f, 0f, 154.5f);
        this.Play("frames 1");
        // At z 154.5 the monster turns round to heading 180.
        Assert.Equal(180, Math.Round(At("Monster").rotation.eulerAngles.y));
        At("Monster").position = new Vector3(5f, 0f, 142.5f);
        this.Play("frames 1");
        // At z 142.5 it turns back to heading 0, having moved 0.01 further down z in that frame.
        AssertAt("Monster", 5, 0, 142.49, 0);
    }

    [Fact]
    public void EightRightPiecesOpenTheBridgeAndOneWrongKeepsItShut()
    {
        string pipes = string.Concat(from pipe in new[] { "hardwarePipeGrab", "softwarePipeGrab" }
            select $"\nobject {pipe}\nadd {pipe} PipeGrab AudioSource\nset {pipe}.PipeGrab.clip clunk\nset {pipe}.PipeGrab.bridge Bridge\nset {pipe}.PipeGrab.bridgeSound fanfare");
        this.Play("scene Main" + pipes + Balls + @"
object Bridge
add Bridge Animation
set Bridge.Animation.clip rise
object Chip Hardware
add Chip Rigidbody
object Disc Software
add Disc Rigidbody
object Stone
end
hit Stone hardwarePipeGrab");
        // An untagged stone in a pipe must not count toward the puzzle.
        Assert.Equal(0, GlobalVars.CurrentPillarBall);
        Assert.Contains("hardwarePipeGrab plays clunk", this.Play("hit Disc hardwarePipeGrab"));
        // A piece in a pipe is placed at z 1.74 and pushed at 12 along z, whichever pipe it went
        // into.
        Assert.Contains("position (0.00, 0.00, 1.74) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00) parent none velocity (0.00, 0.00, 12.00)", this.Play("show Disc"));
        string rightPieces = string.Concat(Enumerable.Repeat("hit Chip hardwarePipeGrab\nhit Disc softwarePipeGrab\n", 4));
        // Drops the first line, the Chip hit. Together with the earlier wrong Disc hit this makes
        // eight pieces with the first one wrong, so ball 1 turns red, balls 2 to 8 turn green, and
        // the bridge stays shut.
        string shut = this.Play(rightPieces.Substring(rightPieces.IndexOf('\n') + 1) + "show Bridge");
        Assert.Equal(Color.red, ColorOf("pillarBall1"));
        Assert.All(Enumerable.Range(2, 7), i => Assert.Equal(Color.green, ColorOf("pillarBall" + i)));
        Assert.DoesNotContain("fanfare", shut);
        Assert.Contains("animation none", shut);
        GlobalVars.CurrentPillarBall = GlobalVars.CorrectPillarBall = 0;
        // With both counters cleared, eight right pieces in a row are expected to play the fanfare
        // and raise the bridge.
        string open = this.Play(rightPieces + "show Bridge");
        Assert.Contains("plays fanfare", open);
        Assert.Contains("animation rise", open);
    }

    [Fact]
    public void AClickOnTheRockThrowsItAndOtherClicksDoNothing()
    {
        this.Play(@"
scene Main" + Camera + @"
object Rock 0 0 10
add Rock ThrowRock AudioSource
set Rock.ThrowRock.throwSound whoosh
object FarRock 0 0 -150
add FarRock ThrowRock AudioSource
object Tree 10 0 0
end");
        // Clicking the tree, or FarRock 150 units the other way along z from the camera, must
        // print nothing and add no Rigidbody.
        Assert.Equal("", this.Play("click Tree\nclick FarRock"));
        Assert.Null(GameObject.Find("FarRock").GetComponent<Rigidbody>());
        Assert.Null(GameObject.Find("Rock").GetComponent<Rigidbody>());
        string thrown = this.Play("click Rock\nshow Rock");
        Assert.Contains("Rock plays whoosh", thrown);
        Assert.Contains("velocity (-1.40, 8.00, -10.00)", thrown);
    }

    [Fact]
    public void ThePlatformCarriesWhatStaysOnIt()
    {
        this.Play(@"
scene Main
object Platform
add Platform MoveAlong
object Box 1 1 0
end
touch Box Platform");
        // Touching the platform parents the box to it, so the box keeps its offset: the platform
        // at x 5 puts the box at 1 + 5 = 6.
        Assert.Same(At("Platform"), At("Box").parent);
        At("Platform").position = new Vector3(5f, 0f, 0f);
        AssertAt("Box", 6, 1, 0, 0);
        this.Play("leave Box Platform");
        Assert.Null(At("Box").parent);
        At("Platform").position = new Vector3(9f, 0f, 0f);
        // After leaving, the box is unparented and stays at x 6 when the platform moves on to 9.
        AssertAt("Box", 6, 1, 0, 0);
    }

    [Fact]
    public void HoverPlaysGlowsAndGrowsThenRestoresEachTime()
    {
        this.Play(@"
scene Main" + Camera + @"
object Gem 0 0 10
add Gem CheckMouseOver Animation CheckMouseOver2 Renderer Select
set Gem.Animation.clip spin
set Gem.CheckMouseOver2.defaultTexture plain
set Gem.CheckMouseOver2.glowTexture glow
set Gem.Select.mesh Gem
object Away 10 0 0
end");
        // Runs the look-in and look-away cycle twice, so the restored scale, texture and animation
        // must allow a second glow.
        for (int time = 0; time < 2; time++)
        {
            Assert.Contains("scale (1.20, 1.20, 1.20) parent none animation spin color (1.00, 1.00, 1.00, 1.00) texture glow", this.Play("look Gem\nframes 1\nshow Gem"));
            Assert.Contains("scale (1.00, 1.00, 1.00) parent none animation none color (1.00, 1.00, 1.00, 1.00) texture plain", this.Play("look Away\nframes 1\nshow Gem"));
        }
    }

    [Fact]
    public void TheProfessorWinsAndTheThirdFireworkLeadsToTheMenu()
    {
        this.Play(Main + @"
object WinZone
add WinZone Win
object BitProffessor
object Stranger
end" + Menu + @"
frames 1
enter Stranger WinZone");
        // A stranger in the win zone must not win; only BitProffessor does.
        Assert.False(GlobalVars.win);
        string heard = this.Play("enter BitProffessor WinZone");
        Assert.True(GlobalVars.win);
        heard += this.PlayUntil(() => GameObject.Find("Firework(Clone)") != null);
        // The first firework clone appears at the hero's position.
        Assert.Equal(At("TuxHero").position, At("Firework(Clone)").position);
        heard += this.PlayUntil(() => GameObject.Find("MenuObject") != null);
        // Splitting on the phrase yields one more piece than the number of times it occurs. Three
        // bangs must be heard between the win and the menu loading.
        Assert.Equal(3, heard.Split("TuxHero plays bang").Length - 1);
        Assert.NotNull(GameObject.Find("MenuObject"));
        Assert.True(GlobalVars.win);
    }
}
