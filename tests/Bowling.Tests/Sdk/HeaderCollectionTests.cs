/*
 * Checks HeaderCollection merging, building from multi-valued headers, and its JSON-like ToString,
 * which puts ": " after each name.
 */
using System.Collections.Generic;
using Belvinia;
using Xunit;

public class HeaderCollectionTests
{
	[Fact]
	public void MergeWithOther_OverwritesSameNames()
	{
		var h = new HeaderCollection { { "a", "1" }, { "b", "2" } };
		h.MergeWithOther(new HeaderCollection { { "b", "3" }, { "c", "4" } });
		// b takes the incoming 3; a keeps 1 and c is added.
		Assert.Equal("{\"a\": \"1\",\"b\": \"3\",\"c\": \"4\"}", h.ToString());
	}

	[Fact]
	public void FromDictionary_KeepsTheFirstValue_AndNullForNone()
	{
		// A multi-valued header keeps its first value, 1 of 1 and 2, and an empty list gives null.
		var h = HeaderCollection.FromDictionary(new Dictionary<string, List<string>>
		{
			{ "a", new List<string> { "1", "2" } }, { "b", new List<string>() }
		});
		Assert.Equal("1", h["a"]);
		Assert.Null(h["b"]);
		Assert.Equal("{}", new HeaderCollection().ToString());
	}
}
