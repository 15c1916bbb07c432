/*
 * Checks parsing of interval text in week, day, hour, minute and second units, and which texts and
 * zero intervals are refused.
 */
using System;
using Belvinia;
using Xunit;

public class IntervalTests
{
	[Theory]
	[InlineData("2w5d15h1m2s", "2w5d15h1m2s")]
	[InlineData("90m", "0w0d0h90m0s")]
	[InlineData("1d3d", "0w3d0h0m0s")]
	public void FromString_ThenToString(string text, string expected)
	{
		// No normalizing happens: 90m stays 90 minutes. A repeated unit keeps its last value, so
		// 1d3d gives 3 days.
		Assert.Equal(expected, Interval.fromString(text).ToString());
	}

	[Theory]
	[InlineData(null)]
	[InlineData("w")]
	[InlineData("5")]
	[InlineData("5x")]
	[InlineData("0w0s")]
	public void FromString_RejectsBadText(string text)
	{
		// Null, a unit with no number, a number with no unit, an unknown unit and an all-zero
		// interval each throw ArgumentException.
		Assert.Throws<ArgumentException>(() => Interval.fromString(text));
	}

	[Fact]
	public void Constructor_RejectsAnEmptyInterval()
	{
		Assert.Throws<ArgumentException>(() => new Interval(0, 0, 0, 0, 0));
	}
}
