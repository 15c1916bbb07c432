namespace Assets.Scripts.GameFramework
{
	/// <summary>
	/// Localized texts by id.
	/// </summary>
	public static class L
	{
		public static string GetText(LocID id)
		{
			return Localization.Localize(id.ToString());
		}
	}
}
