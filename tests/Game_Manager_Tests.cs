/*
 * Drives the game through Program.command, as console lines would, and checks Game_Manager's
 * panels, texts and static flags, the saved PlayerPrefs and the sounds the engine recorded. Each
 * scenario starts with `level`, which rewrites the saved prefs, the plane and the store's paid
 * flag before loading, then clears the recorded sounds. Time passes only through `wait` commands,
 * at 32 frames a second of game time. The tests never call state(), so sounds pile up between
 * loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one after another.
public class Game_Manager_Tests
{
	/// <summary>
	/// Unlike Main, this has no catch, so a failing command fails the test, and no state() call, so
	/// Engine.sounds keeps growing.
	/// </summary>
	static void run(params string[] commands)
	{
		foreach (string line in commands)
		{
			Program.command(line);
		}
	}

	/// <summary>
	/// An unset key reads as 0.
	/// </summary>
	static int saved(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	// Loads level n, as the menu would, over a saved game with that cash and levels played.
	static Game_Manager level(int n, int cash = 100000, int played = 6, int plane = 0)
	{
		// Purchases then fail until a test sets paid itself.
		AppStore.paid = false;
		// The prefs and plane are written before `level`, so the level starts from them; Demo 1
		// keeps the throttle hint of level 1 off unless a test changes it.
		run($"pref health_Index {cash}", $"pref level_played {played}", "pref p_Cash 0", "pref level_Unlocked 0", "pref Demo 1", $"plane {plane}", $"level {n}");
		// Only sounds from after the load are left to assert on.
		Engine.sounds.Clear();
		return Game_Manager.instance;
	}

	[Fact]
	public void level_start_charges_the_entry_cash_once_or_alerts()
	{
		// Entry cash for levels 2 to 7. For example, level 4 over 100000 and 2 played is expected
		// to save 80000 and 3 played.
		int[] entry = { 10000, 10000, 20000, 30000, 40000, 50000 };
		for (int n = 2; n <= 7; n++)
		{
			level(n, 100000, n - 2);
			Assert.Equal(100000 - entry[n - 2], saved("health_Index"));
			Assert.Equal(n - 1, saved("level_played"));
		}
		// Plane 2 selects Player_Collection[2]; level 3's 10000 entry leaves 90000, shown as
		// "CASH: 90000".
		Game_Manager manager = level(3, 100000, 1, plane: 2);
		run("wait 1");
		Assert.True(manager.Player_Collection[2].GetComponent<HeliController>().enabled);
		Assert.False(manager.Player_Collection[0].GetComponent<HeliController>().enabled);
		Assert.True(manager.isPlaying);
		Assert.Equal("CASH: 90000", manager.life_Health.text);
		Assert.Contains("increaseSpeedSound", Engine.sounds);
		// A restart is expected to start the level again without charging a second time.
		run("onRestartClick", "wait 1");
		Assert.Equal(90000, saved("health_Index"));
		Assert.True(Game_Manager.instance.isPlaying);

		// 19999 is one under level 4's 20000 entry, so the alert shows and nothing is charged.
		manager = level(4, 19999, 2);
		Assert.True(manager.Alert.activeSelf);
		Assert.False(manager.gamePlay.activeSelf);
		Assert.False(manager.isPlaying);
		Assert.Equal(19999, saved("health_Index"));
	}

	[Fact]
	public void pause_and_resume_by_escape_and_buttons()
	{
		Game_Manager manager = level(2);
		// Escape pauses and sets timeScale to 0, so the 320 frames of `wait 10` leave game time
		// where it was.
		run("wait 1", "escape");
		Assert.True(manager.pauseDialogue.activeSelf);
		Assert.False(manager.gamePlay.activeSelf);
		Assert.Equal(0, Time.timeScale);
		run("wait 10", "escape");
		Assert.False(manager.pauseDialogue.activeSelf);
		Assert.True(manager.gamePlay.activeSelf);
		Assert.Equal(1, Time.timeScale);
		run("onPauseClick");
		Assert.True(manager.pauseDialogue.activeSelf);
		Assert.Equal(0, Time.timeScale);
		run("onResumeClick");
		Assert.False(manager.pauseDialogue.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// After 50 seconds of flight the fuel alert shows, and escape is expected to close it
		// rather than pause.
		run("throttle 1", "fly", "wait 50");
		Assert.True(manager.alert_fuel.activeSelf);
		run("escape");
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.True(manager.fuel_Counter_bg.activeSelf);
		Assert.False(manager.pauseDialogue.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void level_complete_rewards_the_collected_objects()
	{
		// One row per collected count: stars, cash earned, cash added to health_Index. For
		// example, count 3 gives 2 stars, 8000 earned and 110000 saved.
		int[,] rewards = { { 1, 2000, 0 }, { 1, 4000, 0 }, { 2, 6000, 0 }, { 2, 8000, 10000 }, { 3, 10000, 20000 } };
		for (int count = 0; count <= 4; count++)
		{
			Game_Manager manager = level(3);
			run("wait 1", $"land {count}", "wait 1");
			Assert.True(manager.completeDialogue.activeSelf);
			Assert.Equal(rewards[count, 0], manager.stars_on_Complete.Count(star => star.activeSelf));
			Assert.Equal(rewards[count, 0], Engine.sounds.Count(sound => sound == "starSound"));
			Assert.Equal(rewards[count, 1] + "", manager.cashEarned.text);
			Assert.Equal(rewards[count, 2] + "", manager.lifeCash.text);
			Assert.Equal(100000 + rewards[count, 2], saved("health_Index"));
			Assert.Equal(rewards[count, 1], saved("p_Cash"));
			Assert.Equal(3, saved("level_Unlocked"));
		}
		// Escape on the complete dialogue is expected not to pause.
		run("escape");
		Assert.False(Game_Manager.instance.pauseDialogue.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void level_failed_tells_a_wrong_landing_from_an_empty_tank()
	{
		Game_Manager manager = level(2);
		run("wait 1", "crash water", "wait 1");
		Assert.True(manager.failedDialogue.activeSelf);
		Assert.False(manager.gamePlay.activeSelf);
		Assert.True(manager.Wrong_Landing.activeSelf);
		Assert.False(manager.fuel_end_text.activeSelf);
		Assert.Contains("failedSound", Engine.sounds);

		manager = level(2);
		// The refill then runs out, so the crash counts as an empty tank and shows fuel_end_text
		// instead of Wrong_Landing.
		run("throttle 1", "fly", "wait 50", "ad", "Bonus_fuel", "wait 40", "crash ground", "wait 1");
		Assert.True(manager.failedDialogue.activeSelf);
		Assert.True(manager.fuel_end_text.activeSelf);
		Assert.False(manager.Wrong_Landing.activeSelf);
	}

	[Fact]
	public void fuel_runs_down_alerts_once_and_an_empty_tank_stops_the_helicopter()
	{
		Game_Manager manager = level(2);
		HeliController heli = manager.Player_Collection[0].GetComponent<HeliController>();
		// Throttle without `fly` burns nothing, so all 11 images stay active.
		run("throttle 1", "wait 6");
		Assert.Equal(11, manager.fuel.Count(fuel => fuel.activeSelf));
		// In flight the gauge shows a single image that drops a step per 5 seconds: 10 after 5 s,
		// 9 after 10 s, 2 after 45 s.
		run("fly", "wait 5");
		Assert.Equal(1, manager.fuel.Count(fuel => fuel.activeSelf));
		Assert.Equal(10, Program.fuel_shown(manager));
		run("wait 5");
		Assert.Equal(9, Program.fuel_shown(manager));
		run("wait 35");
		Assert.Equal(2, Program.fuel_shown(manager));
		Assert.False(manager.alert_fuel.activeSelf);
		// The alert comes 5 seconds later, with the gauge still at 2.
		run("wait 5");
		Assert.True(manager.alert_fuel.activeSelf);
		Assert.Equal(2, Program.fuel_shown(manager));
		run("ad", "Bonus_fuel", "wait 35");
		Assert.Equal(0, Program.fuel_shown(manager));
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.True(heli.enabled);
		// At an empty tank the helicopter's behaviour is expected to be disabled.
		run("wait 5");
		Assert.False(heli.enabled);
	}

	[Fact]
	public void fuel_refills_by_rewarded_ad_or_purchase()
	{
		Game_Manager manager = level(2);
		// A skipped video grants nothing; a finished one is expected to bring the gauge to 6 five
		// seconds later.
		run("throttle 1", "fly", "wait 50", "ad Skipped", "Bonus_fuel", "wait 5");
		Assert.True(manager.alert_fuel.activeSelf);
		run("ad", "Bonus_fuel", "wait 5");
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.Equal(6, Program.fuel_shown(manager));

		manager = level(2);
		run("throttle 1", "fly", "wait 50", "ad AppLovin", "Bonus_fuel", "wait 5");
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.Equal(6, Program.fuel_shown(manager));

		manager = level(2);
		// Closing the offer is expected to hide the alert and show the fuel counter.
		run("throttle 1", "fly", "wait 50", "close_fuel_bonus");
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.True(manager.fuel_Counter_bg.activeSelf);

		manager = level(2);
		// An unpaid purchase leaves the alert; a paid one is expected to bring the gauge to 10.
		run("throttle 1", "fly", "wait 50", "inapp_fuel");
		Assert.True(manager.alert_fuel.activeSelf);
		AppStore.paid = true;
		run("inapp_fuel", "wait 5");
		Assert.False(manager.alert_fuel.activeSelf);
		Assert.Equal(10, Program.fuel_shown(manager));
	}

	[Fact]
	public void cash_refills_by_rewarded_ad_or_purchase_and_reload_the_level()
	{
		for (int n = 2; n <= 7; n++)
		{
			// 5000 is under every entry; a finished rewarded video is expected to reload the same
			// scene and start the level, still at 5000, with the play counted.
			level(n, 5000, n - 2);
			run("ad", "Bonus_health", "wait 1");
			Assert.Equal(n + 1, Application.loadedLevel);
			Assert.Equal(5000, saved("health_Index"));
			Assert.Equal(n - 1, saved("level_played"));
			Assert.True(Game_Manager.instance.isPlaying);
		}
		level(2, 5000, 0);
		run("ad AppLovin", "Bonus_health", "wait 1");
		Assert.Equal(1, saved("level_played"));
		Assert.True(Game_Manager.instance.isPlaying);

		Game_Manager manager = level(3, 5000, 1);
		// Unpaid purchases change nothing and reload nothing, so the instance stays the same.
		run("Buy_player_Health", "Buy_player_Health2");
		Assert.Same(manager, Game_Manager.instance);
		Assert.Equal(5000, saved("health_Index"));
		AppStore.paid = true;
		run("Buy_player_Health");
		// 190000 is healthBundle1_amount less level 3's 10000 entry.
		Assert.Equal(190000, saved("health_Index"));
		Assert.True(Game_Manager.instance.isPlaying);
		run("Buy_player_Health2");
		Assert.Equal(500000, saved("health_Index"));
	}

	[Fact]
	public void menu_next_and_continue_go_to_the_menu_and_restart_reloads()
	{
		level(2);
		// Menu and Next both go to scene 1 with isLevelShow set; Continue after a completion sets
		// isLevel_Continue instead.
		run("onMenuClick");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game_Manager.isLevelShow);
		level(2);
		run("onNextClick");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game_Manager.isLevelShow);
		level(2);
		run("land 1", "wait 1", "Continue");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game_Manager.isLevel_Continue);
		Assert.False(Game_Manager.isLevelShow);
		Game_Manager manager = level(5);
		// Restart reloads scene 6 for level 5 with a new Game_Manager.
		run("onRestartClick");
		Assert.Equal(6, Application.loadedLevel);
		Assert.NotSame(manager, Game_Manager.instance);
	}

	[Fact]
	public void demo_level_plays_the_throttle_hint_until_the_throttle_passes_half()
	{
		// Level 1 is the demo; Demo is set to 0 after loading, and the hint is expected to play
		// within two seconds.
		Game_Manager manager = level(1);
		Animation play_anim = manager.gamePlay.GetComponent<Animation>();
		run("pref Demo 0", "wait 2");
		Assert.True(play_anim.IsPlaying("throttle_slide"));
		run("throttle 0.5", "wait 2");
		Assert.True(play_anim.IsPlaying("throttle_slide"));
		Assert.True(manager.hand.activeSelf);
		// 0.5 is not enough; 0.6 passes half, so Demo is saved as 1 and the hint and hands are
		// hidden.
		run("throttle 0.6", "wait 2");
		Assert.Equal(1, saved("Demo"));
		Assert.False(manager.hand.activeSelf);
		Assert.False(manager.handle_anim.activeSelf);
		Assert.False(play_anim.IsPlaying("throttle_slide"));
	}

	[Fact]
	public void seagull_level_cuts_to_the_seagull_and_slows_time()
	{
		// Level 7 is scene 8: after 3 seconds the camera is expected to be off with the seagull
		// shown, and after 2 more, time runs at half speed.
		Game_Manager manager = level(7);
		run("wait 3");
		Assert.False(manager.main_Camera.enabled);
		Assert.False(manager.main_Camera.GetComponent<SmoothFollow>().enabled);
		Assert.True(manager.segull.activeSelf);
		Assert.Equal(1, Time.timeScale);
		run("wait 2");
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void checkpoint_sounds_once_within_70_units()
	{
		level(2);
		// The checkpoint is at z 100: from z 29 the distance is 71, no sound; from z 31 it is 69,
		// one sound, not repeated on the next wait.
		run("move 0 0 29", "wait 1");
		Assert.DoesNotContain("passThroughSound", Engine.sounds);
		run("move 0 0 31", "wait 1", "wait 1");
		Assert.Single(Engine.sounds, "passThroughSound");
	}
}
