// One test per job of the game, played through the start's own scene builders on the stand-in,
// then the rules those jobs rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Holds console output once Load redirects it, so tests can search for lines the game prints,
    /// such as "clicked" or "mob is hit".
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The expected velocities subtract this once for each frame run, so one frame at gravity scale
    /// 1 costs about 0.196.
    /// </summary>
    const float Fall = 9.81f * 0.02f; // one physics step of gravity

    /// <summary>
    /// These are re-read on every access, so after a reload they find the components of the newly
    /// loaded Player.
    /// </summary>
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    static Movement3 Move => Player.GetComponent<Movement3>();
    static CharacterSkills Skills => Player.GetComponent<CharacterSkills>();
    static CharacterStats Stats => Player.GetComponent<CharacterStats>();
    static Animator Anim => Player.GetComponent<Animator>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Output is redirected before LoadScene so that text printed while the scene starts lands in
    /// log. The two frames let the loaded objects update before a test asserts on them.
    /// </summary>
    void Load(int scene)
    {
        Engine.Reset();
        Register();
        System.Console.SetOut(log);
        SceneManager.LoadScene(scene);
        Run(2);
    }

    /// <summary>
    /// The same keys are held on every frame; with no keys the frames run with nothing pressed,
    /// which tests use to release a key.
    /// </summary>
    static void Run(int frames, params string[] keys)
    {
        for (var i = 0; i < frames; i++) Engine.Frame(keys);
    }

    /// <summary>Runs frames until done, at most 300; returns how many it ran.</summary>
    static int Until(System.Func<bool> done)
    {
        // done is checked before each frame, so 0 means it already held. 300 means it never held,
        // which tests assert to show that something did not happen.
        var frames = 0;
        for (; frames < 300 && !done(); frames++) Run(1);
        return frames;
    }

    /// <summary>
    /// Keeps the height at 1; judging by LightZoneSwitchesTheForm, x = 10 is in the light and x = 0
    /// in the dark.
    /// </summary>
    static void Place(float x) => Player.transform.position = new Vector3(x, 1);

    /// <summary>A trigger of that tag touches the point for one frame, then goes.</summary>
    static void Touch(string tag, Vector3 at)
    {
        // The trigger lives for exactly one frame, so the touch begins once. The frame after
        // Destroy ends the touch before the caller asserts.
        var hit = new GameObject(tag) { tag = tag };
        hit.transform.position = at;
        hit.AddComponent<Collider2D>().isTrigger = true;
        Run(1);
        Object.Destroy(hit);
        Run(1);
    }

    [Fact]
    public void PlayLoadsTheLevel()
    {
        Load(0);
        // The message is sent straight to the Play object, as a mouse click would be; the next
        // frame gives the load time to happen.
        GameObject.Find("Play").SendMessage("OnMouseDown");
        Run(1);
        Assert.Contains("clicked", log.ToString());
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ButtonsLoadTheirScene()
    {
        Load(1);
        var before = Player;
        // Health 0 brings up the death screen whose Retry button is clicked next.
        Stats.CharHealth = 0;
        Run(1);
        GameObject.Find("Retry").GetComponent<Options>().Click();
        Run(1);
        // Retry must build scene 1 anew: a different Player object and a hidden death screen.
        Assert.True(Scene == 1 && Player != before && !DeathScreen.activeSelf);
        Load(2);
        GameObject.Find("Menu").GetComponent<Options>().Click();
        Run(1);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void ExitQuits()
    {
        Load(0);
        var quit = false;
        // The handler is added only around the click and removed straight after, so it cannot set
        // quit during a later test.
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        GameObject.Find("Exit").SendMessage("OnMouseDown");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void OneMusicObjectLivesOnAcrossScenes()
    {
        Load(0);
        // Single throws if a second BGMScript exists, so loading a scene must never add a copy.
        var music = (BGMScript)Object.FindObjectsOfType(typeof(BGMScript)).Single();
        var source = music.GetComponent<AudioSource>();
        Assert.Same(music.BGMS[0], source.clip);
        SceneManager.LoadScene(1);
        Run(2);
        // A Unity object converts to false once destroyed, so this checks that the music object
        // survived the scene change.
        Assert.True(music);
        // Clearing the clip shows that returning to scene 0 sets the first track again rather than
        // leaving the old one.
        source.clip = null;
        SceneManager.LoadScene(0);
        Run(2);
        Assert.Same(music, Object.FindObjectsOfType(typeof(BGMScript)).Single());
        Assert.Same(music.BGMS[0], source.clip);
    }

    [Fact]
    public void RunFollowsTheKeys()
    {
        Load(1);
        // The first AudioSource on the player is taken to be the footsteps.
        var footsteps = Player.GetComponents<AudioSource>()[0];
        Run(5, "d");
        Assert.Equal(5, Body.velocity.x);
        Assert.True(Move.facingRight && Move.charSprites.transform.localScale.x > 0 && footsteps.isPlaying);
        Assert.True(Anim.GetBool("isGrounded") && Anim.GetInteger("HspeedInt") == 1);
        Assert.Contains("test", log.ToString()); // walkAudio ran on entering the walk state
        Run(5, "a");
        Assert.Equal(-5, Body.velocity.x);
        Assert.True(!Move.facingRight && Move.charSprites.transform.localScale.x < 0 && footsteps.isPlaying);
        // One frame with no keys is enough to stop the sound and drop the walk state.
        Run(1);
        Assert.False(footsteps.isPlaying);
        Assert.Equal(0, Anim.GetInteger("HspeedInt"));
        // After a jump, holding d for ten frames runs while airborne: no footsteps play, and
        // VspeedFloat is still positive because the player is rising.
        Run(1, "space");
        Run(10, "d");
        Assert.False(Move.grounded || footsteps.isPlaying);
        Assert.True(Anim.GetFloat("VspeedFloat") > 0);
    }

    [Fact]
    public void JumpLaunchesOnlyFromTheGround()
    {
        Load(1);
        // The launch speed for a jump height of 2 is sqrt(2 × 9.81 × 2) ≈ 6.264, plus 0.1, which
        // gives ≈ 6.364.
        var launch = Mathf.Sqrt(2 * 9.81f * 2) + 0.1f;
        Run(1, "space");
        // The jump frame also applies one gravity step, so the check is 6.364 − 0.196 ≈ 6.168 to
        // three places.
        Assert.Equal(launch - Fall, Body.velocity.y, 3);
        Assert.True(Anim.GetBool("jumpTrigger") && Move.jumping);
        // After 20 frames the player is still rising at about 6.168 − 3.924 ≈ 2.244 but is no
        // longer jumping. A second space must not launch again, so only gravity changes the
        // velocity.
        Run(20);
        Assert.False(Move.jumping);
        var rising = Body.velocity.y;
        Run(1, "space");
        Assert.Equal(rising - Fall, Body.velocity.y, 3);

        // A separate body tests Jump on its own: its ground check is its own transform, and it
        // looks only at the Ground layer.
        var jump = Make("body", 100, 0.4f).AddComponent<Jump>();
        var body = jump.gameObject.AddComponent<Rigidbody2D>();
        jump.jumpHeight = 2;
        jump.groundCheck = jump.transform;
        jump.whatIsGround = 1 << Ground;
        Run(1, "w");
        // Unlike the player, this body shows the full launch speed on its first frame, with no
        // gravity step taken off.
        Assert.Equal(launch, body.velocity.y, 3);
        Run(10, "w");
        // Holding w does not launch again: ten frames only take ten gravity steps off, 6.364 −
        // 1.962 ≈ 4.402.
        Assert.Equal(launch - 10 * Fall, body.velocity.y, 3);
    }

    [Fact]
    public void WallSlideCapsOnlyFastFallsAndWallJumpsPushAway()
    {
        Load(1);
        // This spot puts a wall on the player's left, so three frames of holding a start a wall
        // slide facing left.
        Player.transform.position = new Vector3(-7.45f, 5);
        Run(3, "a");
        Assert.True(Move.wallSliding && !Move.facingRight && Anim.GetBool("isWallGrab"));
        // A fall of 5 is capped to 3 before gravity acts, giving −3 − 0.196 ≈ −3.196.
        Body.velocity = new Vector2(0, -5);
        Run(1, "a");
        Assert.Equal(-3 - Fall, Body.velocity.y, 3);
        // A fall of 2 is already under the cap, so only gravity applies: ≈ −2.196.
        Body.velocity = new Vector2(0, -2);
        Run(1, "a");
        Assert.Equal(-2 - Fall, Body.velocity.y, 3);
        // Space during the slide pushes away from the wall, 4 to the right and 6 up, less one
        // gravity step.
        Run(1, "a", "space");
        Assert.Equal(new Vector2(4, 6 - Fall), Body.velocity);

        Player.transform.position = new Vector3(-7.45f, 5);
        Body.velocity = default;
        Run(2, "a");
        // With both a and d held on the jump frame, the player still faces left and gets the
        // smaller push of 3 and 4.
        Run(1, "a", "d", "space");
        Assert.False(Move.facingRight);
        Assert.Equal(new Vector2(3, 4 - Fall), Body.velocity);
    }

    [Fact]
    public void LightZoneSwitchesTheForm()
    {
        Load(1);
        var change = Player.GetComponent<CharacterChange>();
        var icon = GameObject.Find("FormIcon");
        // Index 0 is the light form at x = 10 and index 1 the dark form at x = 0. The sprite,
        // animator controller, trail material and icon must all switch together.
        for (var dark = 0; dark <= 1; dark++)
        {
            Place(dark == 0 ? 10 : 0);
            Run(1);
            Assert.Equal(dark == 0, change.onLight);
            Assert.True(change.character_sprites[dark].activeSelf && !change.character_sprites[1 - dark].activeSelf);
            Assert.Same(change.animControllers[dark], Anim.runtimeAnimatorController);
            Assert.Same(change.characterTrailMaterials[dark], Player.GetComponent<TrailRenderer>().material);
            Assert.Same(icon.GetComponent<ChangeIcon>().images[dark], icon.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void SlashAppearsFollowsAndGoes()
    {
        Load(1);
        // Two frames holding a turn the player left, so the slash must spawn flipped, with x scale
        // −1.
        Run(2, "a");
        Run(1, "u");
        Assert.True(Anim.GetBool("AttackTrigger"));
        Assert.Contains("Main_character plays once slash", log.ToString());
        var slash = GameObject.Find("slash");
        Assert.Equal(Skills.slashSpawnPoint.position, slash.transform.position);
        Assert.Equal(-1, slash.transform.localScale.x);
        // Moving the player checks that the slash keeps to the spawn point instead of staying
        // where it appeared.
        Place(3);
        Run(1);
        Assert.Equal(Skills.slashSpawnPoint.position, slash.transform.position);
        // Thirteen frames after the attack, the slash object has been destroyed.
        Run(12);
        Assert.False(slash);
    }

    [Fact]
    public void ElementCyclesInTheLightAndIsRememberedThroughTheDark()
    {
        Load(1);
        // In the dark the element is 0; the first frame in the light brings it to 1.
        Assert.Equal(0, Skills.element_type);
        Place(10);
        Run(1);
        Assert.Equal(1, Skills.element_type);
        // Each o press, with a key-free frame after it, advances the element by one and wraps from
        // 4 back to 1.
        foreach (var element in new[] { 2, 3, 4, 1, 2 })
        {
            Run(1, "o");
            Run(1);
            Assert.Equal(element, Skills.element_type);
        }
        // Only element 2's icon and frame are lit, with red above 1, and only that icon's animator
        // runs.
        foreach (ElementUIDisable icon in Object.FindObjectsOfType(typeof(ElementUIDisable)))
            Assert.Equal(icon.element == 2, icon.img.color.r > 1 && icon.anim.enabled);
        foreach (ElementUIDisable2 frame in Object.FindObjectsOfType(typeof(ElementUIDisable2)))
            Assert.Equal(frame.element == 2, frame.img.color.r > 1);
        // Going dark resets the element to 0, but returning to the light restores the 2 chosen
        // earlier instead of starting again at 1.
        Place(0);
        Run(1);
        Assert.Equal(0, Skills.element_type);
        Place(10);
        Run(1);
        Assert.Equal(2, Skills.element_type);
    }

    [Fact]
    public void EachElementCastsItsProjectile()
    {
        Load(1);
        Place(10);
        // The player is put in the light and faces left, so every projectile must spawn with x
        // scale −1.
        Run(2, "a");
        var points = new[] { Skills.fireSpawnPoint, Skills.windSpawnPoint, Skills.waterSpawnPoint, Skills.earthSpawnPoint };
        var names = new[] { "fire", "wind", "water", "earth" };
        for (var element = 1; element <= 4; element++)
        {
            // Presses o until the wanted element comes up; Until stops this after 300 frames at
            // most.
            Until(() => { Run(1, "o"); return Skills.element_type == element; });
            Run(1, "i");
            var projectile = GameObject.Find(names[element - 1]);
            Assert.Equal(points[element - 1].position, projectile.transform.position);
            Assert.Equal(-1, projectile.transform.localScale.x);
            // Casting locks movement and starts the cooldown, and for element 2, wind, the
            // character collider is switched off.
            Assert.True(!Move.enabled && Skills.skillOnCooldown);
            Assert.Equal(element != 2, Skills.characterCollider.activeSelf);
            // The projectile stays still for its first ten frames, then moves right by frame
            // twenty.
            Run(10);
            Assert.Equal(0, projectile.GetComponent<Rigidbody2D>().velocity.x);
            Run(10);
            Assert.True(projectile.GetComponent<Rigidbody2D>().velocity.x > 0);
            // About 53 frames after the cast, movement, the cooldown flag and the collider are all
            // back.
            Run(32);
            Assert.True(Move.enabled && !Skills.skillOnCooldown && Skills.characterCollider.activeSelf);
        }
        Assert.Contains("Main_character plays once fire", log.ToString());
    }

    [Fact]
    public void HitsCostHeartsUntilDeath()
    {
        Load(1);
        var sprite = Player.GetComponentInChildren<SpriteRenderer>();
        // Health starts at 5, and each MobHit touch takes one heart.
        for (var health = 4; health >= 1; health--)
        {
            Touch("MobHit", Player.transform.position);
            Assert.Equal(health, Stats.CharHealth);
            // The sprite flashes red on a hit and is white again twelve frames later.
            Assert.Equal(new Color(255, 0, 0), sprite.color);
            Run(12);
            Assert.Equal(new Color(255, 255, 255), sprite.color);
            Assert.Equal(health, Hearts.Count(h => h.activeSelf));
        }
        var hitBox = GameObject.Find("PlayerHitBox");
        // The fifth hit takes health to 0. The hit box, movement and player are switched off, the
        // death screen shows, and ten frames later its image has red above 0.
        Touch("MobHit", Player.transform.position);
        Assert.True(!hitBox.activeSelf && !Move.enabled && !Player.activeSelf && DeathScreen.activeSelf);
        Run(10);
        Assert.True(DeathScreen.GetComponent<Image>().color.r > 0);
    }

    [Fact]
    public void MobChasesStopsAndTurns()
    {
        Load(1);
        var ai = Mob.GetComponent<EnemyAI>();
        var x = Mob.transform.position.x;
        Mob.transform.position = new Vector3(x, 1); // level with the player, so the chase runs straight
        // At x = 21 the player is within chase range, so within two frames the mob moves toward it
        // with a falling x.
        Place(21);
        Run(2);
        Assert.True(ai.isMoving && Mob.transform.position.x < x);
        // Twenty more single frames show that the moving flag and the animator bool hold on every
        // frame, not just at the start.
        Assert.All(Enumerable.Range(0, 20), _ => { Run(1); Assert.True(ai.isMoving && ai.anim.GetBool("isMoving")); });
        // After 200 frames the mob has stopped 1.9 to 2 units from the player.
        Run(200);
        Assert.InRange(Vector3.Distance(Player.transform.position, Mob.transform.position), 1.9f, 2);
        Assert.False(ai.isMoving);
        // With the player 4 units to the right, the mob turns, which shows as a right vector with
        // x = −1.
        Place(Mob.transform.position.x + 4);
        Run(2);
        Assert.Equal(-1, Mob.transform.right.x, 3);
    }

    [Fact]
    public void MobHitsEveryWaitTimeInRange()
    {
        Load(1);
        var twig = GameObject.Find("TwigHitSpawn").transform;
        var anim = Mob.GetComponentInChildren<Animator>();
        Place(26);
        var frames = 0; // since the attack timer last reset
        // Two attacks in a row, taking health from 5 to 4 and then to 3.
        for (var health = 4; health >= 3; health--)
        {
            // The count must reach 95 to 101 frames before a mob_hit object exists, and the hit
            // spawns at the twig point.
            frames += Until(() => GameObject.Find("mob_hit"));
            Assert.InRange(frames, 95, 101);
            Assert.True(anim.GetBool("isAttackReady"));
            Assert.Equal(twig.position, GameObject.Find("mob_hit").transform.position);
            Run(1);
            Assert.False(anim.GetBool("isAttackReady"));
            Assert.Equal(health, Stats.CharHealth);
            Run(10);
            Assert.False(GameObject.Find("mob_hit"));
            // The frames run after the hit are carried into the next count as 10.
            frames = 10;
        }
        // At x = 10 the player is out of reach, so no hit spawns in 300 frames.
        Place(10);
        Assert.Equal(300, Until(() => GameObject.Find("mob_hit")));
    }

    [Fact]
    public void SlainMobDiesAndHealsThePlayer()
    {
        Load(1);
        var health = Mob.GetComponent<MobHealth5>();
        var anim = Mob.GetComponentInChildren<Animator>();
        // A Weapon touch costs 10 of 150, so the bar fills to 140/150 ≈ 0.933.
        Touch("Weapon", Mob.transform.position);
        Assert.Equal(140, health.currhealth);
        Assert.True(anim.GetBool("hitTrigger"));
        Assert.Contains("mob is hit", log.ToString());
        Assert.Equal(140f / 150, Mob.GetComponentInChildren<Image>().fillAmount, 3);
        // Health is set straight to 0; two frames start the death state and switch off the AI.
        health.currhealth = 0;
        Run(2);
        Assert.True(anim.GetBool("isDead") && !Mob.GetComponent<EnemyAI>().enabled);
        // The mob is destroyed 47 to 50 frames later, and the player ends at 6 health, one more
        // than at the start.
        Assert.InRange(Until(() => !Mob), 47, 50);
        Assert.Equal(6, Stats.CharHealth);
    }

    [Fact]
    public void EachWeaponCostsItsDamageAndOtherTagsNothing()
    {
        Load(1);
        // The mob and the boss are checked against the same damage table; health is read through a
        // delegate because their health components differ.
        var targets = new (GameObject target, System.Func<float> health)[]
        {
            (Mob, () => Mob.GetComponent<MobHealth5>().currhealth),
            (Boss, () => Boss.GetComponent<TikmanangHealth>().currhealth),
        };
        foreach (var (target, health) in targets)
        {
            // Water costs 15, the other weapon tags 10 each, and an Untagged trigger costs
            // nothing.
            foreach (var (tag, damage) in new[] { ("Weapon", 10), ("FireProjectile", 10), ("WindProjectile", 10), ("WaterProjectile", 15), ("Untagged", 0) })
            {
                var before = health();
                Touch(tag, target.transform.position);
                Assert.Equal(before - damage, health());
            }
            // Earth is not checked for damage but must throw the target upward faster than 10.
            Touch("EarthProjectile", target.transform.position);
            Assert.True(target.GetComponent<Rigidbody2D>().velocity.y > 10);
        }
    }

    [Fact]
    public void MobHit5TakesA3DWeaponOncePerCooldown()
    {
        Load(1);
        var health = Mob.GetComponent<MobHealth5>();
        // A 3D trigger hit box carrying MobHit5 is placed under the mob's animator object and is
        // hit by a solid 3D weapon.
        var box = Make("MobHitBox", 0, 0, Mob.GetComponentInChildren<Animator>().transform);
        box.AddComponent<Collider>().isTrigger = true;
        box.AddComponent<MobHit5>();
        var weapon = new GameObject("weapon") { tag = "Weapon" };
        weapon.AddComponent<Collider>();
        // Each round keeps the weapon away for wait frames, then touches for one frame. The first
        // hit takes 150 to 135, a second after 2 frames does nothing, and one after 15 frames
        // takes it to 120.
        foreach (var (wait, expected) in new[] { (1, 135), (2, 135), (15, 120) })
        {
            weapon.transform.position = new Vector3(100, 100);
            Run(wait);
            weapon.transform.position = Mob.transform.position;
            Run(1);
            Assert.Equal(expected, health.currhealth);
        }
    }

    [Fact]
    public void BossZoneStartsTheFightAndMovesTheCamera()
    {
        Load(1);
        var camera = Cameras.transform;
        // After twenty frames running right, the camera has moved right but lags behind the
        // player, and it stays at depth −10.
        Run(20, "d");
        Assert.True(camera.position.x > 0 && camera.position.x < Player.transform.position.x && camera.position.z == -10);
        // At x = 47 the player is in the boss zone: one frame enables the boss AI, the boss health
        // canvas and the camera's boss mode.
        Place(47);
        Run(1);
        Assert.True(Boss.GetComponent<EnemyAI>().enabled && GameObject.Find("BossHealthCanvas") && Cameras.GetComponent<SmoothFollow>().bossCameraActive);
        // After 300 frames the camera has settled near (58, 3).
        Run(300);
        Assert.Equal(new Vector2(58, 3), new Vector2(Mathf.RoundToInt(camera.position.x), Mathf.RoundToInt(camera.position.y)));
    }

    [Fact]
    public void BossSwingsItsAxeWhileThePlayerIsInRange()
    {
        Load(1);
        var axe = Boss.GetComponent<TikmanangAttack>().TikAxeCol;
        // At x = 56 the axe collider appears within 95 to 101 frames. One frame later it is off
        // again and the player is down from 5 to 4.
        Place(56);
        Assert.InRange(Until(() => axe.activeSelf), 95, 101);
        Assert.True(Boss.GetComponentInChildren<Animator>().GetBool("isAttackReady"));
        Run(1);
        Assert.False(axe.activeSelf);
        Assert.Equal(4, Stats.CharHealth);
        // At x = 40 the player is out of range, so the axe stays off for 300 frames.
        Place(40);
        Assert.Equal(300, Until(() => axe.activeSelf));
    }

    [Fact]
    public void BeatenBossWaitsForItsDeathStateThenWins()
    {
        Load(1);
        var health = Boss.GetComponent<TikmanangHealth>();
        var anim = Boss.GetComponentInChildren<Animator>();
        // The boss zone is entered first so the health bar exists; one Weapon hit leaves it 95%
        // full.
        Place(47);
        Run(1);
        Touch("Weapon", Boss.transform.position);
        Assert.Equal(0.95f, GameObject.Find("BossHealthBar").GetComponent<Image>().fillAmount, 3);
        // An empty controller keeps the boss from reaching its death state. For 100 frames it is
        // dead and its attack and canvas are gone, but there is no win yet.
        var dying = anim.runtimeAnimatorController;
        anim.runtimeAnimatorController = new RuntimeAnimatorController();
        health.currhealth = 0;
        Run(100);
        Assert.True(anim.GetBool("isDead") && !Boss.GetComponent<TikmanangAttack>().enabled && !GameObject.Find("BossHealthCanvas"));
        Assert.False(health.isWin);
        // With the real controller back, scene 2 loads 50 to 52 frames later and the win is set.
        anim.runtimeAnimatorController = dying;
        Assert.InRange(Until(() => Scene == 2), 50, 52);
        Assert.True(health.isWin);
    }

    [Fact]
    public void ForegroundsHideWhileThePlayerIsInside()
    {
        Load(1);
        var foregrounds = GameObject.Find("ForegroundZone").GetComponent<ForegroundHide>().foregrounds;
        // x = 38 is inside the foreground zone and x = 34 outside; one frame at each shows the
        // foregrounds hiding and coming back.
        Place(38);
        Run(1);
        Assert.All(foregrounds, f => Assert.False(f.activeSelf));
        Place(34);
        Run(1);
        Assert.All(foregrounds, f => Assert.True(f.activeSelf));
    }

    [Fact]
    public void ConsumableGoesOnlyWhenTheCharacterTouchesIt()
    {
        // Built without a scene, by reset alone, so only these objects exist; all of them stay at
        // the origin and overlap.
        Engine.Reset();
        var consumable = new GameObject("consumable");
        consumable.AddComponent<Collider>().isTrigger = true;
        consumable.AddComponent<ConsumableTrigger>();
        // A solid rock touching the consumable for two frames must not remove it; only the object
        // tagged Character_Collider does.
        new GameObject("rock").AddComponent<Collider>();
        Run(2);
        Assert.True(consumable);
        new GameObject("character") { tag = "Character_Collider" }.AddComponent<Collider>();
        Run(1);
        Assert.False(consumable);
    }
}
