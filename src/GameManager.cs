/*
 * Holds game-wide state in static fields that other scripts read and write, and reports
 * achievements through ThirdParties.i. The first instance's Awake sets the score, lives and start
 * flags, loads the high score from PlayerPrefs and acts on the NO_ADS preference, while later
 * instances destroy themselves. ResetGameVariables zeroes the per-run counters and rereads the two
 * saved totals, and it is also called before the game scene is reloaded. Each ACH_ method raises a
 * counter and reports its achievement only when the counter equals its threshold exactly and that
 * achievement's PlayerPrefs key is still 0.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int GAME_SCORE;
	public static int HIGH_SCORE;
	public static int TOTAL_LIVES;
	public static bool IS_GAME_STARTED;
	public static bool IS_PAUSE_BUTTON;
	public static int INTERSTITIAL_FREQUENCY = 3;
	public static int SESSION_COUNT;
	public static int EAT_FLIES_IN_A_JUMP_COUNT;
	public static int EAT_GOLDEN_FLIES_COUNT;
	public static int FREEZE_POWER_UP_COUNT;
	public static int ICEBALL_SMASH_COUNT;
	public static int EAT_GREEDY_FLY_COUNT;
	public static int EAT_FLIES_WO_SLOWNDOWN_COUNT;
	public const int ACH_B_FAST = 50;
	public const int ACH_BRUNCH = 100;
	public const int ACH_SUPPER = 250;
	public const int ACH_LUNCH = 500;
	public const int ACH_DINNER = 10000;
	public const int ACH_RAMBO = 50;
	public const int ACH_FOODIE = 5;
	public static int TOTAL_FLIES_EAT;
	public const int ACH_HERMIT = 50;
	public const int ACH_COLLECTOR = 16;
	public const int ACH_SMASHERS = 20;
	public const int ACH_LEPRECAUN = 10;
	public const int ACH_FIRST_BLOOD = 1;
	public static int FLIES_WO_SLOW_DOWN;
	public static int FIVE_GLD_FLIES_IROW;
	public static int FIFTY_JUMP_WOAT;
	public const int ACH_HUNTER = 4;
	public static int SIXTEEN_BONUSES;
	public const int ACH_UNTOUCHABLE = 50;
	public static int SMASH_20_ICEBALLS;
	public static int CATCH_ALL_GREED_BONUSES;
	public static int CATCH_FIRST_FLIES;
	public static int CATCH_4_FLIES_ISJUMP;
	public static int FIFTY_FLIES_WOAT;
	public const int ACH_UNDEAD = 100;
	public static int HUNDRED_DEAD;

	/// <summary>
	/// Unity's overloaded null check treats a destroyed instance as null, so if the held instance
	/// has been destroyed, the next Awake takes over.
	/// </summary>
	public static GameManager obj;

	public GameObject pauseBGObj;
	public static GameObject pauseBG;

	void Awake()
	{
		// This runs before the duplicate check, so every scene load puts time scale back to 1,
		// even when this instance is then destroyed.
		Time.timeScale = 1;
		if (obj != null) 
		{
			Destroy(this.gameObject);
			Debug.Log("Game Manager Start");
		}
		else 
		{
			Debug.Log("Game Manager Initializeeeeeeeeeeeed");
			obj = this;
			IS_PAUSE_BUTTON = false;
			GAME_SCORE= 0;
			TOTAL_LIVES = 3;
			IS_GAME_STARTED = false;
			// This runs after the assignments above, so TOTAL_LIVES ends as 1 and GAME_SCORE stays
			// 0.
			ResetGameVariables();
			HIGH_SCORE = PlayerPrefs.GetInt("HIGH_SCORE");
			// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install requests an
			// interstitial; only the value 1 hides the NoAds object, and any other value does
			// neither.
			if(PlayerPrefs.GetInt("NO_ADS")==0)
			{
				Debug.Log("Request Ad is Called");
				ThirdParties.i.RequestInterstitial();
			}

			if(PlayerPrefs.GetInt("NO_ADS")==1)
			{
				// GameObject.Find returns only active objects, so a NoAds object that is already
				// hidden is skipped.
				GameObject goToDestroy = GameObject.Find("NoAds");
				if(goToDestroy)
				{
					goToDestroy.SetActive(false);
				}
			}

			ThirdParties.i.ReportScoreFunc(HIGH_SCORE);
		}
	}

	/// <summary>
	/// HUNDRED_DEAD and TOTAL_FLIES_EAT carry over between runs because they are reread from
	/// PlayerPrefs; every other counter set here starts each run at 0.
	/// </summary>
	public static void ResetGameVariables()
	{
		HUNDRED_DEAD = PlayerPrefs.GetInt("HUNDRED_DEAD");
		TOTAL_FLIES_EAT = PlayerPrefs.GetInt("TOTAL_FLIES_EAT");
		GAME_SCORE = 0;
		TOTAL_LIVES = 1;
		FLIES_WO_SLOW_DOWN = 0;
		FIVE_GLD_FLIES_IROW = 0;
		FIFTY_JUMP_WOAT = 0;
		SIXTEEN_BONUSES = 0;
		SMASH_20_ICEBALLS = 0;
		CATCH_ALL_GREED_BONUSES = 0;
		CATCH_4_FLIES_ISJUMP = 0;
		FIFTY_FLIES_WOAT = 0;
		EAT_FLIES_IN_A_JUMP_COUNT = 0;
		EAT_GOLDEN_FLIES_COUNT = 0;
		FREEZE_POWER_UP_COUNT = 0;
		ICEBALL_SMASH_COUNT = 0;
		EAT_GREEDY_FLY_COUNT = 0;
		EAT_FLIES_WO_SLOWNDOWN_COUNT = 0;
	}

	/// <summary>
	/// Counts deaths persistently. The report fires only on the step that makes the count exactly
	/// ACH_UNDEAD (100), so counts past that never report again.
	/// </summary>
	public static void SetDeadCount()
	{
		HUNDRED_DEAD++;
		PlayerPrefs.SetInt("HUNDRED_DEAD",HUNDRED_DEAD);
		if(HUNDRED_DEAD==ACH_UNDEAD && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_UNDEAD_HERO")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_UNDEAD_HERO","Undead Hero",ACH_UNTOUCHABLE);
		}
	}

	/// <summary>
	/// Adds count to the saved total, then checks GAME_SCORE against windows five points wide. The
	/// else-if chain sends at most one report: a score of 52 falls in 50..54 and checks the
	/// breakfast key, while a score of 55 matches nothing.
	/// </summary>
	public static void SetFliesCountAchievements(int count)
	{
		TOTAL_FLIES_EAT = TOTAL_FLIES_EAT + count;
		PlayerPrefs.SetInt("TOTAL_FLIES_EAT",TOTAL_FLIES_EAT);
		// This matches only when the score is exactly 1.
		if(GAME_SCORE == ACH_FIRST_BLOOD)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_SNACK_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_SNACK_TIME","Snack Time",ACH_HERMIT);
			}
		}
		else if(GAME_SCORE>=ACH_B_FAST && GAME_SCORE < ACH_B_FAST+5)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_BREAKFAST_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_BREAKFAST_TIME","Breakfast Time",ACH_HERMIT);
			}
		}
		else if(GAME_SCORE>=ACH_BRUNCH && GAME_SCORE < ACH_BRUNCH+5)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_BRUNCH_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_BRUNCH_TIME","Brunch Time",ACH_HERMIT);
			}
		}
		else if(GAME_SCORE>=ACH_SUPPER && GAME_SCORE < ACH_SUPPER+5)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_SUPPER_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_SUPPER_TIME","Supper Time",ACH_HERMIT *3);
			}
		}
		else if(GAME_SCORE>=ACH_LUNCH && GAME_SCORE < ACH_LUNCH+5)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_LUNCH_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_LUNCH_TIME","Lunch Time",ACH_HERMIT *3);
			}
		}
		else if(TOTAL_FLIES_EAT>=ACH_DINNER && GAME_SCORE < ACH_DINNER+5)
		{
			if(PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_DINNER_TIME")==0)
			{
				ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DINNER_TIME","Dinner Time",ACH_HERMIT *4);
			}
		}
	}

	public static void ACH_SmashFreezeBall()
	{
		// ICEBALL_SMASH_COUNT is zeroed each run, so the five smashes must come within one run,
		// and the sixth and later smashes do not report again.
		ICEBALL_SMASH_COUNT++;
		if(ICEBALL_SMASH_COUNT==5 && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_FREEZING_POWER_UP")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_FREEZING_POWER_UP","5 Freezing Power Up",ACH_HERMIT);
		}
	}
	
	public static void ACH_GoldenFlyCatch()
	{
		EAT_GOLDEN_FLIES_COUNT++;
		if(EAT_GOLDEN_FLIES_COUNT==ACH_FOODIE && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_DESERT_TIME")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DESERT_TIME","Desert Time",ACH_HERMIT);
		}
	}
	
	/// <summary>
	/// Counts in SMASH_20_ICEBALLS, separate from the ICEBALL_SMASH_COUNT used by
	/// ACH_SmashFreezeBall, and reports at exactly 20.
	/// </summary>
	public static void ACH_SmashIceBallz()
	{
		SMASH_20_ICEBALLS++;
		if(SMASH_20_ICEBALLS==ACH_SMASHERS && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_ICE_BUBBLE_SMASHER")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_ICE_BUBBLE_SMASHER","Ice Bubble Smasher",ACH_HERMIT);
		}
	}
	
	public static void ACH_GreedyFlies()
	{
		EAT_GREEDY_FLY_COUNT++;
		if(EAT_GREEDY_FLY_COUNT==ACH_LEPRECAUN && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_GREEDINESS")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_GREEDINESS","High Time Greediness",ACH_HERMIT);
		}
	}
	
	public static void ACH_InAJumpFlies()
	{
		EAT_FLIES_IN_A_JUMP_COUNT++;
		if(EAT_FLIES_IN_A_JUMP_COUNT==ACH_HUNTER && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_TOO_FAST")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_TOO_FAST","Too Fast, Too Furious",ACH_HERMIT);
		}
	}
	
	public static void ACH_NoSlowDown()
	{
		FLIES_WO_SLOW_DOWN++;
		if(FLIES_WO_SLOW_DOWN==ACH_UNTOUCHABLE && PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_DONT_STOP")==0)
		{
			ThirdParties.i.ReportAchievements("YOUR_ACHIEVEMENT_ID_DONT_STOP","Don't Stop",ACH_HERMIT);
		}
	}

	void InitAllBadgeStatus()
	{
	}
}
