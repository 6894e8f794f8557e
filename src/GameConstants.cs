/*
 * Holds game-wide state in static fields that any script can read or change, with
 * PlayerPrefs-backed checks for ad removal. DisableAds saves the "removeads" flag and clears
 * isAdsEnabled. Reset clears the per-run flags and the coin count but leaves cash, level number
 * and game mode unchanged.
 */
using UnityEngine;

public static class GameConstants {
	
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isMissionFailed;
	public static bool isCrashed;
	public static bool isShowingObjective;

	public static int totalCoins;
	public static int mm ;
	public static GameMode CurrentGameMode =GameMode.CareerMode;


	public static string remove_Ads_Preference_Tag = "showAds";
	public static string string_Tag_For_InApp_Remove_Ads_Preference = "com.ralmedex.wolf.removeads";

	public static int totalCash;
	public static int ss=20;
	public static int totalLevels = 12 ;
	public static int levelNo=0;
	public static int SnakeSelection;
	public static bool purchasingWeapon;

	public static string PLAYER_PREF_MODE_SELECTION ="modeselection";

	/// <summary>
	/// Returns true only when both "removeads" and "unlocked" are stored as 1; a key that was never
	/// set reads as 0.
	/// </summary>
	public static bool isRestoreButtonDisabled(){
		return (PlayerPrefs.GetInt("removeads") ==1 && PlayerPrefs.GetInt("unlocked") ==1);
	}

	public static bool isAdsEnabled= true;//Static Variable for in-App Ads

	public static void DisableAds(){
		PlayerPrefs.SetInt("removeads" , 1);
		PlayerPrefs.Save();
		isAdsEnabled= false;
	}

	public static void Reset(){
		isGameOver=false;
		isCrashed=false;
		isGamePaused=false;
		isMissionFailed=false;
		totalCoins=0;
	}
}
