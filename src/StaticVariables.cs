/*
 * Keeps per-session state in public static fields that other scripts read and write. reset clears
 * the score, carrot count, ad counter and movement and animation flags between runs. It leaves
 * soundsEnabled, DinoId, the touch and pause flags and FreeMode unchanged.
 */
using UnityEngine;

public class StaticVariables
{
		public static bool soundsEnabled = true;
		public static bool isHorseMoving;
		public static bool GameExit;
		public static int DinoId=1;
		public static int mScore;
		public static  bool isTouch;
		public static bool isTouchScreen;
		public static bool game_Pause;
		public static bool isHorseAnimatingJumporRearUp;
		public static bool isStandAnimRunning;
		public static int ColliderCounter;
		public static bool CheckPointNow;
		public static int AlterAd = 0;
		public static int MaxLevels=10;
		public static int CarrotCount;
		public static bool FreeMode = false;
		public static void reset() {
			AlterAd = 0;
				mScore = 0;
				GameExit = false;
				CheckPointNow = false;
				isHorseMoving =false;
				isHorseAnimatingJumporRearUp = false;
				isStandAnimRunning = false;	
				CarrotCount = 0;
		}
		
}
