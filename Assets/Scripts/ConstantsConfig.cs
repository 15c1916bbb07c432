/// <summary>
/// The constants config (Resources/Configs/constants).
/// </summary>
public class ConstantsConfig
{
	/// <summary>
	/// Hard-currency cost of a paid fresh start in Bowling Master.
	/// </summary>
	public int BM_FreshStart;
}
