/*
 * Two AI profile settings: AI level, and whether an AI game has started.
 */
namespace Assets.Scripts.GameEntities
{
	public class ProfileDataEntity
	{								
		public int AILevel;
		
		public bool AIGameAlreadyStarted;
	}
}
