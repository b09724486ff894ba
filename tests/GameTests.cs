/*
 * Drives the game's scenes headlessly and checks gameplay through the player and manager
 * singletons. Each test loads a scene, steps frames through Engine.Frame, moves the player
 * directly or presses the manager's button handlers, and then asserts on object positions, UI
 * text, panels and PlayerPrefs. Scenes, PlayerPrefs, Console.Error and the static singletons are
 * shared by every test, so tests run one at a time and each test starts by loading its own scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Scenes are registered once, before any test can call Load.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// These read the static field on every access, so after a reload they return the new instance;
    /// the pause test relies on this when it asserts NotSame after replay.
    /// </summary>
    static codeplayer P => codeplayer.player;
    static codemanger M => codemanger.manger;

    /// <summary>
    /// Time scale is reset before loading, so a test starts with time running whatever an earlier
    /// test left behind.
    /// </summary>
    static void Load(string scene)
    {
        Time.timeScale = 1;
        Application.LoadLevel(scene);
        // Two frames are stepped after the load request, and callers assert on the loaded scene
        // right after Load returns.
        Engine.Frame();
        Engine.Frame();
    }

    static void Run(float seconds)
    {
        // The frame count assumes 60 frames per second and is rounded, so Run(0.05f) steps 3
        // frames and Run(11.9f) steps 714.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame();
    }

    /// <summary>
    /// Only active objects count, so a destroyed or deactivated object makes Named return null;
    /// tests use this to detect kills and pickups.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    static int Count(string name) => Engine.objects.Count(g => g.name == name && g.activeInHierarchy);
    /// <summary>
    /// Throws if no active object has that name, because Named then returns null.
    /// </summary>
    static float X(string name) => Named(name).transform.position.x;

    /// <summary>
    /// Sets the position directly, so the player reaches a spot in the level without walking there.
    /// </summary>
    static void Place(float x, float y = -4.65f) => P.transform.position = new Vector2(x, y);

    [Fact]
    public void Level_select_opens_only_an_unlocked_level()
    {
        // With only level 1 unlocked, choosing level 2 must leave the select scene as it is.
        PlayerPrefs.SetInt("unlocklvl", 0);
        Load("lvlgame");
        mangerlvlgame.manergame.chonlvl("2");
        Engine.Frame();
        Assert.Equal("lvlgame", Application.loadedLevelName);
        mangerlvlgame.manergame.chonlvl("1");
        Engine.Frame();
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.Equal("1", mangerlvlgame.manergame.lvl);
    }

    [Fact]
    public void Loading_screen_shows_one_tip_fills_the_bar_then_loads_the_level()
    {
        Load("lvlgame");
        mangerlvlgame.manergame.chonlvl("1");
        Load("loading");
        var loading = UnityEngine.Object.FindObjectOfType<codemangerloadng>();
        Assert.Single(loading.helpp, h => h.activeSelf);
        Run(1);
        var early = loading.loading.value;
        Run(1);
        // After one second the bar sits between 0.3 and 0.4, still grows, and the level has loaded
        // by the four-second mark.
        Assert.InRange(early, 0.3f, 0.4f);
        Assert.True(loading.loading.value > early);
        Assert.Equal("loading", Application.loadedLevelName);
        Run(2);
        Assert.Equal("lvl1", Application.loadedLevelName);
    }

    [Fact]
    public void Walking_moves_the_player_and_camera_until_released_or_a_wall()
    {
        Load("lvl1");
        M.gr();
        Run(0.5f);
        var x = P.transform.position.x;
        // Half a second of walking right gives about 3 units, checked to one decimal place, and
        // the camera follows 3 units ahead.
        Assert.Equal(3, x, 1);
        Assert.True(P.transform.localScale.x > 0);
        Assert.Equal(x + 3, X("camera"), 2);
        M.outr();
        Run(0.5f);
        Assert.Equal(x, P.transform.position.x);
        Place(41);
        M.gr();
        Run(1);
        // From 41, one second of walking ends between 41.5 and 42.05, so something stops the
        // player there.
        Assert.InRange(P.transform.position.x, 41.5f, 42.05f);
    }

    [Fact]
    public void Jumping_twice_then_nothing_until_landing_gives_both_jumps_back()
    {
        Load("lvl1");
        var ground = P.transform.position.y;
        M.gj();
        Assert.Equal(12, P.rigid2d.velocity.y, 2);
        Run(0.1f);
        Assert.True(P.transform.position.y > ground + 0.5f);
        var v = P.rigid2d.velocity.y;
        M.gj();
        // The second jump adds 6 to the current vertical velocity, and the third changes nothing.
        Assert.Equal(v + 6, P.rigid2d.velocity.y, 2);
        v = P.rigid2d.velocity.y;
        M.gj();
        Assert.Equal(v, P.rigid2d.velocity.y);
        Run(2);
        Assert.Equal(ground, P.transform.position.y, 2);
        Assert.Equal(2, P.turnjump);
        M.gj();
        Assert.Equal(12, P.rigid2d.velocity.y, 2);
    }

    [Fact]
    public void Sword_flies_the_facing_way_once_a_cooldown_and_kills_a_worm()
    {
        Load("lvl1");
        // The worm is hit only after a second has passed.
        Run(1);
        Place(57);
        M.gl();
        Engine.Frame();
        M.outl();
        M.bandan();
        // The second throw comes before the cooldown ends, so only one sword exists.
        M.bandan();
        Assert.Equal(1, Count("sword"));
        Run(0.2f);
        Assert.True(X("sword") < 56);
        Run(0.5f);
        M.gr();
        Engine.Frame();
        M.outr();
        M.bandan();
        Run(0.5f);
        Assert.Null(Named("worm"));
        Assert.Equal(1, Count("worm die"));
    }

    [Fact]
    public void Pickups_give_gold_life_sword_level_flight_and_invincibility()
    {
        Load("lvl1");
        // Each spot below has its own pickup: 6 gold, 8 a life, 14 the sword level, 18 flight, 16
        // invincibility. Three frames are enough to collect each one.
        Place(6);
        Run(0.05f);
        Assert.Equal("x1", M.gold.text);
        Place(8);
        Run(0.05f);
        Assert.Equal("x4", M.life.text);
        Place(14);
        Run(0.05f);
        Assert.Equal(2, P.lvlsword);
        Place(18);
        // Flight still holds at 5.5 seconds and is over by 6.5, when gravity goes back to 3.5.
        Run(5.5f);
        Assert.Equal(0, P.rigid2d.gravityScale);
        Run(1);
        Assert.Equal(3.5f, P.rigid2d.gravityScale);
        Place(16);
        Run(0.05f);
        // Touching 36 after the pickup at 16 costs no life; the death test shows that 36 kills.
        Place(36);
        Run(0.05f);
        Assert.Equal(4, P.life);
    }

    [Fact]
    public void Dying_costs_a_life_and_respawns_at_the_checkpoint_and_the_last_life_loses()
    {
        Load("lvl1");
        // Touching 4 sets the checkpoint that the respawn returns to.
        Place(4);
        Run(0.05f);
        Place(36);
        Run(0.05f);
        Assert.Equal("x2", M.life.text);
        // A death first throws the player above y 50, and the respawn at x 4 follows within 1.6
        // seconds.
        Assert.True(P.transform.position.y > 50);
        Run(1.6f);
        Assert.Equal(4, P.transform.position.x, 2);
        Assert.InRange(P.transform.position.y, -4.7f, -4f);
        Assert.False(M.banglose.activeSelf);
        Run(3);
        // With one life left, the next death shows the lose panel.
        P.life = 1;
        Place(36);
        Run(0.05f);
        Assert.True(M.banglose.activeSelf);
    }

    [Fact]
    public void Running_out_of_time_shows_the_lose_panel_and_hides_the_clock()
    {
        Load("lvl1");
        P.timee = 0.5f;
        Run(0.6f);
        Assert.True(M.banglose.activeSelf);
        Assert.False(M.clock.activeSelf);
    }

    [Fact]
    public void Pause_stops_time_and_enemies_and_the_panel_buttons_resume_replay_or_leave()
    {
        Load("lvl1");
        Run(1);
        // The clock text and the bee's position are read one frame after pausing and must not
        // change over 1.5 seconds.
        M.exitt();
        Engine.Frame();
        var time = M.time.text;
        var bee = X("bee");
        Run(1.5f);
        Assert.True(M.bangpause.activeSelf);
        Assert.Equal(time, M.time.text);
        Assert.Equal(bee, X("bee"));
        M.continiu();
        Run(1.5f);
        Assert.False(M.bangpause.activeSelf);
        Assert.NotEqual(time, M.time.text);
        Assert.NotEqual(bee, X("bee"));
        var old = M;
        M.replay();
        Run(0.05f);
        Assert.NotSame(old, M);
        // A replay builds a new manager whose clock text restarts at "299".
        Assert.Equal("299", M.time.text);
        M.menulvl();
        Engine.Frame();
        Assert.Equal("lvlgame", Application.loadedLevelName);
    }

    [Fact]
    public void Patrolling_enemies_turn_and_drop_loot_when_the_sword_kills_them()
    {
        Load("lvl1");
        Run(2.5f);
        var x = X("mushroom");
        Run(0.5f);
        Assert.True(X("mushroom") > x);
        Assert.True(Named("mushroom").transform.localScale.x < 0);
        // The bee's local x stays within 2.05 of its parent.
        Assert.InRange(Named("bee").transform.localPosition.x, -2.05f, 2.05f);
        var coins = Count("coin");
        // Setting heal to 1 makes one sword hit enough to kill. The mushroom leaves one extra
        // coin, and the bee leaves an item box.
        Named("mushroom").GetComponent<codeenermynam>().heal = 1;
        Place(X("mushroom") - 2);
        M.bandan();
        Run(0.3f);
        Assert.Null(Named("mushroom"));
        Assert.Equal(coins + 1, Count("coin"));
        Run(0.3f);
        Named("bee").GetComponent<codeenermyfly>().heal = 1;
        Place(X("bee") - 2, -3.55f);
        M.bandan();
        Run(0.3f);
        Assert.Null(Named("bee"));
        Assert.Equal(1, Count("item box"));
    }

    [Fact]
    public void Canon_fires_every_cooldown_and_bosses_attack_a_player_in_range()
    {
        Load("lvl1");
        P.battu = true;
        Place(81.5f);
        Run(1.6f);
        var boss = X("rock boss");
        Assert.Equal(1, Count("rock"));
        Run(0.5f);
        // The rock boss keeps still while one rock exists, and the bomb is replaced after two
        // seconds with only one present at a time.
        Assert.Equal(boss, X("rock boss"));
        var bomb = Named("bomb");
        Assert.NotNull(bomb);
        Run(2);
        Assert.NotSame(bomb, Named("bomb"));
        Assert.Equal(1, Count("bomb"));
        Named("rock boss").GetComponent<codebossrock>().heal = 1;
        M.bandan();
        Run(0.3f);
        Assert.Null(Named("rock boss"));
        Assert.Equal(1, Count("sword up"));
        Place(96.5f);
        Run(1.1f);
        // At 96.5 the gun fires only to the right. The second half reloads the level and shows
        // that it fires left once it faces left.
        Assert.Equal(1, Count("bullet right"));
        Assert.Equal(0, Count("bullet left"));

        Load("lvl1");
        P.battu = true;
        Run(2.6f);
        Assert.True(Named("gun boss").transform.localScale.x < 0);
        Place(X("gun boss") - 3);
        Run(1.1f);
        Assert.Equal(1, Count("bullet left"));
    }

    [Fact]
    public void Props_open_give_items_move_and_appear()
    {
        Load("lvl1");
        Run(0.4f);
        // The propeller box appears between 0.4 and 0.55 seconds.
        Assert.Equal(0, Count("propeller box"));
        Run(0.15f);
        Assert.Equal(1, Count("propeller box"));
        Place(19);
        M.bandan();
        Run(0.6f);
        Assert.NotNull(Named("box"));
        // The box at 19 survives the first hit and is gone after the second.
        M.bandan();
        Run(0.3f);
        Assert.Null(Named("box"));
        Place(20);
        Run(0.1f);
        Place(19);
        Run(0.1f);
        Place(20);
        Run(0.1f);
        // Walking 20, 19, 20 collects gold only once.
        Assert.Equal(1, P.gold);
        var plank = Named("plank");
        Assert.True(plank.GetComponent<codethanhgo>().speed < 0);
        Assert.InRange(plank.transform.localPosition.x, 0, 2.03f);
    }

    [Fact]
    public void Flag_stops_the_countdown_then_shows_the_win_panel_and_unlocks_the_next_level()
    {
        PlayerPrefs.SetInt("unlocklvl", 1);
        Load("lvlgame");
        mangerlvlgame.manergame.chonlvl("1");
        // Four seconds cover the loading screen, so level 1 is running here.
        Run(4);
        Place(103.5f);
        Run(0.1f);
        Assert.False(M.buttondrection.activeSelf);
        var time = P.timee;
        Run(15);
        // After the flag the countdown stays frozen, and the win panel appears only between 15.1
        // and 15.4 seconds.
        Assert.Equal(time, P.timee);
        Assert.False(M.bangwin.activeSelf);
        Run(0.3f);
        Assert.True(M.bangwin.activeSelf);
        // Winning level 1 with one level unlocked raises the unlocked count to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklvl"));

        PlayerPrefs.SetInt("unlocklvl", 3);
        mangerlvlgame.manergame.lvl = "2";
        Load("lvl2");
        Place(103.5f);
        Run(15.5f);
        Assert.True(M.bangwin.activeSelf);
        // Winning level 2 when 3 levels are already unlocked leaves the count at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("unlocklvl"));
    }

    [Fact]
    public void Player_rules_a_stomp_kills_and_thanhdie_or_water_kill_even_an_invincible_player()
    {
        Load("lvl1");
        var mushroom = Named("mushroom");
        mushroom.GetComponent<codeenermynam>().speed = 0;
        // The mushroom is stopped and the player starts above it, so the jump comes down on it.
        // Life stays at 3.
        Place(mushroom.transform.position.x, -3);
        M.gj();
        Run(1.5f);
        Assert.Null(Named("mushroom"));
        Assert.Equal(3, P.life);

        P.battu = true;
        Place(32);
        Run(2);
        // battu is set again before the water at 34. After both hazards, life has fallen from 3 to
        // 1.
        P.battu = true;
        Place(34);
        Run(0.05f);
        Assert.Equal(1, P.life);
    }

    [Fact]
    public void Enemy_rules_a_sword_hit_takes_sword_level_plus_one_and_the_dragon_warns_once_before_a_shot()
    {
        Load("lvl1");
        Run(1);
        P.lvlsword = 1;
        Place(67);
        M.bandan();
        Run(0.5f);
        var dragon = Named("dragon").GetComponent<codedagon>();
        // With sword level 1, one hit leaves the dragon at heal 1.
        Assert.Equal(1, dragon.heal);
        Run(0.4f);
        // After another 0.4 seconds the warning sound has played past 0.25 seconds.
        Assert.True(dragon.audiosourceban.time > 0.25f);
    }

    [Fact]
    public void Ads_rule_however_often_it_is_called_ShowAds_asks_once_in_12_seconds()
    {
        Load("lvl1");
        var error = Console.Error;
        var ads = new StringWriter();
        // Ad requests are counted from Console.Error output, which is restored in finally so later
        // tests write to the real stream.
        Console.SetError(ads);
        try
        {
            P.ShowAds();
            P.ShowAds();
            Run(11.9f);
            P.ShowAds();
            Run(0.2f);
            P.ShowAds();
        }
        finally { Console.SetError(error); }
        // Of four calls, the first counts, the second falls in the same window, the third comes at
        // 11.9 seconds and is still inside it, and the fourth comes at 12.1 seconds and counts.
        // That makes 2.
        Assert.Equal(2, ads.ToString().Split('\n').Count(l => l.StartsWith("ads: interstitial (")));
    }
}
