/*
 * Runs one level's session. It picks the chosen aircraft, charges the level's entry cash and
 * drives a timed fuel gauge. Start resets the static flags, loads the saved cash into index, calls
 * show_health and starts repeating timers. When isComplete or isFailed becomes true, Update turns
 * it into a one-time result screen with sounds, banners and saved progress. Cash and score persist
 * in PlayerPrefs as "health_Index" and "p_Cash". Rewarded ads or purchases either refill fuel in
 * place or add cash and reload the scene through sliderMgr.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Game_Manager : MonoBehaviour 
{
	public bool isDemo_level;
	public bool isSegull_level;
	public GameObject segull;
	/// <summary>
	/// Static flags outlive a scene load, so Start resets each of them before play begins.
	/// </summary>
	public static bool isPause;
	public static bool isComplete;
	/// <summary>
	/// isCompleteOnce and isFailedOnce let Update run each result branch once, even though the
	/// static flags stay true every later frame.
	/// </summary>
	bool isCompleteOnce;
	public static bool isLevelShow;
	public static bool isFailed;
	public Text current_level_text;
	int currentLevelNumber;
	public GameObject[] Player_Collection;
	public GameObject player;
	public GameObject gamePlay;	
	Animation play_anim;
	public GameObject pauseDialogue;
	public GameObject completeDialogue;
	public GameObject failedDialogue;
	public GameObject scoreObj;
	public GameObject joyStick;
	public GameObject Camera_Start_anim;
	public Camera main_Camera;
	Text scoreText;
	public static int score = 0;
	int current_score = 0;
	public GameObject loading;
	public Text life_Health;
	public GameObject Alert;
	public static int current_Level_unlocked = 1;
	/// <summary>
	/// Read on completion to pick a reward tier; only the values 0 to 4 match a tier, and Start
	/// sets it back to 0.
	/// </summary>
	public static int sprite_obj_count = 0;
	public GameObject[] stars_on_Complete;
	public static bool isLevel_Continue;
	/// <summary>
	/// Cash balance, shown as "CASH:" and saved under "health_Index"; 100000 is only the starting
	/// value written when no key is saved yet.
	/// </summary>
	public static int index = 100000;
	public Text cashEarned;
	public Text lifeCash;
	public GameObject throtle_Slider;
	Slider th_Slider;
	public GameObject handle_anim;
	public GameObject hand;
	bool isCamera;
	public GameObject squareCheckPoint;
	int player_number;
	public HeliController hel;
	public static Game_Manager instance;
	public GameObject[] fuel;
	public GameObject alert_fuel;
	public GameObject fuel_Counter_bg;
	public GameObject fuel_end_text;
	public static bool ad_bonus_health = true;
	/// <summary>
	/// Fuel step, also used as the index into fuel. It starts at 11 and drops by one per draining
	/// tick, so the first tick shows fuel[10]; below 0 means the tank is empty.
	/// </summary>
	int fuel_index = 11;
	public float fuel_decrease_rate = 5.0f;
	bool isConsumeFuel;
	public static bool end_fuel_once;
	public bool isPlaying;
	int add_health_val;
	public AudioSource fuel_audio;
	public GameObject Wrong_Landing;	

	private bool isFailedOnce = true;
	private bool onFailedCallOnce = true;
	public int menuLevelNumber = 1;
	public int current_Level = 1;
	bool isSquare_Sound = true;
	bool alert_fuel_once = true;
	/// <summary>
	/// Number of levels whose entry cash has been paid, persisted under "level_played"; show_health
	/// compares it with the level to decide whether to charge.
	/// </summary>
	int level_played;

	void Awake()
	{
		instance = this;
		player_number = Store_Manager.plane_number;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (!PlayerPrefs.HasKey("level_played"))
		{
			// Writes 0 on first run, so level 2 is the first level charged.
			PlayerPrefs.SetInt("level_played",level_played);
		}
		level_played = PlayerPrefs.GetInt("level_played");
	}
	// Use this for initialization
	void Start ()
	{
		//**** player collection
		switch(player_number)
		{
		// Indexes 0 to 4 also enable the HeliController on the chosen object, and 5 and 6 only
		// select it. Any other value keeps the player assigned in the inspector.
		case 0:
			player = Player_Collection[player_number];
			hel = player.GetComponent<HeliController>();
			hel.enabled = true;
			break;
			
		case 1:
			player = Player_Collection[player_number];
			hel = player.GetComponent<HeliController>();
			hel.enabled = true;
			break;
			
		case 2:
			player = Player_Collection[player_number];
			hel = player.GetComponent<HeliController>();
			hel.enabled = true;
			break;
			
		case 3:
			player = Player_Collection[player_number];
			hel = player.GetComponent<HeliController>();
			hel.enabled = true;
			break;
			
		case 4:
			player = Player_Collection[player_number];
			hel = player.GetComponent<HeliController>();
			hel.enabled = true;
			break;
			
		case 5:
			player = Player_Collection[player_number];
			break;
			
		case 6:
			player = Player_Collection[player_number];
			break;			
		}
		Time.timeScale = 1;
		isPause = false;
		isLevelShow = false;
		isFailed = false;
		isFailedOnce = true;
		isComplete = false;
		isCompleteOnce = true;
		onFailedCallOnce = true;
		isLevel_Continue = false;
		isConsumeFuel = false;
		end_fuel_once = false;
		alert_fuel_once = true;
		ad_bonus_health = true;
		fuel_audio.mute = true;
		pauseDialogue.SetActive(false);
		completeDialogue.SetActive(false);
		failedDialogue.SetActive(false);
		scoreText = scoreObj.GetComponent<Text>();
		loading.SetActive(false);
		sprite_obj_count = 0;
		current_Level_unlocked = 1;
		if (PlayerPrefs.HasKey("p_Cash"))
		{
			score = PlayerPrefs.GetInt("p_Cash");
		}
		// Writes the default only when no balance is saved, so the read below always finds a key.
		if (!PlayerPrefs.HasKey("health_Index"))
		{
			PlayerPrefs.SetInt("health_Index", index);
		}
		if (PlayerPrefs.HasKey("health_Index"))
		{
			index = PlayerPrefs.GetInt("health_Index");
		}
		// Needs level_played from Awake and index from the line above. It may deduct the entry
		// cost, or show the cash alert instead of starting play.
		show_health();
		Invoke("disable_start_camera",3f);		
		th_Slider = throtle_Slider.GetComponent<Slider>();
		// Invoke timers run on scaled time, so they stop while timeScale is 0 during pause. The
		// fuel interval is read once here, so changing fuel_decrease_rate later does not alter it.
		InvokeRepeating("countScore",0.2f,0.2f);
		InvokeRepeating("changeFuelImage",fuel_decrease_rate,fuel_decrease_rate);
		current_level_text.text = current_Level.ToString();
		play_anim = gamePlay.GetComponent<Animation>();
		if (isDemo_level)
		{
			// On a demo level, the throttle hint is checked every 0.2 s, starting 1.5 s after
			// Start.
			InvokeRepeating("play_throtle_animation",1.5f,0.2f);
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ADManager.HideBanner();
	}
	void segull_camera()
	{
		main_Camera.enabled = false;
		main_Camera.GetComponent<SmoothFollow>().enabled = false;
		segull.SetActive(true);
		Invoke("time_scale_down",2.5f);
	}
	void time_scale_down()
	{
		Time.timeScale = 0.5f;
	}
	void play_throtle_animation()
	{
		// Replays the hint while "Demo" is 0 and the gameplay animation is idle. Pushing the
		// slider past halfway saves "Demo" as 1, so later demo levels skip the hint.
		if (PlayerPrefs.GetInt("Demo") == 0)
		{
			if (!play_anim.IsPlaying("game_play"))
			{
				play_anim["throttle_slide"].speed = 1f;
				play_anim.Play("throttle_slide");
			}
		}
		if (th_Slider.value > 0.5f)
		{
			if (PlayerPrefs.GetInt("Demo") == 0)
			{
				PlayerPrefs.SetInt("Demo", 1);
				handle_anim.GetComponent<Image>().enabled = false;
				handle_anim.SetActive(false);
				hand.SetActive(false);
			}
			
		}
	}
	void game_Play_Sound()
	{
		PlaySound.instance.PlayFollowRouteSound();
	}
	void game_Play_active()
	{
		gamePlay.SetActive(true);
		play_anim.Play("game_play",PlayMode.StopAll);
		PlaySound.instance.PlayIncreaseSpeedSound();
		joyStick.SetActive(true);
	}
	void show_health()
	{
		// Levels 2 to 7 charge 10000, 10000, 20000, 30000, 40000 and 50000, only when level_played
		// equals the level minus 2. Example: entering level 4 with level_played 2 and index 25000
		// leaves 5000 and sets level_played to 3; with 15000, the alert appears instead. Any other
		// level_played value starts the level free, and a level outside 2 to 7 schedules no start.
		switch (current_Level)
		{
		case 2:	
			
			if (level_played == 0)
			{
				if (index >= 10000)
				{
					index -= 10000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
			
		case 3:
			
			if (level_played == 1)
			{
				if (index >= 10000)
				{
					index -= 10000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
			
		case 4:	
			
			if (level_played == 2)
			{
				if (index >= 20000)
				{
					index -= 20000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
		case 5:
			
			if (level_played == 3)
			{
				if (index >= 30000)
				{
					index -= 30000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
			
		case 6:
			
			if (level_played == 4)
			{
				if (index >= 40000)
				{
					index -= 40000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
			
		case 7:
			
			if (level_played == 5)
			{
				if (index >= 50000)
				{
					index -= 50000;
					level_played++;
					life_Health.text = "CASH: " + index;
					PlayerPrefs.SetInt("level_played",level_played);
					level_type();
					isPlaying = true;
				}else{
					alert_dialogue();
				}
			}else{
				life_Health.text = "CASH: " + index;
				level_type();
				isPlaying = true;
			}
			break;
		}
		// Saved on every call, including when nothing was charged.
		PlayerPrefs.SetInt("health_Index", index);
	}
	void alert_dialogue()
	{
		PlaySound.instance.flySound_Pause();
		// Stops play and input while the cash alert waits for an ad reward, a purchase or a menu
		// choice.
		isPlaying = false;
		gamePlay.SetActive(false);
		Alert.SetActive(true);
		joyStick.SetActive(false);
		showAdmob_Banner();
	}
	void level_type()
	{
		// A seagull level switches to the seagull camera after 2 s, then halves the time scale 2.5
		// s later. Other levels show the gameplay UI at 0.5 s and play its sound at 1 s.
		if (isSegull_level)
		{
			Invoke("segull_camera",2f);
			
		}else{
			Invoke("game_Play_active",0.5f);
			Invoke("game_Play_Sound",1);
		}
	}
	public void Bonus_health ()
	{
		// Set true for cash requests; Bonus_fuel sets it false for fuel requests.
		ad_bonus_health = true;
		button_click_sound();
		ShowRewardedAd4Health();
	}
	public void ShowRewardedAd4Health()
	{
		// Uses the first provider that reports ready. The video ad rewards only through its
		// callback, while the two fallbacks call bonus_health_granted right after Show. If no
		// provider is ready, nothing is granted.
		Heyzap.HZIncentivizedAd.Fetch();
		
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult4Health };
			Advertisement.Show("rewardedVideo", options);
		}
		else
			if (AppLovin.IsIncentInterstitialReady ())
			{
				AppLovin.ShowRewardedInterstitial ();
				bonus_health_granted();
			}
			
			else if (Heyzap.HZIncentivizedAd.IsAvailable())
			{
				Heyzap.HZIncentivizedAd.Show();
				bonus_health_granted();
			}
	}
	
	void HandleShowResult4Health(ShowResult result)
	{
		// Only a finished view grants cash; skipped or failed results do nothing.
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Give Reward");
			bonus_health_granted();
			break;
		}
	}
	public void bonus_health_granted()
	{
		// Adds exactly the entry cost show_health charges for this level, then reloads the scene.
		// Example: at level 3 with index 4000, the alert shows; the reward makes 14000, and after
		// the reload show_health deducts 10000 and play starts.
		switch (current_Level)
		{
		case 2:
			index += 10000;
			break;
		case 3:
			index += 10000;
			break;
		case 4:
			index += 20000;
			break;
		case 5:
			index += 30000;
			break;
		case 6:
			index += 40000;
			break;
		case 7:
			index += 50000;
			break;
		}
		PlayerPrefs.SetInt("health_Index", index);
		currentLevelNumber = Application.loadedLevel;
		Alert.SetActive(false);
		loading.SetActive(true);
		PlaySound.instance.PlaneSoundCheck();
		PlaySound.instance.flySoundCheck();
		// Passes the current scene's build index, so the same level restarts behind the loading
		// overlay.
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
		HideAdmobBanner();
	}
	
	void disable_start_camera ()
	{
		isCamera = true;
	}
	void came_on ()
	{
		Camera_Start_anim.GetComponent<SmoothLookAt>().enabled = false;
		Camera_Start_anim.GetComponent<SmoothFollow>().enabled = true;
		isCamera = false;
	}
	void popUpAd ()
	{
		// Here and in unity_ad, ads run only when the saved "AdStatus" string is "true".
		if (PlayerPrefs.GetString("AdStatus") == "true")
		{
			callUnityad.instance.callMediation(1);
		}
	}
	
	void popUpAd_Hide ()
	{
	}
	
	void unity_ad ()
	{
		if (PlayerPrefs.GetString("AdStatus") == "true")
		{
			callUnityad.instance.callUnity(1);			
		}
	}
	void showAdmob_Banner()
	{
		ADManager.ShowBanner(2);
	}
	void HideAdmobBanner()
	{
		ADManager.HideBanner();
	}
	
	IEnumerator showAdmob_int()
	{
		// Yields twenty zero-second waits, each resuming on a later frame, before setting the
		// interstitial flag.
		int i = 0;
		while(i<20)
		{
			yield return new WaitForSeconds(0f);
			i++;
		}
		ADManager.showInterstitial = true;
	}
	
	void hide_admob_int()
	{
	}	
	void Update () 
	{
		// Escape toggles pause only during play. It is ignored after completion or failure and
		// while the cash alert or fuel counter is showing.
		if (Input.GetKeyDown(KeyCode.Escape) 
		    && !isComplete 
		    && !isFailed 
		    && !Alert.activeInHierarchy 
		    && !fuel_Counter_bg.activeInHierarchy)
		{
			isPause = !isPause;
			if (isPause)
			{
				// If the fuel alert is open, Escape dismisses it instead of pausing. The toggle is
				// undone and the same steps as close_fuel_bonus run.
				if(alert_fuel.activeInHierarchy)
				{
					isPause = !isPause;
					fuel_audio.mute = false;
					Invoke("active_gameplay",2f);
					alert_fuel.SetActive(false);
					fuel_Counter_bg.SetActive(true);
					HideAdmobBanner();
					return;
				}else{
					PlaySound.instance.flySound_Pause();
					button_click_sound();
					// Freezing time also stops the Invoke timers, so fuel does not drain while
					// paused.
					Time.timeScale = 0;
					pauseDialogue.SetActive(true);
					gamePlay.SetActive(false);
					completeDialogue.SetActive(false);
					failedDialogue.SetActive(false);
					joyStick.SetActive(false);
					unity_ad ();
					showAdmob_Banner();
				}
				
			}else
			{
				Time.timeScale = 1;
				PlaySound.instance.PlaneSoundCheck();
				PlaySound.instance.flySoundCheck();
				pauseDialogue.SetActive(false);
				joyStick.SetActive(true);
				play_anim.Play("game_play",PlayMode.StopAll);
				gamePlay.SetActive(true);
				completeDialogue.SetActive(false);
				failedDialogue.SetActive(false);
				popUpAd_Hide();
				HideAdmobBanner();
			}
		}
		// Runs once per completion. Counts 0 and 1 give one star, 2 and 3 two stars, and 4 three;
		// the score bonus runs from 2000 to 10000. Extra cash is 10000 at 3 and 20000 at 4.
		// Example: a count of 3 adds 8000 to score and saves the stored balance plus 10000.
		if (isComplete && !isFailed && !isPause && isCompleteOnce)
		{
			isCompleteOnce = false;
			PlaySound.instance.flySound_Pause();
			PlaySound.instance.PlayCompleteSound();
			// The cash bonus goes to the saved value, not to index, which changes only when Start
			// reads the key again.
			add_health_val = PlayerPrefs.GetInt("health_Index");
			switch (sprite_obj_count)
			{
			case 0:
				current_score += 2000;
				stars_on_Complete[0].SetActive(true);
				Invoke("mission_complete_Reward",0.1f);
				lifeCash.text = "0";
				break;
			case 1:
				current_score += 4000;
				stars_on_Complete[0].SetActive(true);
				Invoke("mission_complete_Reward",0.1f);
				lifeCash.text = "0";
				break;
			case 2:
				current_score += 6000;
				stars_on_Complete[0].SetActive(true);
				stars_on_Complete[1].SetActive(true);
				Invoke("mission_complete_Reward",0.1f);
				Invoke("mission_complete_Reward",0.4f);
				lifeCash.text = "0";
				break;
			case 3:
				current_score += 8000;
				stars_on_Complete[0].SetActive(true);
				stars_on_Complete[1].SetActive(true);
				Invoke("mission_complete_Reward",0.1f);
				Invoke("mission_complete_Reward",0.4f);
				add_health_val += 10000;
				lifeCash.text = "10000";
				break;
			case 4:
				current_score += 10000;
				stars_on_Complete[0].SetActive(true);
				stars_on_Complete[1].SetActive(true);
				stars_on_Complete[2].SetActive(true);
				Invoke("mission_complete_Reward",0.1f);
				Invoke("mission_complete_Reward",0.5f);
				Invoke("mission_complete_Reward",0.7f);
				lifeCash.text = "20000";
				add_health_val += 20000;
				break;
			}
			// Unlock progress only moves forward; replaying an earlier level keeps the higher
			// saved value.
			if (PlayerPrefs.GetInt("level_Unlocked") < current_Level)
			{
				PlayerPrefs.SetInt("level_Unlocked", current_Level);
			}
			current_Level_unlocked = current_Level;
			score += current_score;
			PlayerPrefs.SetInt("health_Index", add_health_val);
			PlayerPrefs.SetInt("p_Cash", score);
			gamePlay.SetActive(false);
			completeDialogue.SetActive(true);
			ADManager.Cleared ();
			joyStick.SetActive(false);
			Invoke("mission_complete_Welldone",0.96f);
			cashEarned.text = current_score.ToString();
			// Restores normal speed, which the seagull camera lowers to 0.5.
			Time.timeScale = 1;
			unity_ad ();
			showAdmob_Banner();
		}
		// Runs once per failure. A water or environment hit with fuel left shows the wrong-landing
		// message. An empty gauge without the mission timer expiring shows the fuel-end text;
		// otherwise neither appears.
		if(isFailed && !isPause && !isComplete && isFailedOnce)
		{
			ADManager.Failed ();
			isFailedOnce = false;
			if ((collisionDetect.isWaterDetected && fuel_index >=0) 
			    || (collisionDetect.environment_collision && fuel_index >=0))
			{
				if(Wrong_Landing)
				{
					Wrong_Landing.SetActive(true);
				}
			}
			else if(fuel_index < 0 && !plane_activator.is_missionTimeOver)
			{
				fuel_end_text.SetActive(true);
			}
			PlaySound.instance.flySound_Pause();
			PlaySound.instance.PlayFailedSound();
			gamePlay.SetActive(false);
			joyStick.SetActive(false);
			failedDialogue.SetActive(true);
			if (onFailedCallOnce)
			{
				onFailedCallOnce = false;
				popUpAd ();
				showAdmob_Banner();
			}
			
		}
	}
	void mission_complete_Welldone ()
	{
		PlaySound.instance.PlayWelldoneSound();
	}
	void mission_complete_Reward ()
	{
		PlaySound.instance.PlayStarSound();
	}
	void countScore()
	{
		// Plays the pass-through sound once, on the first 0.2 s check that finds the player within
		// 70 units of the checkpoint. Levels without a checkpoint skip this.
		if(squareCheckPoint)
		{
			float current_Distance = Vector3.Distance(player.transform.position, squareCheckPoint.transform.position);
			if (current_Distance < 70 && isSquare_Sound)
			{
				isSquare_Sound = false;
				PlaySound.instance.PlayPassThroughSound();
			}
		}
	}
	public void onPauseClick()
	{
		ADManager.Paused ();
		// Handles only the paused case. If the toggle turns pause off, nothing is restored here;
		// onResumeClick does that.
		isPause = !isPause;
		if (isPause)
		{
			button_click_sound();
			PlaySound.instance.flySound_Pause();
			Time.timeScale = 0;
			pauseDialogue.SetActive(true);
			gamePlay.SetActive(false);
			completeDialogue.SetActive(false);
			failedDialogue.SetActive(false);
			joyStick.SetActive(false);
			unity_ad ();
			showAdmob_Banner();
		}
	}
	public void onResumeClick()
	{
		Time.timeScale = 1;
		PlaySound.instance.PlaneSoundCheck();
		PlaySound.instance.flySoundCheck();
		isPause = false;
		button_click_sound();
		pauseDialogue.SetActive(false);
		play_anim.Play("game_play",PlayMode.StopAll);
		gamePlay.SetActive(true);
		completeDialogue.SetActive(false);
		failedDialogue.SetActive(false);
		joyStick.SetActive(true);
		popUpAd_Hide ();
		HideAdmobBanner();
	}
	public void Continue()
	{
		Time.timeScale = 1;
		isPause = false;
		button_click_sound();
		// isLevel_Continue is static, so it is still set when the scene for menuLevelNumber loads;
		// Start clears it again.
		isLevel_Continue = true;
		loading.SetActive(true);
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
		HideAdmobBanner();
		hide_admob_int();
	}
	public void onMenuClick()
	{
		ADManager.showInterstitial = true;
		Time.timeScale = 1;
		button_click_sound();
		Alert.SetActive(false);
		isLevelShow = true;
		loading.SetActive(true);
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
		HideAdmobBanner();
		hide_admob_int();
		popUpAd_Hide ();
	}
	public void onNextClick()
	{
		Time.timeScale = 1;
		button_click_sound();
		isLevelShow = true;
		Alert.SetActive(false);
		loading.SetActive(true);
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(menuLevelNumber);
		HideAdmobBanner();
		hide_admob_int();
	}
	public void onRestartClick()
	{
		Time.timeScale = 1;
		// Reloads the same scene. show_health then runs again and charges nothing if this level
		// was already paid.
		currentLevelNumber = Application.loadedLevel;
		Alert.SetActive(false);
		loading.SetActive(true);
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
		button_click_sound();
		popUpAd_Hide ();
		HideAdmobBanner();
		hide_admob_int();
	}
	public void fbShare ()
	{
	}	
	void button_click_sound()
	{
		PlaySound.instance.PlayButtonSound();
	}
	void changeFuelImage()
	{
		// Draining starts only after the throttle slider first rises above 0, and isConsumeFuel
		// then stays true for the scene.
		if (throtle_Slider.GetComponent<Slider>().value > 0 && !isConsumeFuel)
		{
			isConsumeFuel = true;
		}
		// A tick drains fuel only during play, with HeliController.islanded_Success set and
		// neither the fuel alert nor the counter showing.
		if (isConsumeFuel && !isPause && !isFailed && !isComplete && HeliController.islanded_Success
		    && !alert_fuel.activeInHierarchy && !fuel_Counter_bg.activeInHierarchy)
		{
			fuel_index--;
			foreach (GameObject single_fuel in fuel)
			{
				if (fuel_index >= 0)
				{
					// The first time step 1 is reached, the step goes back to 2 and the low-fuel
					// alert opens, so no image changes on that tick. alert_fuel_once keeps the
					// alert from reopening in this scene.
					if (fuel_index == 1 && alert_fuel_once && !end_fuel_once)
					{
						fuel_audio.mute = false;
						fuel_index++;
						end_fuel_once = true;
						alert_fuel_once = false;
						alert_fuel.SetActive(true);
						showAdmob_Banner();
					}
					if (!alert_fuel.activeInHierarchy)
					{
						// Only the image at fuel_index stays visible, so the array order decides
						// what each step looks like.
						if (single_fuel == fuel[fuel_index])
						{
							single_fuel.SetActive(true);
						}else{
							single_fuel.SetActive(false);
						}
					}
				}else{
					// Below step 0, the audio mutes and fuel_end_force is broadcast to the player
					// and its children, once for each entry in fuel.
					fuel_audio.mute = true;
					player.transform.BroadcastMessage("fuel_end_force", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	public void Buy_player_Health()
	{
		InappPurchases.instance.OtherPurchase("buy_cash_1");
	}
	public void Buy_player_Health2()
	{
		InappPurchases.instance.OtherPurchase("buy_cash_2");
	}
	public void inap_player_Health_granted()
	{
		// Sets the balance to the bundle amount instead of adding to it. It then reloads the
		// level, so show_health can charge from the new balance.
		PlayerPrefs.SetInt("health_Index", Store_Manager.healthBundle1_amount);
		index = PlayerPrefs.GetInt("health_Index");
		currentLevelNumber = Application.loadedLevel;
		Alert.SetActive(false);
		loading.SetActive(true);
		PlaySound.instance.PlaneSoundCheck();
		PlaySound.instance.flySoundCheck();
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
		HideAdmobBanner();
	}
	
	public void inap_player_Health_granted2()
	{
		PlayerPrefs.SetInt("health_Index", Store_Manager.healthBundle2_amount);
		index = PlayerPrefs.GetInt("health_Index");
		currentLevelNumber = Application.loadedLevel;
		Alert.SetActive(false);
		loading.SetActive(true);
		PlaySound.instance.PlaneSoundCheck();
		PlaySound.instance.flySoundCheck();
		GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(currentLevelNumber);
		HideAdmobBanner();
	}
	////FFFFFFFFUEEEEEELLLLLLLL Purchase
	public void inapp_fuel ()
	{
		button_click_sound();
		InappPurchases.instance.OtherPurchase("buy_fuel");
	}
	public void Bonus_fuel ()
	{
		button_click_sound();
		// Muted while the ad runs; close_fuel_bonus unmutes it if the offer is closed.
		ad_bonus_health = false;
		fuel_audio.mute = true;
		ShowRewardedAd();
	}
	public void ShowRewardedAd()
	{
		Heyzap.HZIncentivizedAd.Fetch();
		
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
			if (AppLovin.IsIncentInterstitialReady ())
			{
				AppLovin.ShowRewardedInterstitial ();
				// The new step is the current step plus half of Store_Manager.fuel_amount,
				// rounded. Example: step 2 with an amount of 8 refills to 6.
				bonus_fuel_granted(Mathf.RoundToInt(fuel_index+(Store_Manager.fuel_amount/2)));
			}
			
			else if (Heyzap.HZIncentivizedAd.IsAvailable())
			{
				Heyzap.HZIncentivizedAd.Show();
				bonus_fuel_granted(Mathf.RoundToInt(fuel_index+(Store_Manager.fuel_amount/2)));
			}
	}
	
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Give Reward");
			bonus_fuel_granted(Mathf.RoundToInt(fuel_index+(Store_Manager.fuel_amount/2)));
			break;
		}
	}
	public void bonus_fuel_granted (int fuel_val)
	{
		fuel_audio.mute = true;
		// alert_fuel_once stays false, so the low-fuel alert does not reopen when this refill
		// drains back to step 1.
		fuel_index = fuel_val;
		end_fuel_once = false;
		changeFuelImage();
		alert_fuel.SetActive(false);
		HideAdmobBanner();
	}
	public void close_fuel_bonus ()
	{
		fuel_audio.mute = false;
		Invoke("active_gameplay",2f);
		alert_fuel.SetActive(false);
		// While fuel_Counter_bg is active, draining and the Escape handling both stay blocked.
		// active_gameplay clears end_fuel_once after 2 s.
		fuel_Counter_bg.SetActive(true);
		HideAdmobBanner();
	}
	void active_gameplay()
	{
		end_fuel_once = false;
	}
}
