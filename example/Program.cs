// The host's part of Unity, no more: builds a level scene the way Unity would load it, runs its frames
// through the engine stand-in, and reads typed commands, one a line, for touches, keys and what physics would report.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public static class Program
{
	/// <summary>
	/// Game seconds per frame, so `wait 1` runs 32 frames. 1/32 is exact in binary, so Time.time
	/// sums whole frames without rounding.
	/// </summary>
	const float frame = 1f / 32;
	/// <summary>
	/// Names of public parameterless Game_Manager methods that a command may invoke by name; any
	/// other word is only reported as unknown.
	/// </summary>
	static string[] buttons = { "onPauseClick", "onResumeClick", "Continue", "onMenuClick", "onNextClick", "onRestartClick",
		"Bonus_health", "Bonus_fuel", "close_fuel_bonus", "inapp_fuel", "Buy_player_Health", "Buy_player_Health2", "fbShare" };

	/// <summary>
	/// Runs before Program is first used, the tests' calls to command included, so
	/// Application.LoadLevel can reach build_scene from the first `level` command.
	/// </summary>
	static Program()
	{
		Engine.build_scene = build_scene;
	}

	public static void Main(string[] args)
	{
		// The first command loads level N, that is scene N + 1, with N taken from the first
		// argument or 1.
		string line = "level " + (args.Length > 0 ? args[0] : "1");
		do
		{
			// A failing command is printed and the loop goes on; the state is printed after every
			// line, blank or failed ones too.
			try
			{
				command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(state());
		}
		while ((line = Console.ReadLine()) != null);
	}

	// Scene 1 is the menu, not part of this project; scene n + 1 is level n.
	static void build_scene(int scene)
	{
		if (scene == 1)
		{
			Console.WriteLine("the menu is shown");
			return;
		}
		// These statics outlive a scene load, so without this reset a flag set in the previous
		// level would carry over.
		HeliController.islanded_Success = false;
		collisionDetect.isWaterDetected = false;
		collisionDetect.environment_collision = false;
		// AddComponent calls any Awake before fill assigns the fields, so only Start, at the first
		// frame, sees them filled.
		Game_Manager manager = fill(new GameObject("Game_Manager").AddComponent<Game_Manager>());
		// For example, scene 4 gives level 3; scene 2 (level 1) is the demo and scene 8 (level 7)
		// the seagull level.
		manager.current_Level = scene - 1;
		manager.isDemo_level = scene == 2;
		manager.isSegull_level = scene == 8;
		// Of the seven players, only the first five get a HeliController, and it starts disabled,
		// so none runs until the game enables one.
		manager.Player_Collection = Enumerable.Range(0, 7).Select(i => new GameObject("player " + i)).ToArray();
		for (int i = 0; i < 5; i++)
		{
			manager.Player_Collection[i].AddComponent<HeliController>().enabled = false;
		}
		// Eleven gauge images, indices 0 to 10, which fuel_shown reads.
		manager.fuel = Enumerable.Range(0, 11).Select(i => new GameObject("fuel " + i)).ToArray();
		manager.stars_on_Complete = Enumerable.Range(1, 3).Select(i => new GameObject("star " + i)).ToArray();
		// In this Animation each clip lasts one second of game time.
		Animation play_anim = manager.gamePlay.AddComponent<Animation>();
		play_anim.AddClip("game_play", 1f);
		play_anim.AddClip("throttle_slide", 1f);
		manager.throtle_Slider.AddComponent<Slider>();
		manager.handle_anim.AddComponent<Image>();
		manager.scoreObj.AddComponent<Text>();
		manager.Camera_Start_anim.AddComponent<SmoothLookAt>();
		manager.Camera_Start_anim.AddComponent<SmoothFollow>();
		manager.main_Camera.gameObject.AddComponent<SmoothFollow>();
		// The checkpoint sits 100 units along z; the tests measure distances from here.
		manager.squareCheckPoint.transform.position = new Vector3(0, 0, 100);
		// These start hidden, so state() lists them only once the game shows them.
		foreach (GameObject hidden in new[] { manager.Alert, manager.alert_fuel, manager.fuel_Counter_bg, manager.fuel_end_text,
			manager.Wrong_Landing, manager.segull }.Concat(manager.stars_on_Complete))
		{
			hidden.SetActive(false);
		}
		fill(new GameObject("SliderMgr").AddComponent<sliderMgr>()).loading_slider.SetActive(false);
		// Each AudioSource gets a GameObject named after its field, and that name is what
		// Engine.sounds records, for example "starSound".
		fill(new GameObject("PlaySound").AddComponent<PlaySound>());
		new GameObject("callUnityad").AddComponent<callUnityad>();
		new GameObject("InappPurchases").AddComponent<InappPurchases>();
	}

	// As the inspector would: a GameObject, or a component on a GameObject of its own, for each public field, named after it.
	static T fill<T>(T behaviour) where T : MonoBehaviour
	{
		// Only public instance fields of GameObject or Component types are filled, so arrays stay
		// null; that is why build_scene sets them itself. A Component field's new component has
		// its Awake called at once.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(behaviour, new GameObject(field.Name));
			}
			else if (field.FieldType.IsSubclassOf(typeof(Component)))
			{
				field.SetValue(behaviour, new GameObject(field.Name).AddComponent(field.FieldType));
			}
		}
		return behaviour;
	}

	static float number(string text)
	{
		// Invariant culture, so "0.5" parses whatever the machine's locale is.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Runs one command, then its frames: one, or as many as `wait S` takes.
	public static void command(string line)
	{
		// Repeated spaces give no empty words; a blank line gives no words and returns at the ""
		// case without running a frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : null;
		Game_Manager manager = Game_Manager.instance;
		float seconds = 0;
		switch (words.Length > 0 ? words[0] : "")
		{
		case "":
			return;
		case "level":
			// LoadLevel empties the scene and the pending Invokes, then calls build_scene at once.
			Application.LoadLevel(int.Parse(argument) + 1);
			break;
		case "plane":
			// The tests set this before `level`, so the new level's start sees it.
			Store_Manager.plane_number = int.Parse(argument);
			break;
		case "wait":
			// For example, `wait 1` gives 32 frames; `wait 0.01` rounds to 0 frames and still runs
			// one.
			seconds = number(argument);
			break;
		case "escape":
			// Frame clears key_down at the end of the first frame, so GetKeyDown sees the key in
			// that frame only.
			Engine.key_down = KeyCode.Escape;
			break;
		case "throttle":
			manager.throtle_Slider.GetComponent<Slider>().value = number(argument);
			break;
		case "fly":
			HeliController.islanded_Success = true;
			break;
		case "move":
			manager.player.transform.position = new Vector3(number(words[1]), number(words[2]), number(words[3]));
			break;
		case "land":
			Game_Manager.sprite_obj_count = int.Parse(argument);
			Game_Manager.isComplete = true;
			break;
		case "crash":
			// Any other argument sets neither flag but still sets isFailed.
			collisionDetect.isWaterDetected = argument == "water";
			collisionDetect.environment_collision = argument == "ground";
			Game_Manager.isFailed = true;
			break;
		case "ad":
			// `ad AppLovin` readies an AppLovin ad; `ad` alone readies a Unity video that
			// finishes, and `ad Skipped` or `ad Failed` one that ends that way.
			if (argument == "AppLovin")
			{
				AppLovin.ready = true;
			}else{
				Advertisement.ready = argument == null ? ShowResult.Finished : Enum.Parse<ShowResult>(argument);
			}
			break;
		case "pref":
			// An integer value is saved as an int, anything else as a string; the third word is
			// required.
			if (int.TryParse(words[2], out int value))
			{
				PlayerPrefs.SetInt(argument, value);
			}else{
				PlayerPrefs.SetString(argument, words[2]);
			}
			break;
		default:
			if (!buttons.Contains(words[0]))
			{
				Console.WriteLine("unknown command: " + words[0]);
				return;
			}
			// DoNotWrapExceptions lets the handler's own exception reach Main instead of a
			// TargetInvocationException.
			typeof(Game_Manager).GetMethod(words[0]).Invoke(manager, BindingFlags.DoNotWrapExceptions, null, null, null);
			break;
		}
		// At least one frame runs; if a button has just loaded a scene, the new scene's objects
		// take the frames.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds / frame)); i++)
		{
			Engine.Frame(frame);
		}
	}

	// The fuel gauge's step that is shown: the highest of its images that is active.
	public static int fuel_shown(Game_Manager manager)
	{
		// Gives -1 when no image is active; for example, only index 10 active gives 10.
		return Array.FindLastIndex(manager.fuel, fuel => fuel.activeSelf);
	}

	// What the player would see and what is saved; the sounds are those played since the last call.
	public static string state()
	{
		string saved = "saved " + string.Join(", ", new[] { "health_Index", "p_Cash", "level_played", "level_Unlocked", "Demo" }
			.Select(key => key + " " + PlayerPrefs.GetInt(key)));
		string heard = $"banner {(ADManager.bannerShown ? "shown" : "hidden")} | sounds: {string.Join(", ", Engine.sounds)}";
		// Clearing here makes each printed state list only the sounds played since the previous
		// one.
		Engine.sounds.Clear();
		if (Application.loadedLevel == 1)
		{
			return $"scene 1, the menu | isLevelShow {Game_Manager.isLevelShow}, isLevel_Continue {Game_Manager.isLevel_Continue} | {heard}\n{saved}";
		}
		Game_Manager m = Game_Manager.instance;
		GameObject[] panels = { m.gamePlay, m.joyStick, m.pauseDialogue, m.completeDialogue, m.failedDialogue, m.Alert, m.loading,
			m.alert_fuel, m.fuel_Counter_bg, m.fuel_end_text, m.Wrong_Landing, m.segull, m.hand };
		return $"scene {Application.loadedLevel} level {m.current_Level} | texts: level \"{m.current_level_text.text}\", \"{m.life_Health.text}\", "
			+ $"cash earned \"{m.cashEarned.text}\", life cash \"{m.lifeCash.text}\" | score {Game_Manager.score} | fuel "
			+ $"{fuel_shown(m)} | timeScale {Time.timeScale}"
			+ $"{(m.gamePlay.GetComponent<Animation>().IsPlaying("throttle_slide") ? " | throttle hint playing" : "")} | {heard}\n"
			+ $"shown: {string.Join(" ", panels.Concat(m.stars_on_Complete).Where(p => p.activeSelf).Select(p => p.name))} | {saved}";
	}
}
