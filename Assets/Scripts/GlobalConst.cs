/// <summary>
/// Game-wide constants: layers, resource paths, scene names and physics factors.
/// </summary>
public static class GlobalConst
{
	// Layers
	public static int sBallLayer = 8;
	public static int sPinLayer = 9;
	public static int sFloorLayer = 10;
	public static int sGutterLayer = 11;
	public static int sLaneEndLayer = 12;

	// Resource paths
	public static string sBallPath = "Balls/";
	public static string sBallPrefix = "Balls/Ball_";
	public static string sImpactPath = "Effects/Impact_";
	public static string sBallSoundsName = "Sounds/BallSounds";
	public static string sBallSfxPath = "Sounds/Ball/";
	public static string sBallSfxFloorPosfix = "Floor";
	public static string sBallSfxRollPosfix = "Roll";
	public static string sBallSfxPinPosfix = "Pin";
	public static string sBallGutterSound = "Sounds/Ball/Gutter";

	// Ball physics: a negative multiplier brakes the ball against its velocity.
	public static float sBallStoppingForceMultiplier = -2f;
	public static float sLaneFrictionTime = 2f;
	// Each physics step of sLaneFrictionTime the lane takes 1/factor of the throw's spin: factors
	// above the steps in that time (100 at Unity's 0.02 s step) slow the spin and never reverse it.
	public static float sLaneFrictionFactor1 = 400f;
	public static float sLaneFrictionFactor2 = 800f;

	// The ball is stopped when it is slower than sBallStoppedSpeed, is in the gutter or has rolled
	// for sThrowTimeLimit seconds; the pins settle for sPinsSettleTime before they are counted, and
	// the next ball follows the results sThrowStepDelay later.
	public static float sBallStoppedSpeed = 0.1f;
	public static float sThrowTimeLimit = 8f;
	public static float sPinsSettleTime = 2f;
	public static float sThrowStepDelay = 1f;
	// At the count a pin is down when its up axis has tilted past sPinDownAngle degrees or it has
	// moved sPinDownDistance off its spot.
	public static float sPinDownAngle = 10f;
	public static float sPinDownDistance = 0.1f;

	// Sound volumes
	public static float sIceBallImpactSoundVolume = 0.6f;
	public static float sBallImpactSoundVolume = 1f;

	// Scores HUD
	public static int sLastScoresToDisplay = 5;

	// Scene names
	public static string sGameplaySceneName = "Gameplay";
	public static string sShopSceneName = "Shop";
	public static string sIAPStoreSceneName = "IAPStore";
	public static string sAftermathBowlingMaster = "AftermathBowlingMaster";
	public static string sLadder = "Ladder";
	public static string sLeaderboards = "Leaderboards";

	// Compared with lowercased player names.
	public static string sGuestName = "guest";

	// Scene of the slots minigame, where special items are won.
	public static string sSlots = "Slots";
}
