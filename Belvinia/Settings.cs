namespace Belvinia
{
	/// <summary>
	/// SDK settings the game sets before use.
	/// </summary>
	public static class Settings
	{
		static Settings()
		{
			ApplicationID = "bowling";
			APIVersion = "2.5.7";
			IsLogEnabled = true;
			IsLogPersisted = false;
		}

		public static string ApplicationID { get; set; }
		public static string APIVersion { get; set; }
		public static bool IsLogEnabled { get; set; }
		public static bool IsLogPersisted { get; set; }
	}
}
