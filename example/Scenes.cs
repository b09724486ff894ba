// The scenes, built in code as the Unity editor would hold them. Art and sound are blank
// placeholders: boxes for what something touches, no clips but the dragon's silent one, which has a
// length. The ground's top is at y -5.1 and the level runs right from the player at x 0 to the flag
// at x 104.
using UnityEngine;

/// <summary>
/// Each builder makes its whole scene from nothing. When a LoadLevel is pending, Engine.Frame
/// destroys every object, then calls the builder registered under that name, so nothing carries
/// over from the previous scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers become masks as 1 &lt;&lt; layer: the walls' mask is 1 &lt;&lt; 9 = 512 and
    /// the player's is 1 &lt;&lt; 8 = 256. CircleCast only finds colliders whose object's layer bit
    /// is set in the mask.
    /// </summary>
    public const int playerLayer = 8, wallLayer = 9;

    public static void Register()
    {
        // The level select is a single object; Program presses its chonlvl with the typed level
        // number.
        Engine.scenes["lvlgame"] = () => Obj("level select", 0, 0).AddComponent<mangerlvlgame>();
        Engine.scenes["loading"] = Loading;
        // The same layout under both names, so that an unlocked next level can be played.
        Engine.scenes["lvl1"] = Level;
        Engine.scenes["lvl2"] = Level;
    }

    /// <summary>
    /// The four tips are made inactive, so Program's status shows tip 0 until a script activates
    /// one; the slider's value is what the status prints as loading.
    /// </summary>
    static void Loading()
    {
        var l = Obj("loading", 0, 0).AddComponent<codemangerloadng>();
        l.helpp = new GameObject[4];
        for (int i = 0; i < 4; i++) l.helpp[i] = Prefab("tip " + (i + 1));
        l.loading = Obj("loading bar", 0, 0).AddComponent<UISlider>();
        l.timeload = 3;
        l.giatridung = 1.5f;
    }

    static void Level()
    {
        // A centre at y -5.6 with height 1 puts the top at -5.1. At 140 wide around x 50 it
        // reaches from x -20 to x 120, past the flag and the girl's start at x 108.
        var ground = Obj("ground", 50, -5.6f, "map");
        // Two boxes: the solid one is what a falling body lands on, and the trigger one brings the
        // "map" tag into trigger entries. The solid box is added first, so
        // GetComponent<Collider2D> returns it.
        Box(ground, 140, 1, false);
        Box(ground, 140, 1);

        var m = Obj("hud", 0, 0).AddComponent<codemanger>();
        m.life = Obj("life", 0, 0).AddComponent<UILabel>();
        m.time = Obj("time", 0, 0).AddComponent<UILabel>();
        m.gold = Obj("gold", 0, 0).AddComponent<UILabel>();
        m.exit = Obj("pause button", 0, 0).AddComponent<UISprite>();
        m.bangpause = Obj("pause panel", 0, 0);
        m.banglose = Prefab("lose panel");
        m.bangwin = Prefab("win panel");
        m.buttondrection = Obj("direction buttons", 0, 0);
        m.clock = Obj("clock", 0, 0);

        // At y -4.65 and scale 1.8, the 0.5 box is 0.9 high, so its bottom is -4.65 - 0.45 = -5.1,
        // exactly on the ground's top.
        var player = Obj("Player", 0, -4.65f, "Player");
        player.layer = playerLayer;
        player.transform.localScale = new Vector3(1.8f, 1.8f, 1);
        // The player's only box is solid, so it lands on the ground, and any trigger box it
        // overlaps sends OnTriggerEnter2D to the scripts of both objects.
        Box(player, 0.5f, 0.5f, false);
        // With gravityScale 3.5, the body gains 9.81 × 3.5 ≈ 34.3 units/s of downward speed per
        // second of scaled time.
        player.AddComponent<Rigidbody2D>().gravityScale = 3.5f;
        player.AddComponent<Animator>();
        player.AddComponent<TweenColor>().enabled = false;
        player.AddComponent<SpriteRenderer>();
        var p = player.AddComponent<codeplayer>();
        p.audiosource = player.AddComponent<AudioSource>();
        p.audiosourcechongchong = player.AddComponent<AudioSource>();
        p.audiosourceban = player.AddComponent<AudioSource>();
        p.audiosourcebg = player.AddComponent<AudioSource>();
        // Three empty clip slots; an AudioSource with a null clip never reports isPlaying.
        p.musicban = new AudioClip[3];
        // Obj takes world positions, so under the player's 1.8 scale the probe's local x becomes
        // 0.55 / 1.8 ≈ 0.31, keeping it 0.55 right of the player's centre.
        p.pointchecktuong = Obj("wall probe", 0.55f, -4.65f, parent: player).transform;
        p.poinchongchong = Obj("propeller point", 0, -4.1f, parent: player).transform;
        // 512, that is 1 << wallLayer; only the two objects at x 43 and x 49 are on that layer.
        p.layer = 1 << wallLayer;
        // Three separate inactive sword objects, each with its own hit-effect prefab.
        p.sword = new[] { Sword(), Sword(), Sword() };
        p.checkpoint = Obj("respawn", 0, -4.6f).transform;
        p.pointcheck = Prefab("checkpoint flag");
        p.effectlight = Prefab("light");
        p.playerdie = Prefab("player body");
        p.effectjump = Prefab("jump dust");
        p.effectrelive = Prefab("relive light");
        p.chongchongg = Prefab("propeller");
        p.life = 3;
        p.timee = 300;
        p.force = p.forcelate = 600;
        p.coudownsword = 0.5f;
        p.a = 0.5f;
        p.cameracheck = true;
        Obj("camera", 3, 0).AddComponent<codecamera>();

        // Pickups and hazards are trigger boxes on the player's path. At y -4.8 a 0.5 box spans
        // -5.05 to -4.55, which lies inside the player's -5.1 to -4.2, so walking past one enters
        // it.
        Thing("checkpoint", 4);
        Thing("coin", 6);
        Thing("addlive", 8);
        Thing("upitemlvl2", 10);
        Thing("upitemlvl3", 14);
        Thing("battu", 16);
        Thing("chongchong", 18);

        // The box's opened form is an inactive prefab tagged boxitem, whose codeboxitem holds a
        // coin prefab.
        var box = Thing("box", 20, -4.7f, 0.8f, 0.8f).AddComponent<codebox>();
        box.boxopen = Prefab("open box", "boxitem", 0.8f);
        box.boxopen.AddComponent<codeboxitem>().item = new[] { Prefab("coin", "coin") };
        // This object has no collider; it only holds the prefab tagged chongchong.
        Obj("propeller box maker", 23, -3).AddComponent<codebornboschongchong>().boxchongchong = Prefab("propeller box", "chongchong");

        Thing("ongnuoc", 26, -4.6f, 1, 1);
        Thing("hoaanthit", 30);
        Thing("thanhdie", 32);
        Thing("water", 34);
        Thing("saw", 36).AddComponent<coderangcua>();

        // The plank is a child of a path object at the same point, so its local position starts at
        // (0, 0). Its solid box lets a falling body stand on it, and its trigger box carries the
        // thanhgo tag.
        var plank = Obj("plank", 40, -3.5f, "thanhgo", Obj("plank path", 40, -3.5f));
        Box(plank, 2, 0.3f, false);
        Box(plank, 2, 0.3f);
        var t = plank.AddComponent<codethanhgo>();
        t.speed = 0.02f;
        t.rangermax = 2;

        // Walls are trigger boxes only, on wallLayer; at 2 high around y -4.1 they span -5.1 to
        // -3.1. With no solid box, the physics never stops a body at them; only trigger entry and
        // casts with mask 512 find them.
        Thing("map", 43, -4.1f, 1, 2, "wall").layer = wallLayer;
        Thing("map", 49, -4.1f, 1, 2, "wall").layer = wallLayer;
        // The mushroom stands between the two walls. Its probe sits 0.4 left of its centre, and
        // its mask 512 lets its casts find only those walls.
        var mushroom = Thing("enermy", 46, -4.8f, 0.6f, 0.6f, "mushroom");
        var n = mushroom.AddComponent<codeenermynam>();
        n.speed = -0.02f;
        n.heal = 2;
        n.die = Prefab("mushroom die");
        n.point = Obj("mushroom probe", 45.6f, -4.8f, parent: mushroom);
        n.layer = 1 << wallLayer;
        n.item = new[] { Prefab("coin", "coin") };

        // The bee is the "ong": stomped from above it dies, touched from below it kills.
        var bee = Obj("bee", 56, -3.8f, "ong", Obj("bee path", 56, -3.8f));
        // The bee has a trigger box and no Rigidbody2D, so gravity never acts on it.
        Box(bee, 0.5f, 0.5f);
        var f = bee.AddComponent<codeenermyfly>();
        f.speed = 0.03f;
        f.rangemax = 2;
        f.heal = 2;
        f.ongdie = Prefab("bee die");
        f.box = new[] { Prefab("item box", "boxitem") };
        f.audio = bee.AddComponent<AudioSource>();

        // At 0.4 high around y -4.9, the worm's box spans -5.1 to -4.7, resting on the ground's
        // top.
        Thing("enermy", 60, -4.9f, 0.6f, 0.4f, "worm").AddComponent<codeenermyinearth>().giundie = Prefab("worm die");

        var fish = Thing("ca", 64, -5.5f, name: "fish");
        fish.AddComponent<Rigidbody2D>();
        var c = fish.AddComponent<codeca>();
        c.cajump = 300;
        c.cadie = Prefab("fish die");

        // At 1.4 high around y -4.4, the dragon spans -5.1 to -3.7; its mouth point is 0.8 left of
        // its centre.
        var dragon = Thing("enermy", 70, -4.4f, 1.4f, 1.4f, "dragon");
        var d = dragon.AddComponent<codedagon>();
        // Each fireball copy starts at velocity (-4, 0) with no gravity, so it flies straight left
        // at 4 units/s.
        d.dan = Fly(Prefab("fireball", "hoaanthit"), -4, 0);
        d.dan.AddComponent<codefire>();
        d.pointdan = Obj("dragon mouth", 69.2f, -4.4f, parent: dragon).transform;
        d.coudown = 2;
        d.die = Prefab("dragon die");
        d.heal = 3;
        d.audiosourceban = dragon.AddComponent<AudioSource>();
        // This is the one clip with a length: after Play, the source reports isPlaying for 0.5 s
        // of scaled time, which is 30 frames at timeScale 1.
        d.musicban = new AudioClip { length = 0.5f };
        d.rangercheckplayer = 4;
        // 256, that is 1 << playerLayer; the player is the only object on layer 8.
        d.layer = 1 << playerLayer;

        var canon = Obj("canon", 76, -4.6f);
        var cn = canon.AddComponent<codecanon>();
        // Bomb copies start at (-5, 3) with gravity scale 1, so they arc: the upward speed of 3
        // runs out after 3 / 9.81 ≈ 0.31 s.
        cn.bom = Fly(Prefab("bomb", "bom", 0.3f), -5, 3, 1);
        cn.coudown = 2;
        cn.point = -0.8f;
        cn.rangercheckplayer = 5;
        cn.layer = 1 << playerLayer;
        cn.audio = canon.AddComponent<AudioSource>();

        // Both bosses stand in a parent on the ground, so local y 0.9 is world y -4.2.
        var rockBoss = Obj("rock boss", 84, -4.2f, "bossrock", Obj("rock boss ground", 84, -5.1f));
        Box(rockBoss, 1.8f, 1.8f);
        rockBoss.AddComponent<Animator>();
        var r = rockBoss.AddComponent<codebossrock>();
        r.speed = 0.02f;
        r.maxrange = 3;
        r.rangercheckplayer = 3;
        r.layer = 1 << playerLayer;
        r.rock = Prefab("rock", "rock", 0.4f);
        r.rock.AddComponent<Rigidbody2D>();
        r.rock.AddComponent<coderock>();
        r.coudown = 1.5f;
        r.heal = 5;
        r.item = new[] { Prefab("sword up", "upitemlvl2") };
        r.bossdie = Prefab("rock boss die");
        r.audio = rockBoss.AddComponent<AudioSource>();

        var gunBoss = Obj("gun boss", 94, -4.2f, "enermy", Obj("gun boss ground", 94, -5.1f));
        Box(gunBoss, 1.8f, 1.8f);
        var g = gunBoss.AddComponent<codebossbansung>();
        g.speed = 0.02f;
        g.maxrange = 3;
        g.rangercheckplayer = 4;
        g.layer = 1 << playerLayer;
        // One bullet prefab per direction: the copies fly at 6 units/s left or right with no
        // gravity.
        g.dan = new[] { Fly(Prefab("bullet left", "bom", 0.3f), -6, 0), Fly(Prefab("bullet right", "bom", 0.3f), 6, 0) };
        g.i = 1;
        g.coudown = 1;
        g.heal = 5;
        g.bossdie = Prefab("gun boss die");
        g.pointdan = Obj("gun", 94, -4.2f, parent: gunBoss).transform;
        g.audiosourceban = gunBoss.AddComponent<AudioSource>();

        // At 1 wide and 4 high around y -3.1, the finish spans y -5.1 to -1.1, reaching up from
        // the ground.
        var finish = Obj("finish", 104, -3.1f);
        Box(finish, 1, 4);
        var fl = finish.AddComponent<codefalg>();
        fl.flag = Obj("flag", 104, -1.5f);
        fl.flagmove = Prefab("flag going up");
        fl.effect = Prefab("fireworks");
        // The girl starts 4 units right of the finish, at the player's standing height of -4.65.
        fl.pointborngirl = Obj("girl start", 108, -4.65f).transform;
        fl.audio = finish.AddComponent<AudioSource>();
        fl.girl = Prefab("girl");
        var girl = fl.girl.AddComponent<codegirl>();
        girl.speed = -0.02f;
        girl.rangemax = -106;
        girl.heart = Prefab("heart");
        girl.itemnull = Prefab("nothing");
        girl.boss = Prefab("boss passing by");
        girl.pointboss = Obj("boss start", 110, -2).transform;
    }

    /// <summary>
    /// The parent is set before the position, and both setters keep world coordinates. So x and y
    /// end up as the world position, whatever the parent's position or scale.
    /// </summary>
    static GameObject Obj(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.transform.position = new Vector2(x, y);
        return g;
    }

    /// <summary>
    /// Each call adds another Collider2D rather than resizing an existing one; this is how the
    /// ground and the plank get both a solid and a trigger box.
    /// </summary>
    static void Box(GameObject g, float w, float h, bool trigger = true)
    {
        var c = g.AddComponent<Collider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
    }

    /// <summary>A tagged thing that the player or a sword reacts to: a trigger box.</summary>
    static GameObject Thing(string tag, float x, float y = -4.8f, float w = 0.5f, float h = 0.5f, string name = null)
    {
        // Without a name the object is named after its tag; for example, the coin at x 6 is both
        // named and tagged coin.
        var g = Obj(name ?? tag, x, y, tag);
        Box(g, w, h);
        return g;
    }

    /// <summary>What a script instantiates or shows later: kept inactive, so it never runs itself.
    /// With a tag it gets a trigger box.</summary>
    static GameObject Prefab(string name, string tag = null, float size = 0.5f)
    {
        // The lose and win panels are built this way, so the status shows them as false until a
        // script activates them. Instantiate places and activates each copy, while the prefab
        // itself stays at y -50.
        var g = tag == null ? Obj(name, 0, -50) : Thing(tag, 0, -50, size, size, name);
        g.SetActive(false);
        return g;
    }

    static GameObject Fly(GameObject g, float vx, float vy, float gravity = 0)
    {
        // Instantiate copies field values, so every copy starts with this velocity and gravity
        // scale. The physics skips the inactive prefab itself.
        var body = g.AddComponent<Rigidbody2D>();
        body.velocity = new Vector2(vx, vy);
        body.gravityScale = gravity;
        return g;
    }

    static GameObject Sword()
    {
        var g = Prefab("sword", "sword", 0.3f);
        var s = g.AddComponent<codesword>();
        s.speed = 0.15f;
        s.speedrote = 20;
        s.effectdestroysword = Prefab("sword hit");
        return g;
    }
}
