/*
 * Drives the game through Scene and the stub's frame loop, checking screens, counters, texts and
 * positions. Each test builds a fresh Scene, seeds the random numbers where it uses Partie, steps
 * frames of 1/60 s and feeds input through Input. Assertions then read StateMachine fields, the
 * Text components and Scene.Poussins. Frame counts are chosen so that the game's timed events have
 * or have not yet happened when each check runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// One class, so that the tests, which share the stand-in's one scene, run one after another.
public class GameTests
{
    /// <summary>
    /// The seed 7 makes spawn choices repeat from run to run. One frame runs Start, which shows
    /// MENU, before SetLevel shows GAME and wakes the game's scripts.
    /// </summary>
    private static Scene Partie(int level)
    {
        UnityEngine.Random.InitState(7);
        Scene scene = new Scene();
        Loop.Frame();
        scene.machine.SetLevel(level);
        return scene;
    }

    /// <summary>
    /// Each frame adds 1/60 s, so Frames(60) is one second of game time.
    /// </summary>
    private static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Loop.Frame();
        }
    }

    private static MonstreB[] Monstres()
    {
        return UnityEngine.Object.FindObjectsOfType<MonstreB>();
    }

    private static string[] Ecrans(Scene scene)
    {
        return scene.machine.ecrans.Where(e => e.activeSelf).Select(e => e.name).ToArray();
    }

    [Fact]
    public void ButtonsSwitchScreens()
    {
        Scene scene = new Scene();
        Loop.Frame();
        Assert.Equal(new[] { "MENU" }, Ecrans(scene));
        // Lives are set to 0 so the next check proves that starting a level resets them to 3.
        scene.machine.vie = 0;
        scene.machine.SetLevel(2);
        Assert.Equal(new[] { "GAME" }, Ecrans(scene));
        Assert.Equal(2, scene.machine.level);
        Assert.Equal(3, scene.machine.vie);
        foreach (State state in new[] { State.CREDIT, State.CONTROLE, State.FIN, State.MENU })
        {
            scene.machine.SetEcran((int)state);
            Assert.Equal(new[] { state.ToString() }, Ecrans(scene));
        }
    }

    [Theory]
    [InlineData(1, 1500, 8, "Monstre")]
    [InlineData(2, 1600, 10, "MonstreR")]
    [InlineData(3, 1650, 15, "Monstre MonstreR")]
    public void WavesSpawnAtThePointsThenTheRestAtOnce(int level, int frames, int max, string tags)
    {
        Scene scene = Partie(level);
        // With speed 0 the monsters stay at their spawn points, which keeps the distance-15 check
        // below true.
        scene.monstreBprefab.GetComponent<NavMeshAgent>().speed = 0;
        scene.monstreRprefab.GetComponent<NavMeshAgent>().speed = 0;
        Frames(frames);
        int paced = Monstres().Length;
        Assert.InRange(paced, 1, max - 2);
        Assert.Equal(paced + "/" + max, scene.game.scoremonstre.text);
        // A single further frame brings the count from the paced number to max, so the rest arrive
        // together.
        Frames(1);
        Assert.Equal(max, Monstres().Length);
        Assert.Equal(max + "/" + max, scene.game.scoremonstre.text);
        Assert.All(Monstres(), m => Assert.Equal(15, m.transform.position.magnitude, 3));
        Assert.Equal(tags, string.Join(" ", Monstres().Select(m => m.gameObject.tag).Distinct().OrderBy(t => t)));
    }

    [Fact]
    public void AxesMoveAndTurnThePoule()
    {
        Scene scene = Partie(1);
        Transform poule = scene.poule.transform;
        Input.SetAxis("Vertical", 1);
        Frames(60);
        // A held Vertical of 1 for 60 frames takes z from -3 to 2, which is 5 units a second. A
        // Vertical of -0.5 for 60 frames then takes it back 2.5 units, to -0.5.
        Assert.Equal(2, poule.position.z, 3);
        Assert.True(poule.GetComponent<Animator>().GetBool("Run"));
        Input.SetAxis("Vertical", -0.5f);
        Frames(60);
        Assert.Equal(-0.5f, poule.position.z, 3);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 1);
        Frames(27);
        // With Vertical at 0 and Horizontal at 1, 27 frames turn the poule to face +x, and it is
        // no longer running.
        Assert.Equal(1, poule.forward.x, 3);
        Assert.False(poule.GetComponent<Animator>().GetBool("Run"));
    }

    [Fact]
    public void AnOeufKillsAMonstreAndEggsComeBack()
    {
        Scene scene = Partie(1);
        Frames(301);
        Vector3 cible = Monstres().Single().transform.position;
        scene.poule.transform.position = new Vector3(0, 0, 0);
        // Atan2(x, z) turned to degrees is the heading of the monster as seen from the origin, so
        // the poule faces it.
        scene.poule.transform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(cible.x, cible.z) * 180 / Math.PI), 0);
        Input.Click(0);
        Frames(1);
        Assert.Equal("4/5", scene.poule.scoreoeuf.text);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Egg>());
        Input.Click(0);
        Frames(12);
        Assert.Empty(Monstres());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Egg>());
        Assert.Equal(1, scene.machine.monstretue);
        for (int i = 0; i < 5; i++)
        {
            Input.Click(0);
            Frames(1);
        }
        // Five more clicks empty the count while three eggs are still live; 50 frames later one
        // egg is counted back.
        Assert.Equal("0/5", scene.poule.scoreoeuf.text);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Egg>().Length);
        Frames(50);
        Assert.Equal("1/5", scene.poule.scoreoeuf.text);
    }

    [Fact]
    public void TheDashRunsFastThenCoolsDownAndItsTouchKillsAMonstreR()
    {
        Scene scene = Partie(2);
        Transform poule = scene.poule.transform;
        Input.SetAxis("Vertical", 1);
        Input.Click(1);
        Frames(25);
        // With button 1 held down, 25 frames move z from -3 to 9.5: 12.5 units in 25/60 s, or 30
        // units a second. The next check shows the normal 5 units a second for one frame.
        Assert.Equal(9.5f, poule.position.z, 3);
        Input.Click(1);
        Frames(1);
        Assert.Equal(9.5f + 5f / 60, poule.position.z, 3);
        Input.SetAxis("Vertical", 0);
        Frames(94);
        Assert.Equal("2/5s", scene.poule.eclair.text);
        Frames(81);
        // Halving the monster's position puts the poule on the line between the nid and the
        // monster.
        poule.position = Monstres().Single().transform.position * 0.5f;
        Frames(100);
        Assert.Empty(Monstres());
        Assert.Equal(1, scene.machine.monstretue);
        Assert.Equal(3, scene.machine.vie);
    }

    [Fact]
    public void MonstresAtTheNidTakeLivesUntilLose()
    {
        Scene scene = Partie(1);
        // After 600 frames one life is gone and the third chick is hidden.
        Frames(600);
        Assert.Equal(2, scene.machine.vie);
        Assert.Equal("-", scene.Poussins()[2]);
        Frames(700);
        Assert.Equal(new[] { "LOSE" }, Ecrans(scene));
        Assert.Empty(Monstres());
        Assert.DoesNotContain("-", scene.Poussins());
        scene.machine.SetLevel(1);
        // SetLevel has just reset lives to 3; setting them to 1 checks that one more loss ends the
        // game.
        scene.machine.vie = 1;
        Frames(580);
        Assert.Equal(new[] { "LOSE" }, Ecrans(scene));
    }

    [Fact]
    public void KillingEveryMonstreWins()
    {
        Scene scene = Partie(2);
        // The poule starts on the nid, at the origin. Level 2 has 10 monsters, the same max as in
        // the wave test.
        scene.poule.transform.position = new Vector3(0, 0, 0);
        Frames(1900);
        Assert.Equal(new[] { "WIN3" }, Ecrans(scene));
        Assert.Equal(10, scene.machine.monstretue);
        Assert.Empty(Monstres());
    }

    [Fact]
    public void TheFlowerShieldsTheNidForAWhile()
    {
        Scene scene = Partie(2);
        // This test uses 1; AFlowerComesOneTimeInUneChanceSur uses 2 and expects both outcomes.
        scene.nid.uneChanceSur = 1;
        string[] couleurs = scene.Poussins();
        scene.poule.transform.position = new Vector3(0, 0, 0);
        Frames(450);
        // The flower lying below y = 1 is the one on the ground, and Single requires exactly one.
        Vector3 fleur = UnityEngine.Object.FindObjectsOfType<pickFlower>().Single(f => f.transform.position.y < 1).transform.position;
        Assert.True(Math.Abs(fleur.x) >= 4 && Math.Abs(fleur.z) >= 4);
        // Moving the poule onto the flower makes their spheres touch in the next frame.
        scene.poule.transform.position = new Vector3(fleur.x, 0, fleur.z);
        Frames(1);
        Assert.True(scene.nid.timerActive);
        Assert.All(scene.Poussins(), p => Assert.Equal("fleur", p));
        Frames(250);
        Assert.Equal(3, scene.machine.vie);
        Assert.Equal(2, scene.machine.monstretue);
        Frames(100);
        Assert.False(scene.nid.timerActive);
        // After 350 more frames the shield is off and each chick shows its colour from before.
        Assert.Equal(couleurs, scene.Poussins());
    }

    [Fact]
    public void EachPoussinTakesAnyOfItsColoursWhenItTurnsOn()
    {
        Scene scene = Partie(1);
        string[] vues = scene.Poussins();
        // Going back to MENU and then starting a level shows the chicks again, so each round takes
        // a fresh set of colours.
        for (int i = 0; i < 10; i++)
        {
            scene.machine.SetEcran((int)State.MENU);
            scene.machine.SetLevel(1);
            vues = vues.Concat(scene.Poussins()).ToArray();
        }
        Assert.Equal(new[] { "blanc", "brun", "jaune" }, vues.Distinct().OrderBy(c => c));
    }

    [Fact]
    public void AFlowerComesOneTimeInUneChanceSur()
    {
        Scene scene = Partie(1);
        Frames(1);
        scene.nid.uneChanceSur = 2;
        int avant = UnityEngine.Object.FindObjectsOfType<pickFlower>().Length;
        bool avec = false;
        bool sans = false;
        for (int i = 0; i < 20; i++)
        {
            // With the seed fixed, 20 calls must give at least one new flower and at least one
            // call without.
            scene.nid.Apparition();
            int apres = UnityEngine.Object.FindObjectsOfType<pickFlower>().Length;
            avec |= apres > avant;
            sans |= apres == avant;
            avant = apres;
        }
        Assert.True(avec && sans);
    }

    [Fact]
    public void TheEndOfPowaBringsBackTheCurrentColours()
    {
        Scene scene = Partie(1);
        Frames(1);
        string[] avant = scene.Poussins();
        scene.nid.Powa();
        Frames(1);
        Assert.Equal(avant, scene.Poussins());
        scene.machine.SetEcran((int)State.MENU);
        scene.machine.SetLevel(1);
        string[] nouvelles = scene.Poussins();
        // Restarting changes the colours, so the check after Powa proves it restores these new
        // ones and not the earlier ones.
        Assert.NotEqual(avant, nouvelles);
        scene.nid.Powa();
        Frames(400);
        Assert.Equal(nouvelles, scene.Poussins());
    }
}
