using System;

namespace Belvinia
{
	public static class VersionUtils
	{
		/// <summary>
		/// True when the server's dotted version is at least the required one ("2.5.10" is above
		/// "2.5.7"); missing parts count as 0.
		/// </summary>
		public static bool ServerSupportVersion(string serverVersion, string requiredVersion)
		{
			if (string.IsNullOrEmpty(serverVersion))
			{
				return false;
			}
			string[] server = serverVersion.Split('.');
			string[] required = requiredVersion.Split('.');
			for (int i = 0; i < Math.Max(server.Length, required.Length); i++)
			{
				int s = i < server.Length ? int.Parse(server[i]) : 0;
				int r = i < required.Length ? int.Parse(required[i]) : 0;
				if (s != r)
				{
					return s > r;
				}
			}
			return true;
		}
	}
}
