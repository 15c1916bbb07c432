/*
 * Describes a store item: its identity, unlock level, quantity, purchase packages, item kind, and
 * the ball, lane or power-up type it maps to.
 */
using UnityEngine;

namespace Assets.Scripts.GameEntities
{
		public class ItemEntity
		{
			public string Application;
			public string Name;
			public string ImageURL;
			public string Description;
			public string ItemID;
			public int TypeOfServerItem;
			public int UnlockLevel;
			public int Quantity;
			public ItemPackageEntity[] Packages;
			
			public ItemType TypeOfItem;
	        /// <summary>
	        /// Ratings use Ball.AttributValue levels from Low to Awesome, with separate integer
	        /// values alongside.
	        /// </summary>
	        public Ball.AttributValue Speed;
	        public Ball.AttributValue Spin;
	        public Ball.AttributValue Power;

			public int SpeedValue;
	        public int SpinValue;
	        public int PowerValue;

	        public string MaxRecharge;
			public BallType ItemBallType;
			public LaneType ItemLaneType;
			public PowerUpType ItemPowerUpType;
		}
}
