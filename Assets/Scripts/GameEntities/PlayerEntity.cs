/*
 * Holds one player in a match: IDs, status, rank, team, level, experience, record and avatar. The
 * Name property normalizes guest names and shortens names to their first word.
 */
using System;
using System.Net.Sockets;

using UnityEngine;
using Assets.Scripts.GameFramework;

namespace Assets.Scripts.GameEntities
{
	public class PlayerEntity
	{
		public int ID;
		public string AccountID;
		public string CustomerID;
		public string FacebookID;
		public int Status;
		
		private string name;
		
		public string Name
		{
			get
			{
				if(name == null)
				{
					name = L.GetText( LocID.GUEST );	
				}
				
				// A null name, or one matching "guest", "invité" or sGuestName in lower case,
				// becomes the text L.GetText returns for LocID.GUEST.
				if(name.ToLower() == "guest" ||name.ToLower() == "invité" || name.ToLower() == GlobalConst.sGuestName)
				{
					name = L.GetText( LocID.GUEST );	
				}
				
				string[] words = name.Split(' ');
				
				// The getter writes back, so after any read the stored name is only its first
				// word: "first second" is kept as "first".
				name = words[0];
				
				return name;
			}
			
			
			set
			{
				name = value;
			}
		}
		
		
		public int MatchID;
		public int Number;
		public int Rank;
		public int Team;
		public int IsHost;
		public int Level;
		public int Experience;
		public string Reward;
		public Texture AvatarTexture;
		public int MatchesWon;
		public int MatchesLost;
		public float WinLoseRatio;
		
	}
}
