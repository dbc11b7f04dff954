// The engine's part of the three scenes: builders that make the objects the scripts look up, with
// the real scripts of src/ on them and their inspector fields set. Art is blank: sprites, clips,
// materials and animator controllers are empty placeholders with names.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// Layer numbers: Level puts the ground on layer 8 and the wall on layer 9, and gives Movement3
    /// the masks 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512, so a layer and its mask must change
    /// together.
    /// </summary>
    public const int Ground = 8, Wall = 9;
    /// <summary>
    /// Each run of Level sets these and Status reads them. Once an object is destroyed, the bool
    /// test on it in Status turns false, even though the field itself is not cleared.
    /// </summary>
    public static GameObject Player, Mob, Boss, Cameras, DeathScreen;
    public static GameObject[] Hearts;

    public static void Register()
    {
        Engine.Register(0, Menu);
        Engine.Register(1, Level);
        Engine.Register(2, Victory);
    }

    /// <summary>
    /// SetParent keeps the world position, so localPosition is set after it to make x and y
    /// relative to the parent. For example, groundCheck, made at (0, -1) under the player at (0,
    /// 1.05), starts at world (0, 0.05).
    /// </summary>
    public static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Each call adds another collider, so an object can carry both a solid body and a wider
    /// trigger, as the mob and the boss do. The collider is returned so that callers can reach its
    /// gameObject.
    /// </summary>
    public static Collider2D Box(GameObject g, float width, float height, bool trigger)
    {
        var box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Assets are named empty objects. The scripts only pass them around, and their names show up
    /// in Status and in the speaker lines.
    /// </summary>
    static T Art<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>
    /// Prepends an "idle" state, so idle is always the default and the given states follow it.
    /// Controller("light", Walk()) gives [idle, walk], and Controller("mob") gives only [idle].
    /// </summary>
    static RuntimeAnimatorController Controller(string name, params AnimatorState[] states) =>
        new RuntimeAnimatorController { name = name, states = states.Prepend(new AnimatorState { name = "idle" }).ToArray() };

    /// <summary>
    /// The walk state is held while the int parameter HspeedInt is not 0. Each call makes its own
    /// walkAudio, so the light and dark controllers do not share one.
    /// </summary>
    static AnimatorState Walk() =>
        new AnimatorState { name = "walk", parameter = "HspeedInt", behaviours = new StateMachineBehaviour[] { new walkAudio() } };

    /// <summary>
    /// Engine.Prefab keeps the object out of the scene, so scripts added to it get no Awake or
    /// Start until Instantiate copies it. The Rigidbody2D is returned because the skill fields are
    /// assigned one.
    /// </summary>
    static Rigidbody2D Prefab(string name, string tag, float size)
    {
        var g = Engine.Prefab(name);
        g.tag = tag;
        Box(g, size, size, true);
        var body = g.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        return body;
    }

    /// <summary>
    /// Each element projectile is a 1 by 1 prefab. Its animator's only state, "cast" with length
    /// 0.3, is the default, and it carries ProjectileForward and a SwordDestruction whose lifeSpan
    /// is set to 1.
    /// </summary>
    static Rigidbody2D Projectile(string name, string tag)
    {
        var body = Prefab(name, tag, 1);
        body.gameObject.AddComponent<Animator>().runtimeAnimatorController =
            new RuntimeAnimatorController { name = name, states = new[] { new AnimatorState { name = "cast", length = 0.3f } } };
        body.gameObject.AddComponent<ProjectileForward>();
        body.gameObject.AddComponent<SwordDestruction>().lifeSpan = 1;
        return body;
    }

    /// <summary>
    /// Program's "click NAME" calls Options.Click on the named object. The values used, 0 for Menu
    /// and 1 for Retry, equal the build indices of the menu and the level.
    /// </summary>
    static void Button(string name, int value, Transform parent = null) => Make(name, 0, 0, parent).AddComponent<Options>().value = value;

    /// <summary>
    /// A solid 2 by 1 box at (0, -1). Program's click sends it OnMouseDown, and both the menu and
    /// the victory scene build it.
    /// </summary>
    static void Exit() => Box(Make("Exit", 0, -1), 2, 1, false).gameObject.AddComponent<Exit>();

    /// <summary>
    /// AddComponent runs Awake at once on an object already in play. A script's Awake therefore
    /// sees the components added before it, but not fields assigned after AddComponent returns.
    /// BGMScript wakes with its AudioSource present and before BGMS is assigned; Start, in the next
    /// frame, sees both.
    /// </summary>
    public static void Menu()
    {
        Box(Make("Play", 0, 1), 2, 1, false).gameObject.AddComponent<Play>();
        Exit();
        var music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<BGMScript>().BGMS = new[] { Art<AudioClip>("menu_theme"), Art<AudioClip>("level_theme") };
        music.AddComponent<DontDestroyScript>();
    }

    /// <summary>
    /// The victory scene offers only a Menu button with value 0 and the Exit box.
    /// </summary>
    public static void Victory()
    {
        Button("Menu", 0);
        Exit();
    }

    public static void Level()
    {
        // The player first: the mobs' Awake look it up.
        Player = Make("Main_character", 0, 1.05f, null, "Player");
        Box(Player, 1, 2, false);
        Player.AddComponent<Rigidbody2D>();
        // Both forms are idle-plus-walk controllers. The player starts with the dark one, which
        // matches the dark sprite being the only active sprite.
        RuntimeAnimatorController lightForm = Controller("light", Walk()), darkForm = Controller("dark", Walk());
        Player.AddComponent<Animator>().runtimeAnimatorController = darkForm;
        // GetComponent returns the first AudioSource added, which is the one holding the footsteps
        // clip; the second has no clip.
        Player.AddComponent<AudioSource>().clip = Art<AudioClip>("footsteps");
        Player.AddComponent<AudioSource>();
        Player.AddComponent<TrailRenderer>();
        var charSprites = Make("charSprites", 0, 0, Player.transform);
        var lightSprite = Make("light_sprite", 0, 0, charSprites.transform);
        var darkSprite = Make("dark_sprite", 0, 0, charSprites.transform);
        lightSprite.AddComponent<SpriteRenderer>();
        darkSprite.AddComponent<SpriteRenderer>();
        lightSprite.SetActive(false);
        // A tagged trigger child the size of the body. It is separate from the characterCollider
        // trigger that CharacterSkills receives.
        Box(Make("PlayerHitBox", 0, 0, Player.transform, "PlayerHitBox"), 1, 2, true);
        var characterCollider = Make("characterCollider", 0, 0, Player.transform);
        Box(characterCollider, 1, 2, true);

        var move = Player.AddComponent<Movement3>();
        move.hspeed = 5;
        move.jumpHeight = 2;
        move.jumpTimer = 0.3f;
        move.wallJumpClimb = new Vector2(4, 6);
        move.wallJumpOff = new Vector2(3, 4);
        move.wallLeap = new Vector2(6, 6);
        move.charSprites = charSprites;
        // One unit below the player's centre, which is half the body's height of 2.
        move.groundCheck = Make("groundCheck", 0, -1, Player.transform).transform;
        // On each side, one wall check is 0.7 out and the other 0.45 out. On the left the far one
        // is high; on the right it is low.
        move.leftWallCheck = Make("leftWallCheck", -0.7f, 0.9f, Player.transform).transform;
        move.leftWallCheck_B = Make("leftWallCheck_B", -0.45f, -0.9f, Player.transform).transform;
        move.rightWallCheck = Make("rightWallCheck", 0.45f, 0.9f, Player.transform).transform;
        move.rightWallCheck_B = Make("rightWallCheck_B", 0.7f, -0.9f, Player.transform).transform;
        move.whatIsGround = 1 << Ground;
        move.whatIsWall = 1 << Wall;

        var change = Player.AddComponent<CharacterChange>();
        // In all three arrays index 0 is the light form and index 1 the dark one, the same order
        // as the form icon's images.
        change.animControllers = new[] { lightForm, darkForm };
        change.character_sprites = new[] { lightSprite, darkSprite };
        change.characterTrailMaterials = new[] { Art<Material>("light_trail"), Art<Material>("dark_trail") };

        var skills = Player.AddComponent<CharacterSkills>();
        // The slash spawns 0.8 to the right of the player's centre, and the four element
        // projectiles spawn 1 to the right.
        skills.slashSpawnPoint = Make("slashSpawnPoint", 0.8f, 0, Player.transform).transform;
        skills.fireSpawnPoint = Make("fireSpawnPoint", 1, 0, Player.transform).transform;
        skills.windSpawnPoint = Make("windSpawnPoint", 1, 0, Player.transform).transform;
        skills.waterSpawnPoint = Make("waterSpawnPoint", 1, 0, Player.transform).transform;
        skills.earthSpawnPoint = Make("earthSpawnPoint", 1, 0, Player.transform).transform;
        skills.characterCollider = characterCollider;
        skills.sfx = new[] { Art<AudioClip>("slash"), Art<AudioClip>("fire") };
        // The slash is a 1.5 square prefab tagged Weapon, with SlashOff (time 1.2) and
        // SkillFollow. The four projectiles below differ only in name and tag.
        skills.slashObj = Prefab("slash", "Weapon", 1.5f);
        skills.slashObj.gameObject.AddComponent<SlashOff>().time = 1.2f;
        skills.slashObj.gameObject.AddComponent<SkillFollow>();
        skills.fireObj_1 = Projectile("fire", "FireProjectile");
        skills.windObj_1 = Projectile("wind", "WindProjectile");
        skills.waterObj_1 = Projectile("water", "WaterProjectile");
        skills.earthObj_1 = Projectile("earth", "EarthProjectile");

        var stats = Player.AddComponent<CharacterStats>();

        // The world, left to right: a wall, the light, the mob, the foregrounds, the boss.
        Box(Make("Ground", 70, -0.5f), 160, 1, false).gameObject.layer = Ground;
        // The ground (160 wide at x 70) and this wall (1 wide, 10 high at x -8.5) are solid and
        // sit on the layers matching Movement3's masks.
        Box(Make("Wall", -8.5f, 5), 1, 10, false).gameObject.layer = Wall;
        Box(Make("LightZone", 10, 2, null, "Light"), 10, 6, true);

        // The mob's hit prefab is a 2 square tagged MobHit; its SwordDestruction keeps the default
        // lifeSpan.
        var mobHit = Prefab("mob_hit", "MobHit", 2);
        mobHit.gameObject.AddComponent<SwordDestruction>();
        Mob = Make("Mob", 28, 1.05f);
        // The mob's controller has only idle. Parameters set on this animator are stored, but they
        // never change its state.
        Make("MobSprite", 0, 0, Mob.transform).AddComponent<Animator>().runtimeAnimatorController = Controller("mob");
        Make("TwigHitSpawn", -2, 0, Mob.transform);
        Make("MobHPBar", 0, 1.5f, Mob.transform).AddComponent<Image>().gameObject.AddComponent<EnemyHPbar5>();
        Box(Mob, 1, 2, false);
        Box(Mob, 5, 2, true);
        Mob.AddComponent<Rigidbody2D>();
        var mobAI = Mob.AddComponent<EnemyAI>();
        mobAI.movespeed = 2;
        mobAI.maxdistance = 2;
        mobAI.locatedistance = 8;
        // These scripts wake as they are added, in the order EnemyAI, MobHealth5, MobAttack4,
        // MobAi, with the Player above already in place.
        Mob.AddComponent<MobHealth5>();
        Mob.AddComponent<MobAttack4>().HitPrefab = mobHit;
        Mob.AddComponent<MobAi>();

        var foregroundZone = Make("ForegroundZone", 38, 2);
        Box(foregroundZone, 4, 6, true);
        // The zone is a 4-wide trigger at x 38, and the two foregrounds at 37 and 39 lie inside
        // that span.
        foregroundZone.AddComponent<ForegroundHide>().foregrounds = new[] { Make("Foreground_1", 37, 3), Make("Foreground_2", 39, 3) };

        Boss = Make("Yinja_Captain", 58, 1.05f);
        Make("BossSprite", 0, 0, Boss.transform).AddComponent<Animator>().runtimeAnimatorController =
            Controller("boss", new AnimatorState { name = "mob_die", tag = "mob_die", parameter = "isDead", length = 1 });
        // A MobHit trigger 2 to the boss's left. It is built active and then turned off, so
        // SetActive(true) later only wakes scripts that have not woken.
        var axe = Make("TikAxeCol", -2, 0, Boss.transform, "MobHit");
        Box(axe, 2, 2, true);
        axe.SetActive(false);
        Box(Boss, 1, 2, false);
        Box(Boss, 5, 2, true);
        Boss.AddComponent<Rigidbody2D>();
        var bossAI = Boss.AddComponent<EnemyAI>();
        // Awake has already run, because enabled is cleared only after AddComponent. The engine
        // sends a disabled behaviour no Start or Update, and Status shows this as "ai off" or "ai
        // on".
        bossAI.enabled = false;
        bossAI.movespeed = 2;
        bossAI.maxdistance = 2;
        bossAI.locatedistance = 15;
        Boss.AddComponent<TikmanangAttack>().TikAxeCol = axe;
        var bossHealth = Boss.AddComponent<TikmanangHealth>();

        // A 4-wide trigger at x 48, ten units before the boss.
        var bossZone = Make("BossZone", 48, 2);
        Box(bossZone, 4, 6, true);
        var bossTrigger = bossZone.AddComponent<BossBattleTrigger>();

        Cameras = Make("Cameras", 0, 2);
        // Make sets only x and y, so the rig is moved to z -10 here. SmoothFollow keeps that z
        // while easing toward the player or toward ArenaCentre (58, 3).
        Cameras.transform.localPosition = new Vector3(0, 2, -10);
        Cameras.AddComponent<SmoothFollow>().bossView = Make("ArenaCentre", 58, 3).transform;

        // The HUD.
        var hud = Make("HUD", 0, 0);
        // Heart_1 to Heart_5 are shared with CharacterStats, and Status counts the active ones.
        Hearts = Enumerable.Range(1, 5).Select(i => Make("Heart_" + i, 0, 0, hud.transform)).ToArray();
        stats.Hearts = Hearts;
        var formIcon = Make("FormIcon", 0, 0, hud.transform);
        formIcon.AddComponent<Image>();
        formIcon.AddComponent<ChangeIcon>().images = new[] { Art<Sprite>("light_icon"), Art<Sprite>("dark_icon") };
        for (var element = 1; element <= 4; element++)
        {
            var icon = Make("ElementIcon_" + element, 0, 0, hud.transform);
            icon.AddComponent<Image>();
            icon.AddComponent<Animator>();
            icon.AddComponent<ElementUIDisable>().element = element;
            var frame = Make("ElementFrame_" + element, 0, 0, hud.transform);
            frame.AddComponent<Image>();
            frame.AddComponent<ElementUIDisable2>().element = element;
        }
        // The canvas is built active, so TikmanangHPbar wakes now; once the canvas is hidden, its
        // Start waits until it is shown. TikmanangHealth and BossBattleTrigger hold this same
        // canvas.
        var bossCanvas = Make("BossHealthCanvas", 0, 0, hud.transform);
        Make("BossHealthBar", 0, 0, bossCanvas.transform).AddComponent<Image>().gameObject.AddComponent<TikmanangHPbar>();
        bossCanvas.SetActive(false);
        bossHealth.healthCanvas = bossTrigger.bossHealthBar = bossCanvas;

        DeathScreen = Make("DeathScreen", 0, 0, hud.transform);
        DeathScreen.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        DeathScreen.AddComponent<FadeToRed>();
        Button("Retry", 1, DeathScreen.transform);
        Button("Menu", 0, DeathScreen.transform);
        DeathScreen.SetActive(false);
        // DeathScreenShow sits on its own active root, because scripts under the hidden
        // DeathScreen get no Start or Update until it is shown.
        Make("DeathScreenShow", 0, 0).AddComponent<DeathScreenShow>().DeathUI = DeathScreen;
        Make("WinScript", 0, 0).AddComponent<WinScript>();
    }

    /// <summary>One line of what the player sees after a frame.</summary>
    public static string Status(int frame)
    {
        // Only the level has a player. Other scenes report the clip on the first live BGMScript's
        // AudioSource, or "-" when there is none.
        var scene = SceneManager.GetActiveScene().buildIndex;
        if (scene != 1)
        {
            var music = Object.FindObjectsOfType(typeof(BGMScript)).Cast<BGMScript>().FirstOrDefault();
            return $"frame {frame} scene {scene} music {(music ? music.GetComponent<AudioSource>().clip?.name : "-")}";
        }
        var move = Player.GetComponent<Movement3>();
        var stats = Player.GetComponent<CharacterStats>();
        // Picks the first element icon whose img colour has red above 1, which white (1) does not
        // reach, and reports its element, or "-" if there is none.
        var icon = Object.FindObjectsOfType(typeof(ElementUIDisable)).Cast<ElementUIDisable>().FirstOrDefault(i => i.img && i.img.color.r > 1);
        // Once the mob's object is destroyed, the bool test on Mob is false and the status reads
        // "gone".
        var mobAnim = Mob ? Mob.GetComponent<EnemyAI>().anim : null;
        var mob = Mob ? $"{Mob.GetComponent<MobHealth5>().currhealth} x {Mob.transform.position.x:0.00}{(mobAnim.GetBool("isMoving") ? " walking" : "")}{(mobAnim.GetBool("isAttackReady") ? " attacks" : "")}" : "gone";
        var boss = Boss ? $"{Boss.GetComponent<TikmanangHealth>().currhealth} ai {(Boss.GetComponent<EnemyAI>().enabled ? "on" : "off")}" : "gone";
        // The casts to Vector2 drop z, so positions print as (x, y) with two decimals.
        return $"frame {frame} scene 1 | player {(Vector2)Player.transform.position} v {Player.GetComponent<Rigidbody2D>().velocity}"
            + $" {(move.facingRight ? "right" : "left")}{(move.grounded ? " grounded" : "")}{(move.wallSliding ? " sliding" : "")}"
            + $" | health {stats.CharHealth} hearts {Hearts.Count(h => h.activeSelf)} {(Player.GetComponent<CharacterChange>().onLight ? "light" : "dark")}"
            + $" element {Player.GetComponent<CharacterSkills>().element_type} lit {(icon ? icon.element.ToString() : "-")}"
            + $" | mob {mob} | boss {boss} | camera {(Vector2)Cameras.transform.position} boss view {(Cameras.GetComponent<SmoothFollow>().bossCameraActive ? "on" : "off")}"
            + $"{(DeathScreen.activeSelf ? " | death screen" : "")}";
    }
}
