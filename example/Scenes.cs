/*
 * Builds the menu and the game scene in code and registers the builders with Engine under indices
 * 0 and 1, so SceneManager.LoadScene rebuilds a scene from scratch. Make, Body, Label, Panel and
 * Bar create objects. Add attaches a script and hands its name/value pairs to Set, which writes
 * the fields by reflection. Prefabs sit under an inactive Prefabs root, so the engine leaves them
 * alone until Instantiate copies them out as active roots. UI panels are Text objects whose text
 * names the buttons Host can click.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part of the two scenes: builds their objects in code and sets the scripts'
/// serialized fields, as the scene loader would. Scene 0 is the menu, scene 1 the game.
/// </summary>
public static class Scenes
{
    // In the order of MainScript's indices.
    public static readonly string[] MenuPanels = {
        "Title", "WeaponChoice", "DescriptionBar", "AssaultRifle", "Sniper", "Sprayer", "Shotgun", "Blaster",
        "GravityBlaster", "ClassChoice", "Scout", "Assault", "Tank", "SubWeaponChoice", "SubAssaultRifle",
        "FlameThrower", "SubMiniguns" };

    public static void Register()
    {
        Engine.Register(0, Menu);
        Engine.Register(1, Game);
    }

    static void Menu()
    {
        Transform canvas = Make("Canvas", null, 0f, 0f).transform;
        // Only Title starts shown; the other panels are inactive, so Host's Show prints only the
        // Title text while they stay that way.
        GameObject[] panels = MenuPanels.Select(name => Panel(name, canvas, name == "Title", name)).ToArray();
        Add<MainScript>(Make("Menu", null, 0f, 0f), "Object", panels);
    }

    static void Game()
    {
        GameObject prefabs = Make("Prefabs", null, 0f, 0f);
        // An inactive root makes every prefab inactive in hierarchy, so Engine never starts,
        // updates or collides them and FindObjectsOfType skips them, yet script fields can still
        // point at them for copying.
        prefabs.SetActive(false);
        Transform canvas = Make("Canvas", null, 0f, 0f).transform;

        // The trigger flag decides the contact message: a pair with at least one trigger gets
        // OnTriggerEnter2D, otherwise each side gets OnCollisionEnter2D.
        GameObject bullet = Body("Bullet", prefabs.transform, 0.1f, false);
        Add<Bulletprefab>(bullet);
        GameObject flame = Body("Flame", prefabs.transform, 0.3f, false);
        Add<Flame>(flame, "moveSpeed", 40);
        GameObject special = Body("SpecialBullet", prefabs.transform, 0.3f, false);
        // Eight fire points one unit out at 0°, 45° … 315°. Being children, they are copied with
        // each special bullet, while its bullet field keeps pointing at the Bullet prefab outside
        // the copied tree.
        Add<Special_BulletPrefab>(special, "bullet", bullet,
            "FirePoints", Enumerable.Range(0, 8).Select(i => Arc(special, 1f, 45f * i)).ToArray());
        GameObject gravity = Body("GravityBullet", prefabs.transform, 0.5f, true);
        Add<Final_Bulletprefab>(gravity, "time", 2f, "Decrease_Rate", 50f);

        GameObject heal = Body("HealItem", prefabs.transform, 0.7f, true);
        Add<HealScript>(heal, "Least", 50, "Max", 150, "timeLimit", 10f, "HealSizeText", heal.AddComponent<Text>());
        GameObject enemyBullet = Body("EnemyBullet", prefabs.transform, 0.2f, true);
        Add<EnemyBullet>(enemyBullet);
        GameObject enemy = Enemy<Enemy>(prefabs.transform, 1, 50, 20, heal, enemyBullet);
        GameObject enemy2 = Enemy<Enemy2>(prefabs.transform, 3, 150, 25, heal, enemyBullet);
        GameObject enemy3 = Enemy<Enemy3>(prefabs.transform, 5, 400, 40, heal, enemyBullet);

        GameObject player = Body("Player", null, 0.5f, false);
        player.tag = "Player";
        Player playerScript = Add<Player>(player, "rb", player.AddComponent<Rigidbody2D>(), "speed", 5f, "maxHealth", 1000f,
            "HealthBar", Bar("PlayerHealthBar", canvas), "HealthText", Label("PlayerHealth", canvas, ""));
        GameObject gun = Make("Gun", player.transform, 0f, 0f);
        Aim_Script aim = Add<Aim_Script>(gun, "offSet", 2f);
        // Aim_Script receives these in this order, from index 0 AssaultRifle to 5 GravityBlaster;
        // the pairs after aim are name/value fields for Add.
        GameObject[] weapons = {
            Weapon<FireScript>("AssaultRifle", gun, bullet, aim, "fireRate", 10f, "range", 40, "Damage", 10),
            Weapon<FireScript>("Sniper", gun, bullet, aim, "fireRate", 1f, "range", 100, "Damage", 100),
            Weapon<FireScript2>("Sprayer", gun, bullet, aim, "fireRate", 3f, "range", 30, "Damage", 8),
            Weapon<FireScript3>("Shotgun", gun, bullet, aim, "range", 20, "Damage", 15),
            Weapon<Special_FireScript>("Blaster", gun, special, aim, "fireRate", 2f, "range", 15, "Damage", 40),
            Weapon<Final_FireScript>("GravityBlaster", gun, gravity, aim, "fireRate", 4f, "Damage", 30) };
        Ahead(weapons[0], "FirePointCursor", 0f);
        Ahead(weapons[1], "FirePointCursor", 0f);
        for (int i = 0; i < 5; i++)
        {
            // Five points two units out at -20°, -10°, 0°, 10° and 20°, named FirePointCursor1 to
            // FirePointCursor5.
            Set(weapons[2].GetComponent<FireScript2>(), "FirePointCursor" + (i + 1), Arc(weapons[2], 2f, 10f * i - 20f));
        }
        for (int i = 0; i < 15; i++)
        {
            // Fifteen points three units out from -42° to 42° in 6° steps, named FirePointCursor1
            // to FirePointCursor15.
            Set(weapons[3].GetComponent<FireScript3>(), "FirePointCursor" + (i + 1), Arc(weapons[3], 3f, 6f * i - 42f));
        }
        Ahead(weapons[4], "FirePointCursor", 0f);
        // Ten points 1.5 units out from -45° to 45° in 10° steps, all in one FirePoints array.
        Set(weapons[5].GetComponent<Final_FireScript>(), "FirePoints", Enumerable.Range(0, 10).Select(i => Arc(weapons[5], 1.5f, 10f * i - 45f)).ToArray());
        GameObject[] subWeapons = {
            Weapon<Sub_Weapon_FireScript>("SubAssaultRifle", gun, bullet, null, "fireRate", 5f, "range", 30, "Damage", 5),
            Weapon<FlameThrower>("FlameThrower", gun, flame, null, "fireRate", 20f, "range", 12, "Damage", 4),
            Weapon<Sub_Weapon_FireScript>("SubMiniguns", gun, bullet, null, "fireRate", 15f, "range", 25, "Damage", 3) };
        foreach (GameObject subWeapon in subWeapons)
        {
            Ahead(subWeapon, "FirePointCursor", -2.5f);
        }
        Set(aim, "weapons", weapons);
        Set(aim, "subWeapons", subWeapons);

        GameObject camera = Make("Main Camera", null, 0f, 0f);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        // An orthographicSize of 10 makes the stub's 600-pixel screen height span 20 units, so
        // "mouse 400 300" lands on the camera's position and "mouse 700 300" lands 10 units to its
        // right.
        camera.AddComponent<Camera>().orthographicSize = 10f;
        Add<Cam2DFollow>(camera);

        // The two score labels made inside GameOver stay hidden with it, so Show skips them until
        // the panel is shown.
        GameObject gameOver = Panel("GameOver", canvas, false, "Game Over: Retry, MainMenu, Quit");
        // Each panel's text lists the GameMaster method names that Host's click command can call.
        // The three choice panels start shown, GameOver and Pause hidden. Each event holds one
        // listener, so invoking GetWeapon, GetPlayer or GetSubWeapon calls that method on the
        // Aim_Script or Player built above.
        Add<GameMaster>(Make("GameMaster", null, 0f, 0f),
            "weaponChangePanel", Panel("WeaponChoice", canvas, true,
                "Choose a weapon: GetAssasultRifle, GetSniper, GetSprayer, GetShotgun, GetBlaster, GetBlaster2"),
            "GetWeapon", Event(aim.GetWeapon),
            "playerChangePanel", Panel("ClassChoice", canvas, true, "Choose a class: GetScout, GetAssasult, GetTanker"),
            "GetPlayer", Event(playerScript.GetPlayer),
            "subWeaponChangePanel", Panel("SubWeaponChoice", canvas, true,
                "Choose a sub weapon: GetSubAssasultRifle, GetFlameThrower, GetSubMiniguns"),
            "GetSubWeapon", Event(aim.GetSubWeapon),
            "gameOverPanel", gameOver,
            "PausePanel", Panel("Pause", canvas, false, "Paused: UnPause"),
            "ScoreText", Label("Score", canvas, "Score: 0"),
            "currentScoreText", Label("YourScore", gameOver.transform, ""),
            "highScoreText", Label("BestScore", gameOver.transform, ""));

        GameObject spawner = Make("WaveSpawner", null, 0f, 0f);
        // Four spawn points sit at the corners (±10, ±6). The waves use the Enemy, Enemy2 and
        // Enemy3 prefabs with counts 3, 2 and 1.
        Add<WaveSpawner>(spawner,
            "spawnPoints", new[] { Make("SpawnPoint", spawner.transform, 10f, 6f).transform, Make("SpawnPoint", spawner.transform, -10f, 6f).transform,
                Make("SpawnPoint", spawner.transform, 10f, -6f).transform, Make("SpawnPoint", spawner.transform, -10f, -6f).transform },
            "waves", new[] { Wave("Wave 1", enemy, 3, 1f), Wave("Wave 2", enemy2, 2, 0.5f), Wave("Wave 3", enemy3, 1, 1f) });
    }

    // An enemy prefab tagged with its class name, whose fire points turn with Enemy_aimscript.
    static GameObject Enemy<T>(Transform prefabs, int barrels, int maxHealth, int damage, GameObject heal, GameObject enemyBullet)
        where T : MonoBehaviour, new()
    {
        // The object's name and tag both become the script's class name, such as Enemy2;
        // Instantiate copies the tag and names the copy Enemy2(Clone).
        GameObject enemy = Body(typeof(T).Name, prefabs, 1.5f, false);
        enemy.tag = typeof(T).Name;
        GameObject aim = Make("Aim", enemy.transform, 0f, 0f);
        Add<Enemy_aimscript>(aim);
        // All kinds share fireRate 0.5 and range 15. The health label and bar are children, so
        // each copy gets its own.
        T script = Add<T>(enemy, "fireRate", 0.5f, "range", 15f, "damage", damage, "maxHealth", maxHealth,
            "healthText", Label(typeof(T).Name + "Health", enemy.transform, ""), "healthBar", Bar("HealthBar", enemy.transform),
            "animator", enemy.AddComponent<Animator>(), "HealBall", heal, "bullet", enemyBullet);
        for (int i = 0; i < barrels; i++)
        {
            // One barrel fills firePoint; more fill firePoint1 upward, spread 15° apart around 0°.
            // Three barrels give -15°, 0° and 15°, and five give -30° to 30°.
            Set(script, barrels == 1 ? "firePoint" : "firePoint" + (i + 1), Arc(aim, 2f, 15f * i - 7.5f * (barrels - 1)));
        }
        return enemy;
    }

    static GameObject Weapon<T>(string name, GameObject gun, GameObject bullet, Aim_Script aim, params object[] fields)
        where T : MonoBehaviour, new()
    {
        GameObject weapon = Make(name, gun.transform, 0f, 0f);
        T script = Add<T>(weapon, fields);
        Set(script, "Bullet", bullet);
        if (aim != null)
        {
            Set(script, "aimScript", aim);
        }
        weapon.SetActive(false);
        return weapon;
    }

    // A fire point ahead of the gun, y units to its side, facing where the gun faces.
    static void Ahead(GameObject weapon, string field, float y)
        => Set(weapon.GetComponent<MonoBehaviour>(), field, Make("FirePoint", weapon.transform, 1.5f, y).transform);

    // A fire point at radius units from its parent, facing out at the given angle.
    static Transform Arc(GameObject parent, float radius, float degrees)
    {
        // At radius 2 and -20° the point is placed at about (1.88, -0.68) and rotated to -20°.
        Transform point = Make("FirePoint", parent.transform, radius * Mathf.Cos(degrees * Mathf.Deg2Rad), radius * Mathf.Sin(degrees * Mathf.Deg2Rad)).transform;
        point.rotation = Quaternion.Euler(0f, 0f, degrees);
        return point;
    }

    static WaveSpawner.Wave Wave(string name, GameObject enemy, int count, float rate)
        => new WaveSpawner.Wave { name = name, enemy = enemy.transform, count = count, rate = rate };

    static UnityEvent Event(UnityAction call)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(call);
        return unityEvent;
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, 0f);
        return made;
    }

    static GameObject Body(string name, Transform parent, float radius, bool isTrigger)
    {
        GameObject body = Make(name, parent, 0f, 0f);
        Collider2D collider = body.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return body;
    }

    // A panel's art is a placeholder: one Text naming it.
    static GameObject Panel(string name, Transform canvas, bool shown, string text)
    {
        GameObject panel = Label(name, canvas, text).gameObject;
        panel.SetActive(shown);
        return panel;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent, 0f, 0f).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static RectTransform Bar(string name, Transform parent)
    {
        // The constructor already gave the object a plain Transform. Adding a RectTransform
        // replaces it, and only then are the parent and the parent's position applied.
        GameObject bar = new GameObject(name);
        RectTransform rect = bar.AddComponent<RectTransform>();
        rect.parent = parent;
        rect.position = parent.position;
        return rect;
    }

    static T Add<T>(GameObject target, params object[] fields) where T : MonoBehaviour, new()
    {
        T script = target.AddComponent<T>();
        // fields alternate name and value, so they must come in pairs: ("speed", 5f) sets speed to
        // 5.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(script, (string)fields[i], fields[i + 1]);
        }
        return script;
    }

    // Sets a serialized field, private ones too; a GameObject given for a Transform field gives its transform.
    static void Set(object script, string name, object value)
    {
        FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A value must already match the field's type, except that a GameObject going into a
        // Transform field is replaced by its transform; arrays are passed as they are.
        field.SetValue(script, value is GameObject o && field.FieldType == typeof(Transform) ? o.transform : value);
    }
}
