using Assets.Scripts.GameEntities;
using Xunit;

public class GameEntityTests
{
	[Fact]
	public void PlayerName_GuestOrFirstWord_MatchAiName_FirstWordCutAfterNine()
	{
		Assert.Equal("Guest", new PlayerEntity().Name);
		Assert.Equal("Guest", new PlayerEntity { Name = "GUEST" }.Name);
		Assert.Equal("Guest", new PlayerEntity { Name = "Invité" }.Name);
		Assert.Equal("Pro", new PlayerEntity { Name = "Pro Bowler" }.Name);

		MatchEntity match = new MatchEntity { AiSwithedGamePlayerNameBeforeTakeOver = "Bowlingmaster Pro" };
		Assert.Equal("Bowlingma...", match.AiSwithedGamePlayerNameBeforeTakeOver);
		Assert.Equal("Bowlingmaster", match.AiSwithedGamePlayerNameBeforeTakeOverNoCut);
		Assert.Equal("Short", new MatchEntity { AiSwithedGamePlayerNameBeforeTakeOver = "Short one" }.AiSwithedGamePlayerNameBeforeTakeOver);
		Assert.Equal("", new MatchEntity().AiSwithedGamePlayerNameBeforeTakeOver);
	}
}
