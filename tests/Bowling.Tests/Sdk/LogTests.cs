/*
 * Checks that the Log helpers go through Unity's log only while Settings.IsLogEnabled is on, and
 * keep entries for later only after Init with persisting on. Both tests change static settings and
 * restore them in finally.
 */
using System.Collections.Generic;
using Belvinia;
using UnityEngine;
using Xunit;

public class LogTests
{
	[Fact]
	public void Log_IsGatedByIsLogEnabled()
	{
		var seen = new List<string>();
		// The callback records Unity's LogType and message, so a Debug call appears as Log.
		Application.RegisterLogCallback((m, t, type) => seen.Add(type + " " + m));
		bool saved = Settings.IsLogEnabled;
		try
		{
			Settings.IsLogEnabled = false;
			Log.Debug("a"); Log.Warning("b"); Log.Error("c");
			Assert.Empty(seen);
			Settings.IsLogEnabled = true;
			// Arguments are formatted into the message; a brace text with no arguments passes
			// through unformatted.
			Log.Debug("{0} pins", 3); Log.Warning("{x}"); Log.Error("c");
			Assert.Equal(new[] { "Log 3 pins", "Warning {x}", "Error c" }, seen);
		}
		finally { Settings.IsLogEnabled = saved; }
	}

	[Fact]
	public void Init_PersistsEntriesOnlyWhenPersisted()
	{
		bool saved = Settings.IsLogPersisted;
		try
		{
			Settings.IsLogPersisted = false;
			// Persisting is decided at Init, so a message logged while it is off is not kept.
			Log.Init();
			Log.Debug("not kept");
			Settings.IsLogPersisted = true;
			Log.Init();
			Log.Warning("kept {0}", 1);
			Assert.DoesNotContain(Log.PersistedEntries, e => e.message == "not kept");
			// Kept entries hold the formatted message, the LogType and a UTC time.
			var kept = Assert.Single(Log.PersistedEntries, e => e.message == "kept 1");
			Assert.Equal(LogType.Warning, kept.type);
			Assert.Equal(System.DateTimeKind.Utc, kept.utcDateTime.Kind);
		}
		finally { Settings.IsLogPersisted = saved; }
	}
}
