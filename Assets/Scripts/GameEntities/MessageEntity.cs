/*
 * One inbox message: title, text, picture, ad fields per platform, read state, type, and any
 * attached coins, items or experience.
 */
using Assets.Scripts.GameEntities;
using Assets.Scripts.GameFramework;

namespace Assets.Scripts.GameEntities
{
	public class MessageEntity
	{
		public bool ConfirmationRequired;
		public string MessagePicture;
		public string MessageText;
		public string MessageTitle;
		
		public string ADAndroid;
		public string ADiOS;
		
		public bool IsRead;
		public int ID;
		public int MessageType;
		public bool ContainsItem;
		public bool ContainsCoins;
		public bool ContainsXP;
		public int NumberOfCoins;
		public string[] itemsId;
	
	}

}
