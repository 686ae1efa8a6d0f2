/*
 * Drives the host with the same input lines a user would type and checks the physics results, the
 * saved values and which objects are shown. The constructor sends console output to a buffer,
 * wipes saved values (which rewrites the save file) and rebuilds the scene, so every test starts
 * with an empty save and the player at the origin. Play returns everything printed since the
 * constructor, so Contains checks also see output from earlier lines. Some tests set PlayerPrefs
 * directly between lines to grant an item without playing for it. With N frames of d from the
 * origin, the player moves on N−1 of them at 0.1 a frame and ends inside the prop at x = N/10,
 * since colliders of size 1 overlap within a distance of 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scene with input lines as a user types them.</summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    string Play(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
        return output.ToString();
    }

    static bool Shown(string name) => Host.Find(name).activeSelf;
    static T Player<T>() where T : Component => Host.Find("Player").GetComponent<T>();

    [Fact]
    public void Walk_sets_normalised_velocity_sorting_order_and_one_flag_and_stops_in_the_code_panel()
    {
        // The expected 3.536 on each axis is a speed of 5 along the normalised diagonal (5 ×
        // 0.7071).
        Play("2 s d");
        Assert.Equal(3.536f, Player<Rigidbody2D>().linearVelocity.x, 3);
        Assert.Equal(-3.536f, Player<Rigidbody2D>().linearVelocity.y, 3);
        // Expected 7 is the player's y after one moving frame, −0.0707, times −100, rounded.
        Assert.Equal(7, Player<SpriteRenderer>().sortingOrder);
        Assert.Equal(new[] { "downMove" }, Flags());
        Play("a");
        Assert.Equal(new[] { "leftMove" }, Flags());
        // Ninety frames of d reach the Computer at x = 9. E opens the code panel, and "2 d" then
        // checks that the player stays still while the panel is open.
        Play("90 d", "e", "2 d");
        Assert.True(Shown("CodePanel"));
        Assert.Equal(0f, Player<Rigidbody2D>().linearVelocity.magnitude);
    }

    static IEnumerable<string> Flags() => Player<Animator>().flags.Where(f => f.Value).Select(f => f.Key);

    [Fact]
    public void Camera_closes_its_gap_to_the_player_by_speed_times_frame_time_and_keeps_its_depth()
    {
        Play("2 d");
        var camera = Host.Find("Camera").transform.position;
        // Physics runs before Update, so the player first moves on frame two, by 0.1. The expected
        // 0.016 is that 0.1 gap times 8 × 0.02.
        Assert.Equal(0.1f * 8 * 0.02f, camera.x, 4);
        Assert.Equal(-10f, camera.z);
    }

    [Fact]
    public void Masks_are_worn_only_when_owned_and_owned_ones_show_their_icon()
    {
        // Alpha2 without the chef mask leaves currentMask unset, while alpha1 needs nothing owned.
        Play("alpha2");
        Assert.Equal("", PlayerPrefs.GetString("currentMask"));
        Play("alpha1");
        Assert.Equal("guestMask", PlayerPrefs.GetString("currentMask"));
        PlayerPrefs.SetInt("securityMask", 1);
        Play("escape", "alpha3");
        Assert.Equal("securityMask", PlayerPrefs.GetString("currentMask"));
        Assert.True(Shown("SecurityIcon"));
        Assert.False(Shown("ChefIcon"));
    }

    [Fact]
    public void Backspace_wipes_every_saved_value_but_only_edits_the_open_code()
    {
        // Backspace with no code open wipes every saved value, including the currentMask that
        // alpha1 just set.
        Play("alpha1", "backspace");
        Assert.Empty(PlayerPrefs.values);
        PlayerPrefs.SetInt("chefMask", 1);
        // Inside the code, backspace only turns "15" into "1", so with "234" added the code
        // becomes "1234", and chefMask survives.
        Assert.Contains("Minigame WON", Play("90 d", "e", "type 15", "backspace", "type 234"));
        Assert.Equal(1, PlayerPrefs.GetInt("chefMask"));
    }

    [Fact]
    public void Escape_loads_scene_0_anew()
    {
        Assert.Contains("scene 0", Play("30 d", "escape"));
        Assert.Equal(0f, Host.Find("Player").transform.position.x);
    }

    [Fact]
    public void An_item_is_picked_up_once_and_stays_hidden_after_a_scene_load()
    {
        Play("30 d", "e");
        Assert.Equal(1, PlayerPrefs.GetInt("chefMask"));
        Assert.True(Shown("ChefMaskFound"));
        Assert.True(Shown("ChefIcon"));
        Assert.False(Shown("ChefMask"));
        // The empty line runs one frame of the reloaded scene, the first in which its scripts
        // start.
        Play("escape", "");
        Assert.False(Shown("ChefMask"));
    }

    [Fact]
    public void A_character_shows_truePanel_for_the_required_mask_and_falsePanel_for_any_other()
    {
        Play("60 d", "e");
        Assert.True(Shown("ChefNo"));
        Assert.False(Shown("ChefYes"));
        PlayerPrefs.SetInt("chefMask", 1);
        Play("alpha2", "e");
        Assert.True(Shown("ChefYes"));
    }

    [Fact]
    public void E_opens_a_panel_only_for_the_Player_tag_inside_the_trigger()
    {
        Play("e");
        Assert.False(Shown("CodePanel"));
        // Without the Player tag, E at the locker opens nothing. Escape rebuilds the player with
        // its tag restored.
        Host.Find("Player").tag = "Untagged";
        Play("150 d", "e");
        Assert.False(Shown("LockerPanel"));
        Play("escape", "150 d", "e");
        Assert.True(Shown("LockerPanel"));
    }

    [Fact]
    public void The_right_code_wins_the_mini_game()
    {
        Assert.Contains("Minigame WON", Play("90 d", "e", "type 1234"));
        Assert.Equal(1, PlayerPrefs.GetInt("securityMask"));
        Assert.True(Shown("SecurityIcon"));
        Assert.True(Shown("Digit"));
        Assert.False(Shown("CodePanel"));
    }

    [Fact]
    public void A_partial_code_waits_and_a_wrong_one_closes_the_mini_game_saving_nothing()
    {
        // "12" leaves the panel open, and "99" then completes the wrong code "1299".
        Play("90 d", "e", "type 12");
        Assert.True(Shown("CodePanel"));
        Assert.Contains("Minigame LOST", Play("type 99"));
        Assert.False(Shown("CodePanel"));
        Assert.False(Shown("Digit"));
        Assert.Equal(0, PlayerPrefs.GetInt("securityMask"));
    }

    [Fact]
    public void The_barista_hands_out_the_key_once_and_only_to_the_security_mask()
    {
        Play("120 d", "e");
        Assert.False(Shown("KeyFound"));
        PlayerPrefs.SetInt("securityMask", 1);
        Play("alpha3", "e");
        Assert.Equal(1, PlayerPrefs.GetInt("goldenKey"));
        Assert.True(Shown("KeyFound"));
        // The 60 idle frames last 1.2, past the panel's limit of 1, so a hidden KeyFound after the
        // second E means it was not shown again.
        Play("60", "e");
        Assert.False(Shown("KeyFound"));
    }

    [Fact]
    public void The_locker_gives_its_item_only_with_the_golden_key()
    {
        Play("150 d", "e");
        Assert.Equal(0, PlayerPrefs.GetInt("vipMask"));
        PlayerPrefs.SetInt("goldenKey", 1);
        Play("e");
        Assert.Equal(1, PlayerPrefs.GetInt("vipMask"));
        Assert.True(Shown("VipIcon"));
    }

    [Fact]
    public void E_moves_the_carpet()
    {
        // Expected y of −3 for the carpet, which was built at (18, 0, 0).
        Play("180 d", "e");
        var carpet = Host.Find("Carpet").transform.position;
        Assert.Equal((0f, -3f, 0f), (carpet.x, carpet.y, carpet.z));
    }

    [Fact]
    public void E_at_the_door_loads_its_scene()
    {
        Assert.Contains("scene 2", Play("210 d", "e"));
    }

    [Fact]
    public void The_menu_buttons_load_the_past_and_the_future()
    {
        Assert.Contains("scene 10", Play("click Past"));
        Assert.Contains("scene 5", Play("click Future"));
    }

    [Fact]
    public void A_timed_panel_hides_after_its_time_limit()
    {
        // E plus 45 frames is 46 × 0.02 = 0.92, under the limit of 1; 10 more frames make 1.12.
        Play("30 d", "e", "45");
        Assert.True(Shown("ChefMaskFound"));
        Play("10");
        Assert.False(Shown("ChefMaskFound"));
    }

    [Fact]
    public void Props_take_their_sorting_order_from_y_at_start()
    {
        Play("");
        // −50 is the Chef's y of 0.5 times −100.
        Assert.Equal(-50, Host.Find("Chef").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void An_unknown_key_runs_nothing()
    {
        // q is no KeyCode, so the whole line runs no frame and no movement flag is ever set.
        Assert.Contains("unknown key or command: q", Play("30 d q"));
        Assert.Empty(Player<Animator>().flags);
    }
}
