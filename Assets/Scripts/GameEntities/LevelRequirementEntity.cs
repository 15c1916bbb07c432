/*
 * One level's experience requirement and coin reward.
 */
using UnityEngine;

namespace Assets.Scripts.GameEntities
{
	public class LevelRequirementEntity
	{
		public int Level;
		public int ExperienceRequired;
		public int RewardCoins;
	}
}
