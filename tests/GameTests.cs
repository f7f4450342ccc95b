/*
 * Drives the game's scenes from outside and checks what they show, store and spawn. Load resets
 * the shared static engine and input state before loading a scene, and Fight goes from scene 1 to
 * a running fight by clicking a class, an optional sub weapon and a weapon. Play hands each
 * command string to Host.Run with one shared writer and returns everything written, which the
 * tests search for "Name: text" lines. The other assertions inspect the objects found by type or
 * by root name, PlayerPrefs, Time.timeScale and private fields read by reflection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each loading its scene first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The jobs, each through the start's scenes and commands.

    [Fact]
    public void MenuOpensEachChoiceAndDescriptionAndReturnsToTitle()
    {
        Load(0);
        (string open, string back, int panel, int firstDescription, string[] descriptions)[] choices = {
            ("To_WeaponDescChoosePanel", "From_WeaponDescChoosePanel_To_Title", 1, 3,
                new[] { "To_AssasultRifle", "To_Sniper", "To_Sprayer", "To_Shotgun", "To_Blaster", "To_GravityBlaster" }),
            ("From_Title_To_ClassDescChoosePanel", "From_ClassDescChoosePanel_To_Title", 9, 10, new[] { "To_Scout", "To_Assasult", "To_Tank" }),
            ("From_Title_To_SubWeaponDescChoosePanel", "From_SubWeaponDescChoosePanel_To_Title", 13, 14,
                new[] { "To_SubAssasultRifle", "To_FlameThrower", "To_SubMiniguns" }) };
        // panel indexes Scenes.MenuPanels for the choice panel itself, and the i-th description is
        // expected at firstDescription + i; for example "To_Sniper" is index 1 of the first list,
        // so it expects MenuPanels[4].
        foreach (var choice in choices)
        {
            Play("click " + choice.open);
            Assert.Equal(new[] { Scenes.MenuPanels[choice.panel] }, Visible());
            Play("click " + choice.back);
            Assert.Equal(new[] { "Title" }, Visible());
            for (int i = 0; i < choice.descriptions.Length; i++)
            {
                // The choice panel is reopened for each description because From_Any_To_Title has
                // just returned to the title.
                Play("click " + choice.open, "click " + choice.descriptions[i]);
                // Visible returns names sorted, and Assert.Equal compares sequences in order, so
                // the expected pair is sorted too.
                Assert.Equal(new[] { "DescriptionBar", Scenes.MenuPanels[choice.firstDescription + i] }.OrderBy(n => n), Visible());
                Play("click From_Any_To_Title");
                Assert.Equal(new[] { "Title" }, Visible());
            }
        }
    }

    [Fact]
    public void GameStartLoadsTheFrozenPlaySceneAndQuitEndsTheRun()
    {
        Load(0);
        // The axis and wait are sent on purpose: with timeScale at 0 the player must stay at x =
        // 0.
        string seen = Play("click GameStart", "axis Horizontal 1", "wait 1");
        Assert.Contains("WeaponChoice: Choose a weapon", seen);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, The<Player>().transform.position.x);
        Play("click Quit");
        Assert.True(Engine.quit);

        // The scene is reloaded to check that Quit also ends the run from the title, not only from
        // the frozen play scene.
        Load(0);
        Play("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LoadoutStoresEachChoiceAndOnlyTheWeaponStartsTime()
    {
        Load(1);
        string seen = Play("click GetTanker");
        Assert.Equal(2, PlayerPrefs.GetInt("Player"));
        Assert.Contains("PlayerHealth: 1250/1250", seen);
        Assert.DoesNotContain("ClassChoice", seen);
        seen = Play("click GetFlameThrower");
        Assert.Equal(1, PlayerPrefs.GetInt("SubWeapon"));
        Assert.DoesNotContain("SubWeaponChoice", seen);
        // The sub weapon already exists here, yet time stays frozen; only the weapon click below
        // is expected to set timeScale to 1.
        Assert.Single(Object.FindObjectsOfType<FlameThrower>());
        Assert.Equal(0f, Time.timeScale);

        seen = Play("click GetSprayer");
        Assert.Equal(2, PlayerPrefs.GetInt("Weapon"));
        Assert.DoesNotContain("WeaponChoice", seen);
        Assert.Single(Object.FindObjectsOfType<FireScript2>());
        Assert.Empty(Object.FindObjectsOfType<FireScript>());
        Assert.Empty(Object.FindObjectsOfType<Sub_Weapon_FireScript>());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AxesMoveThePlayerAndTheCameraFollowsLookingAhead()
    {
        Fight("GetSniper");
        Play("axis Horizontal 1", "axis Vertical -1", "wait 1", "axis Vertical 0");
        Vector3 player = The<Player>().transform.position;
        // The default class is GetAssasult, whose speed is 5 in the class theory below, so one
        // second at full axis gives about (5, -5).
        Assert.InRange(player.x, 4.5f, 5.5f);
        Assert.InRange(player.y, -5.5f, -4.5f);
        Vector3 camera = The<Cam2DFollow>().transform.position;
        // The camera is expected 1 to 3 units ahead of the player in x but level with it in y.
        Assert.InRange(camera.x, player.x + 1f, player.x + 3f);
        Assert.InRange(camera.y, player.y - 0.5f, player.y + 0.5f);
    }

    [Fact]
    public void TheGunTurnsToThePointer()
    {
        Fight("GetSniper");
        // Load put the pointer at (400, 300), so this moves it straight up, and the normalized
        // difference should be about (0, 1), an angle near 90 degrees.
        Play("mouse 400 600");
        Aim_Script aim = The<Aim_Script>();
        Assert.InRange(aim.difference.y, 0.99f, 1f);
        Assert.InRange(aim.GetRanRotZ(), 88f, 92f);
    }

    [Theory]
    [InlineData("GetAssasultRifle", "Bullet(Clone)", 1)]
    [InlineData("GetSniper", "Bullet(Clone)", 1)]
    [InlineData("GetSprayer", "Bullet(Clone)", 5)]
    [InlineData("GetShotgun", "Bullet(Clone)", 15)]
    [InlineData("GetBlaster", "SpecialBullet(Clone)", 1)]
    [InlineData("GetBlaster2", "GravityBullet(Clone)", 1)]
    public void EachWeaponFiresItsShot(string weapon, string shot, int count)
    {
        Fight(weapon);
        Play("mouse 700 300", "fire down");
        Assert.Equal(count, Count(shot));
    }

    [Fact]
    public void TheShotgunFiresOncePerPressAndTheBlasterShotBursts()
    {
        Fight("GetShotgun");
        Play("fire down", "wait 0.5");
        // After half a second with the button still held, no Bullet clones are expected.
        Assert.Equal(0, Count("Bullet(Clone)"));

        Fight("GetBlaster");
        Play("fire down", "fire up", "wait 0.55");
        Assert.Equal(0, Count("SpecialBullet(Clone)"));
        // After 0.55 s the special shot is expected gone, with eight plain Bullet clones in its
        // place.
        Assert.Equal(8, Count("Bullet(Clone)"));
    }

    [Theory]
    [InlineData("GetSubAssasultRifle", "Bullet(Clone)")]
    [InlineData("GetFlameThrower", "Flame(Clone)")]
    [InlineData("GetSubMiniguns", "Bullet(Clone)")]
    public void EachSubWeaponFires(string subWeapon, string shot)
    {
        // GetBlaster2 is the main weapon here because its shots are named GravityBullet(Clone),
        // and Count matches names exactly, so only the sub weapon's shots are counted.
        Fight("GetBlaster2", subWeapon);
        Play("fire down", "wait 0.1");
        Assert.True(Count(shot) > 0);
    }

    [Theory]
    [InlineData(0, 50, 10)]
    [InlineData(1, 150, 25)]
    [InlineData(2, 400, 300)]
    public void ShotsHurtEnemiesAndAKillScoresAndDropsAHealItem(int wave, int maxHealth, int score)
    {
        Fight("GetSniper");
        GameObject enemy = Spawn(wave, 10f, 0f);
        string seen = Play("mouse 700 300", "fire down", "wait 0.2");
        // The asserted text means one sniper hit costs 100 health. A wave-0 enemy with 50 health
        // dies at once and shows no health line, while an Enemy2 at 150 shows "Enemy2Health:
        // 50/150".
        if (maxHealth > 100)
        {
            Assert.Contains(enemy.name.Replace("(Clone)", "Health") + ": " + (maxHealth - 100) + "/" + maxHealth, seen);
        }
        // Four more seconds with the button held is expected to kill the enemy, score its value
        // and leave exactly one heal item.
        seen = Play("wait 4", "fire up");
        Assert.Contains("Score: Score: " + score, seen);
        Assert.True(enemy == null);
        Assert.Equal(1, Count("HealItem(Clone)"));
    }

    [Fact]
    public void EnemiesTurnToThePlayerAndTheirShotsCostHealth()
    {
        Fight("GetSniper");
        Spawn(0, 0f, 8f);
        string seen = Play("wait 3.5");
        Assert.InRange(The<Enemy_aimscript>().GetDirection().y, -1f, -0.99f);
        // The enemy starts 8 units straight above the player, so its direction should point
        // straight down, and 3.5 s of its fire should cost 20 of 1000 health.
        Assert.Contains("PlayerHealth: 980/1000", seen);
    }

    [Fact]
    public void AHealItemHealsThePlayerItTouchesAndExpires()
    {
        Fight("GetSniper");
        // Taking 400 leaves 600, which the subtraction below uses to get how much the item healed.
        The<Player>().GetDamage(400);
        // The heal item prefab is read by reflection from the wave-0 enemy prefab's HealBall
        // field.
        GameObject heal = Field<GameObject>(Prefab(0).GetComponent<Enemy>(), "HealBall");
        GameObject near = Object.Instantiate(heal, new Vector3(3f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        GameObject far = Object.Instantiate(heal, new Vector3(-8f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
        // Walking right for one second at speed 5 passes the item at x = 3, while the one at x =
        // -8 stays out of reach.
        Play("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        int healed = int.Parse(Field<Text>(The<Player>(), "HealthText").text.Split('/')[0]) - 600;
        Assert.InRange(healed, 50, 149);
        Assert.True(near == null);
        // The far item has lived 9.5 s at the first check and 10.5 s at the second, so it is
        // expected to expire between those ages.
        Play("wait 8.5");
        Assert.True(far != null);
        Play("wait 1");
        Assert.True(far == null);
    }

    [Fact]
    public void WavesSpawnAfterTheCountdownCompleteAndGoOn()
    {
        Fight("GetSniper", null, "GetTanker");
        // No enemies are expected before 4.9 s, and three wave-0 enemies by 7.9 s.
        Play("wait 4.9");
        Assert.Equal(0, Count("Enemy(Clone)"));
        Play("wait 3");
        Assert.Equal(3, Count("Enemy(Clone)"));
        foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>())
        {
            // 50 damage kills each wave-0 enemy, the same as its maximum health in the damage
            // theory.
            enemy.GetDamage(50);
        }
        Play("wait 5");
        Assert.Equal(0, Count("Enemy2(Clone)"));
        Play("wait 2");
        Assert.Equal(1, Count("Enemy2(Clone)"));
        Play("wait 12");
        Assert.Equal(2, Count("Enemy2(Clone)"));
        Assert.Equal(0, Count("Enemy3(Clone)"));
        foreach (Enemy2 enemy in Object.FindObjectsOfType<Enemy2>())
        {
            // 150 damage kills each Enemy2, clearing the second wave so the third can start.
            enemy.GetDamage(150);
        }
        Play("wait 7");
        Assert.Equal(1, Count("Enemy3(Clone)"));
    }

    [Fact]
    public void DeathEndsTheGameShowsTheScoresAndTheBestScoreIsKept()
    {
        // HighScore persists in PlayerPrefs across tests, so it is reset to make this run's 10
        // points the best.
        PlayerPrefs.SetInt("HighScore", 0);
        Fight("GetSniper");
        GameObject killed = Spawn(0, 10f, 0f);
        Spawn(0, -10f, 0f);
        Spawn(1, 0f, 10f);
        Play("wait 0.1");
        // Killing one wave-0 enemy scores 10; the player's death must then remove the spawner and
        // every enemy still alive.
        killed.GetComponent<Enemy>().GetDamage(50);
        Player player = The<Player>();
        player.GetDamage(5000);
        string seen = Play("wait 0.1");
        Assert.True(player.Deadtruefalse());
        Assert.True(player == null);
        Assert.Empty(Object.FindObjectsOfType<WaveSpawner>());
        Assert.Equal(0, Count("Enemy(Clone)") + Count("Enemy2(Clone)"));
        Assert.Contains("YourScore: Your Score: 10", seen);
        Assert.Contains("BestScore: Best Score: 10", seen);

        // Retry is followed only by a weapon click, which starts a new run scoring 0 while the
        // best stays 10.
        Play("click Retry", "click GetSniper");
        The<Player>().GetDamage(5000);
        seen = Play("wait 0.1");
        Assert.Contains("YourScore: Your Score: 0", seen);
        Assert.Contains("BestScore: Best Score: 10", seen);
        Assert.Contains("Title: Title", Play("click MainMenu"));
    }

    [Fact]
    public void PauseFreezesTheGameAndUnPauseResumesIt()
    {
        Fight("GetSniper");
        string seen = Play("click Pause", "axis Horizontal 1", "wait 1");
        Assert.Contains("Pause: Paused", seen);
        // Paused, one second at full axis must leave the player at x = 0.
        Assert.Equal(0f, The<Player>().transform.position.x);
        seen = Play("click UnPause", "wait 1");
        Assert.DoesNotContain("Pause: Paused", seen);
        Assert.True(The<Player>().transform.position.x > 4f);
    }

    // The rules the jobs rest on.

    [Theory]
    [InlineData("GetScout", 600, 7f)]
    [InlineData("GetAssasult", 1000, 5f)]
    [InlineData("GetTanker", 1250, 3f)]
    public void EachClassHasItsHealthAndSpeedAndHealingStopsAtTheMaximum(string playerClass, int health, float speed)
    {
        Fight("GetSniper", null, playerClass);
        Player player = The<Player>();
        Assert.Equal(health + "/" + health, Field<Text>(player, "HealthText").text);
        Play("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        Assert.InRange(player.transform.position.x, speed - 0.2f, speed + 0.2f);
        player.GetDamage(10);
        // Losing 10 and then gaining 100 must stop at the class maximum, not go 90 over it.
        player.AddHealth(100);
        Assert.Equal(health + "/" + health, Field<Text>(player, "HealthText").text);
    }

    [Fact]
    public void TheBestScoreIsSavedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("HighScore", 20);
        Load(1);
        GameMaster gm = The<GameMaster>();
        // A score of 20 only equals the stored 20, so the best shown stays 20.
        gm.AddScore(20);
        gm.GameOver();
        Assert.Equal("Best Score: 20", Field<Text>(gm, "highScoreText").text);
        // AddScore adds to the current score, so 20 + 10 = 30 beats the best and is saved.
        gm.AddScore(10);
        gm.GameOver();
        Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
        Load(1);
        // A fresh scene has score 0, so its GameOver must keep the saved 30.
        The<GameMaster>().GameOver();
        Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("Best Score: 30", Field<Text>(The<GameMaster>(), "highScoreText").text);
    }

    [Fact]
    public void AfterTheLastWaveTheWavesLoopBackToTheFirst()
    {
        Fight("GetSniper", null, "GetTanker");
        bool thirdWave = false, loopedBack = false;
        // Up to 40 simulated seconds, each enemy type is killed with its maximum health as damage,
        // so the waves keep advancing.
        for (int second = 0; second < 40 && !loopedBack; second++)
        {
            Play("wait 1");
            thirdWave |= Count("Enemy3(Clone)") > 0;
            foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>())
            {
                // A wave-0 enemy seen after an Enemy3 has been seen means the waves have started
                // again from the first.
                loopedBack |= thirdWave;
                enemy.GetDamage(50);
            }
            foreach (Enemy2 enemy in Object.FindObjectsOfType<Enemy2>())
            {
                enemy.GetDamage(150);
            }
            foreach (Enemy3 enemy in Object.FindObjectsOfType<Enemy3>())
            {
                enemy.GetDamage(400);
            }
        }
        Assert.True(loopedBack);
    }

    // Helpers.

    static void Load(int scene)
    {
        // The engine's state is static, so the input and the quit flag are reset here; otherwise
        // one test's held button or axis would leak into the next.
        Scenes.Register();
        Engine.quit = false;
        Input.SetButton("Fire1", false);
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    static void Fight(string weapon, string subWeapon = null, string playerClass = "GetAssasult")
    {
        Load(1);
        // The weapon is clicked last because the loadout test shows that choosing it is what
        // starts time.
        Play("click " + playerClass, subWeapon == null ? "" : "click " + subWeapon, "click " + weapon);
    }

    static string Play(params string[] commands)
    {
        StringWriter seen = new StringWriter();
        foreach (string command in commands)
        {
            Host.Run(command, seen);
        }
        return seen.ToString();
    }

    static string[] Visible() => Object.FindObjectsOfType<Text>().Select(t => t.name).OrderBy(n => n).ToArray();

    /// <summary>
    /// Only root objects count, so objects named like a shot but parented under something else are
    /// ignored.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.parent == null && t.name == name);

    /// <summary>
    /// SingleOrDefault gives null when no object of the type exists and throws when there is more
    /// than one.
    /// </summary>
    static T The<T>() where T : Object => Object.FindObjectsOfType<T>().SingleOrDefault();

    static GameObject Prefab(int wave) => The<WaveSpawner>().waves[wave].enemy.gameObject;

    // An enemy made from the scene's prefab, as the wave spawner makes one.
    static GameObject Spawn(int wave, float x, float y)
        => Object.Instantiate(Prefab(wave), new Vector3(x, y, 0f), Quaternion.Euler(0f, 0f, 0f));

    /// <summary>
    /// Public and non-public instance fields are both found; a name that does not exist makes
    /// GetField return null, and the call then throws a NullReferenceException.
    /// </summary>
    static T Field<T>(object script, string name)
        => (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
}
