/*
 * One text id, GUEST, whose name L passes to Localization.
 */
namespace Assets.Scripts.GameFramework
{
	public enum LocID
	{
		GUEST
	}
}
