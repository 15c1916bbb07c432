/*
 * Holds one match's state: player counts, status, turn, round, players, last-game results, and
 * flags for AI opponents and nudges. The only logic shapes the stored pre-takeover player name
 * into a display form.
 */
using System;

using UnityEngine;
using Assets.Scripts.GameFramework;


namespace Assets.Scripts.GameEntities
{
	public class MatchEntity
	{
		public int ID;
		public int MinPlayers;
		public int MaxPlayers;
		public int NumberTeams;
		public int CurrentPlayersCount;
		public int Status;
        public int CurrentPlayerID;
		public int IsOpen;
		public int CurrentRound;
		public string Settings;
        public int Tournament;
		public string Application;
		public PlayerEntity[] Players;
        public int LaneID;
		public string PointsFromLastGame;
		public int XPFromLastGame;
		public string ReplayFromLastGame;
        public string MessageFromLastGame;
		public bool IsSaveAvailable;
		
		
		public DateTime UpdatedTime;
		public DateTime CreatedTime;
		
        public bool IsNudgeAvaliable;
        public bool IsNudgeUsed;
		
		public bool IsAI;
		public bool AiIsHost;
		
		public bool AiSwithedGameFirstRound;
		public bool AiSwitchedGame;
        public string AiReplaysIDS;
        public bool AiSwithedGamePlayerConnectedToFB;
		public bool ConfirmGameSend;
		
		
        /// <summary>
        /// Starts empty rather than null; both getters return an empty string for null or empty
        /// values.
        /// </summary>
        private string mAiSwithedGamePlayerNameBeforeTakeOver = string.Empty;

        public string AiSwithedGamePlayerNameBeforeTakeOver
        {
            get
            {
                // Returns the first space-separated word, cut to 9 characters plus "...". For
                // example, "abcdefghijkl xyz" gives "abcdefghi...". A leading space makes the
                // first word empty, so " abc" gives "".
                if(string.IsNullOrEmpty(mAiSwithedGamePlayerNameBeforeTakeOver)){return string.Empty;}
                string firstWord = string.Empty;
                string[] words = mAiSwithedGamePlayerNameBeforeTakeOver.Split(' ');

                firstWord = words[0];

                if (firstWord.Length > 9)
                {
                    firstWord = firstWord.Substring(0, 9) + "...";
                }
                return firstWord;
            }
            set { mAiSwithedGamePlayerNameBeforeTakeOver = value; }
        }

        public string AiSwithedGamePlayerNameBeforeTakeOverNoCut
        {
            get
            {
                // Same first-word rule with no length cut; there is no setter, so assign through
                // the other property.
                if(string.IsNullOrEmpty(mAiSwithedGamePlayerNameBeforeTakeOver)){return string.Empty;}
                string firstWord = string.Empty;
                string[] words = mAiSwithedGamePlayerNameBeforeTakeOver.Split(' ');

                firstWord = words[0];


                return firstWord;
            }
        }		
		public int AiSwithedGamePlayerExperience;

	}
}
