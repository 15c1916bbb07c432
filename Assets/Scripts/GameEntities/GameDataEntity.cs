/*
 * Plain holder for game-wide settings: prices, store IDs, coin-pack figures, control limits,
 * costs, level rules, timers and versions, with no logic. Only the price and store-ID strings
 * start with values. Every other field keeps its type default (0, null, or DateTime.MinValue for
 * the dates) until assigned.
 */
using System;
using Assets.Scripts.GameEntities;
using Assets.Scripts.GameFramework;
using UnityEngine;


namespace Assets.Scripts.GameEntities
{
	public class GameDataEntity
	{
		public int MatchesWon;
		public int MatchesLost;
		public float WinLoseRatio;
		public string Level;
		public string Experience;
		public string CustomerID;
		/// <summary>
		/// These preset values for the packs avoids issues with Apple Store automatic 
		/// currency rounding for different countries.
		/// </summary>
		public string CoinPackRealPrice1 = "1.99$";
		/// <summary>
		/// The preset prices are display text with the dollar sign after the number, not numeric
		/// amounts.
		/// </summary>
		public string CoinPackRealPrice5 = "4.99$";
		public string CoinPackRealPrice10 = "9.99$";
		public string CoinPackRealPrice25 = "19.99$";
		public string CoinPackRealPrice50 = "49.99$";
		public string CoinPackRealPrice100 = "99.99$";
		public string MulliganRealPrice = "1.99$";
		//These are the item store ID
		public string CoinPackID1 = "1";
		/// <summary>
		/// The six pack IDs run from "1" to "6" in order of pack size. Being strings, they compare
		/// as text.
		/// </summary>
		public string CoinPackID5 = "2";
		public string CoinPackID10 = "3";
		public string CoinPackID25 = "4";
		public string CoinPackID50 = "5";
		public string CoinPackID100 = "6";
		
		public string MulliganID = "30";
		
		public string TapjoySecretKey;
		public int TapjoyCurrencyMultiplier;
		/// <summary>
		/// Money pairs each currency ID with a quantity through MoneyEntity.
		/// </summary>
		public MoneyEntity[] Money;
		//Level Up requirements
		public LevelRequirementEntity[] LevelRequirements;
		public int[] LevelBonusCoins;
		/// <summary>
		/// The cap and the interval in seconds sit beside LastCoinIncrementDateTime. This class
		/// stores them but applies no increment.
		/// </summary>
		public int MoneyMaximumValueForIncrement;
		public int MoneyIncrementationIntervalSeconds;
		
		public DateTime LastCoinIncrementDateTime;
		public DateTime ServerTime;
		public DateTime LocalTimeNow;
		
		public int RandomMaxWaitTime;
		public int RandomShortWaitTime;
		
		public float RandomMediumWinLostRatio;
		public float RandomSmallWinLostRatio;
		
		public int NbConnectionsToday;
		public int NbConnectionsOverall;
		
		public int MixpanelSwitch;
		
		public string LastConnectionTime;
		
		//Coin Packages
		public string CoinPackBonus1;
		public string CoinPackBonus5;
		public string CoinPackBonus10;
		public string CoinPackBonus25;
		public string CoinPackBonus50;
		public string CoinPackBonus100;

		/// <summary>
		/// Totals, sales and bonuses are stored as text, so numeric use means parsing them.
		/// </summary>
		public string CoinPackTotal1;
		public string CoinPackTotal5;
		public string CoinPackTotal10;
		public string CoinPackTotal25;
		public string CoinPackTotal50;
		public string CoinPackTotal100;

		public string CoinPackSale1;
		public string CoinPackSale5;
		public string CoinPackSale10;
		public string CoinPackSale25;
		public string CoinPackSale50;
		public string CoinPackSale100;

		public string CoinPackValue1; // this is the cash value, not in-game shiny coins
		public string CoinPackValue5;
		public string CoinPackValue10;
		public string CoinPackValue25;
		public string CoinPackValue50;
		public string CoinPackValue100;	
		
		public float ControlsBallMaxSpin;
		public float ControlsBallMaxSpeed;
		public float ControlsBallMaxPower;
		public float ControlsBallSpeedRatio;
		public float ControlsBallSpinRatio;
		
		public int CostRound;
		public int CostPowerup1;
		public int CostPowerup2;
		public int CostPowerup3;
		public int CostPowerup4;
		
		public int LevelStarMultiplier1;
		public int LevelStarMultiplier2;
		public int LevelStarMultiplier3;
		
		/// <summary>
		/// Level, Experience, the unlockables and both formulas are plain strings, and this class
		/// neither parses nor evaluates them.
		/// </summary>
		public string LevelUnlockables;
		public string LevelExperienceFormula;
		public string LevelBonusCoinFormula;
		public string LevelMax;

		public string AiPlayerId;
		public int AiPlayerDifficulty;

		public int GiantMagnetSpeed;
		public int HotFloorPower;
		public int PolishedFloorSpin;
		
		public string Version;
		public string UpcomingVersion;
	}
}
