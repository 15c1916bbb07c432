/*
 * Checks how the dictionary-backed SDK entities read typed values out of parsed JSON. Each test
 * builds an entity from JSON and checks the typed values, the defaults and the nulls for absent or
 * wrongly shaped input. The final theory writes entities back to JSON and reads them again. These
 * tests touch no scene; Resource_VersionByApiVersion changes the static Settings.APIVersion and
 * restores it in finally.
 */
using System;
using System.Collections.Generic;
using Belvinia;
using Belvinia.Entities;
using Xunit;

public class EntityTests
{
	/// <summary>
	/// Builds an entity straight from a parsed JSON object by assigning it as Data; the typed
	/// getters under test read from that dictionary.
	/// </summary>
	static T Rec<T>(string json) where T : DictionaryBasedEntity, new()
	{
		return new T { Data = (Dictionary<string, object>)JSONConverter.ToObject(json) };
	}

	[Theory]
	[InlineData("{\"content\":{\"requirement\":5,\"is_hidden\":true,\"points\":10}}", 5, true, 10)]
	[InlineData("{\"content\":{}}", 1, false, 0)]
	[InlineData("{}", 1, false, 0)]
	public void Achievement_ReadsContentOrDefaults(string json, int requirement, bool hidden, int points)
	{
		// A missing or empty content gives requirement 1, not hidden and 0 points.
		var a = Rec<Achievement>(json);
		Assert.Equal((requirement, hidden, points), ((int)a.Requirement, a.IsHidden, (int)a.Points));
	}

	[Fact]
	public void AchievementProgress_ConvertsValues_SkipsUncastable()
	{
		// Numbers and numeric strings become uint. An object, a negative number and a non-numeric
		// string are dropped, so only a and b remain.
		var p = Rec<AchievementProgress>("{\"properties\":{\"progress\":{\"a\":5,\"b\":\"7\",\"c\":{},\"d\":-1,\"e\":\"x\"}}}").Progress;
		Assert.Equal(new Dictionary<string, uint> { { "a", 5 }, { "b", 7 } }, p);
		Assert.Null(Rec<AchievementProgress>("{}").Progress);
		// A fresh entity still writes a properties key, with a null value.
		Assert.Null(new AchievementProgress().ToDictionary()["properties"]);
	}

	[Fact]
	public void Inventory_ReadsItems()
	{
		// The double 3.0 is read as the whole number 3.
		var items = Rec<Inventory>("{\"properties\":{\"items\":{\"ball\":2,\"pin\":3.0}}}").Items;
		Assert.Equal(new Dictionary<string, uint> { { "ball", 2 }, { "pin", 3 } }, items);
		Assert.Null(Rec<Inventory>("{\"properties\":{}}").Items);
		Assert.Null(Rec<Inventory>("{}").Items);
		// When written with nulls skipped, an empty Inventory has no properties key at all.
		Assert.DoesNotContain("properties", new Inventory().ToJSONSkipNulls());
	}

	[Fact]
	public void ItemPackage_PricesAndAddedValues()
	{
		var p = Rec<ItemPackage>("{\"content\":{\"items\":[{\"item_label\":\"coin\",\"quantity\":3}],\"price\":[{\"gems\":5}]}}");
		Assert.Equal(5u, p.Prices[0]["gems"]);
		Assert.Equal(("coin", 3u), (p.AddedValues[0].item_label, p.AddedValues[0].quantity));
		// AddedValues wrap the very dictionaries inside content.items, so changing one is seen
		// through the other.
		Assert.Same(((List<object>)p.content.Data["items"])[0], p.AddedValues[0].Data);
		Assert.Null(Rec<ItemPackage>("{}").Prices);
		Assert.Null(Rec<ItemPackage>("{}").AddedValues);
	}

	[Fact]
	public void LeaguesConfiguration_ReadsLeaguesAndRewards()
	{
		// One league with one reward band covers the nested reading of leagues, ranges and item
		// counts.
		var c = Rec<LeaguesConfiguration>("{\"content\":{\"rating_property_name\":\"r\",\"leagues\":[{\"size\":10,\"name\":\"gold\","
			+ "\"min_rating\":1,\"max_rating\":9,\"rewards\":[{\"rank_range_start\":1,\"rank_range_end\":3,\"items\":{\"coin\":5}}]}]}}").content;
		var l = c.leagues[0];
		Assert.Equal(("r", 10, "gold", 1, 9), (c.rating_property_name, l.size, l.name, l.min_rating, l.max_rating));
		Assert.Equal((1, 3, 5u), (l.rewards[0].rank_range_start, l.rewards[0].rank_range_end, l.rewards[0].items["coin"]));
		// A missing content still yields a content object, whose leagues are null.
		Assert.Null(Rec<LeaguesConfiguration>("{}").content.leagues);
	}

	[Fact]
	public void PeriodicRewardConfiguration_ReadsItsThreeKinds()
	{
		// Random, incremental and exact rewards each sit under their own key; the multiplier is
		// read as a float (1.5) and max_multiplier as an int.
		var c = Rec<PeriodicRewardConfiguration>("{\"content\":{\"random_rewards\":[{\"chance\":5,\"items\":{\"coin\":1}}],"
			+ "\"incremental_rewards\":{\"multiplier\":1.5,\"max_multiplier\":4,\"items\":{\"coin\":2}},"
			+ "\"exact_rewards\":{\"mode\":\"allow_holes\",\"rewards\":[{\"day\":2,\"items\":{\"gem\":1}}]}}}").content;
		Assert.Equal((5u, 1u), (c.random_rewards[0].chance, c.random_rewards[0].items["coin"]));
		Assert.Equal((1.5f, 4, 2u), (c.incremental_rewards.multiplier, c.incremental_rewards.max_multiplier, c.incremental_rewards.items["coin"]));
		Assert.Equal(("allow_holes", 2u, 1u), (c.exact_rewards.mode, c.exact_rewards.rewards[0].day, c.exact_rewards.rewards[0].items["gem"]));
		var empty = Rec<PeriodicRewardConfiguration>("{}").content;
		Assert.True(empty.random_rewards == null && empty.incremental_rewards == null && empty.exact_rewards == null);
	}

	[Theory]
	[InlineData("{\"type\":\"JSON\",\"data\":{\"a\":[1,2]}}", "{\"a\":[1,2]}")]
	[InlineData("{\"type\":\"text\",\"data\":5}", "5")]
	public void Setting_DisplayableData(string content, string expected)
	{
		// A JSON-typed setting re-serializes its data; a text-typed one gives the value as a
		// string, so 5 becomes "5".
		Assert.Equal(expected, Rec<Setting>("{\"content\":" + content + "}").DisplayableData);
	}

	[Fact]
	public void Session_TokensAndTwitterOnlySecret()
	{
		var s = Rec<Session>("{\"properties\":{\"access_token\":\"t\",\"access_token_secret\":\"x\",\"oauth_provider_name\":\"twitter\"}}");
		Assert.Equal(("t", "x"), (s.AccessToken, s.TokenSecret));
		// The session's own dictionary output leaves properties out.
		Assert.False(s.ToDictionary().ContainsKey("properties"));
		s.properties["oauth_provider_name"] = "facebook";
		// The secret may only be asked for under the twitter provider; any other provider throws.
		Assert.Throws<InvalidSDKUsageException>(() => s.TokenSecret);
		var twitter = Rec<Session>("{\"properties\":{\"oauth_provider_name\":\"twitter\"}}");
		// Twitter without stored tokens gives null for both rather than throwing.
		Assert.True(twitter.AccessToken == null && twitter.TokenSecret == null);
		var none = new Session();
		Assert.Null(none.AccessToken);
		// A fresh session accepts a token through the setter and returns it.
		none.AccessToken = "n";
		Assert.Equal("n", none.AccessToken);
	}

	[Fact]
	public void Subscriber_PushPropertiesAsText()
	{
		Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "b", "x" } },
			Rec<Subscriber>("{\"push_properties\":{\"a\":1,\"b\":\"x\"}}").push_properties);
		// A push_properties that is not an object reads as an empty dictionary, while an absent
		// one reads as null.
		Assert.Empty(Rec<Subscriber>("{\"push_properties\":5}").push_properties);
		Assert.Null(Rec<Subscriber>("{}").push_properties);
		// A null value stays null instead of becoming text.
		Assert.Null(Rec<Subscriber>("{\"push_properties\":{\"a\":null}}").push_properties["a"]);
	}

	[Fact]
	public void Topic_PredicatesAsArray()
	{
		var t = Rec<Topic>("{\"predicates\":[\"a\",\"b\"]}");
		Assert.Equal(new[] { "a", "b" }, t.predicates);
		// Reading predicates also stores the string[] back into Data in place of the parsed list.
		Assert.IsType<string[]>(t.Data["predicates"]);
		Assert.Null(Rec<Topic>("{\"predicates\":null}").predicates);
	}

	[Fact]
	public void Score_ProfileFromRecord()
	{
		var s = Rec<Score>("{\"value\":12,\"profile\":{\"id\":\"u\",\"properties\":{\"lvl\":2}}}");
		Assert.Equal((12, (int?)null, "u", 2L), (s.value, s.rank, s.profile.id, s.profile.properties["lvl"]));
		// The profile wraps the same dictionary held under Data["profile"]; a missing rank reads
		// as null and lvl as a long.
		Assert.Same(s.Data["profile"], s.profile.Data);
		s.profile = new Profile { name = "Carol" };
		Assert.Equal("Carol", s.profile.name);
		Assert.Null(Rec<Score>("{}").profile);
	}

	[Theory]
	[InlineData("2.5.10", "{\"version\":3,\"properties\":{\"version\":\"7\"}}", 3)]
	[InlineData("2.5.6", "{\"version\":3,\"properties\":{\"version\":\"7\"}}", 7)]
	[InlineData("2.5.6", "{\"version\":3}", 0)]
	public void Resource_VersionByApiVersion(string api, string json, int expected)
	{
		// Settings is static and shared, so the API version is restored even when an assertion
		// fails.
		var saved = Settings.APIVersion;
		try
		{
			Settings.APIVersion = api;
			// The API version picks the source: with 2.5.10 the top-level version (3) is used,
			// with 2.5.6 properties.version ("7" read as 7), and 0 when that is absent.
			Assert.Equal(expected, Rec<Item>(json).Version);
		}
		finally { Settings.APIVersion = saved; }
	}

	[Fact]
	public void RelationImport_PropertiesKeepOnlyDictionaries()
	{
		// From the properties list only the dictionary elements are kept; the 5 is dropped, so the
		// key lists are a and b.
		var r = Rec<RelationImport>("{\"element_ids\":[\"a\"],\"properties\":[{\"a\":1},5,{\"b\":2}]}");
		Assert.Equal(new[] { "a" }, r.element_ids);
		Assert.Equal(new[] { "a", "b" }, r.properties.ConvertAll(d => string.Join("", d.Keys)));
		// A properties value that is not a list reads as null.
		Assert.Null(Rec<RelationImport>("{\"properties\":\"x\"}").properties);
	}

	[Theory]
	[InlineData(typeof(Item), "{\"creation_time\":\"2020-01-02T03:04:05\",\"properties\":{\"k\":[1]}}",
		"\"creation_time\":\"2020-01-02T03:04:05")]
	[InlineData(typeof(Achievement), "{\"content\":{\"requirement\":5,\"reward\":[{\"item_label\":\"coin\",\"quantity\":3}]}}",
		"\"requirement\":5,\"reward\":[{\"item_label\":\"coin\",\"quantity\":3}]")]
	[InlineData(typeof(ItemPackage), "{\"content\":{\"items\":[{\"item_label\":\"coin\",\"quantity\":3}],\"price\":[{\"gems\":5}]}}",
		"\"content\":{\"items\":[{\"item_label\":\"coin\",\"quantity\":3}],\"price\":[{\"gems\":5}]}")]
	[InlineData(typeof(Inventory), "{\"relation_type\":\"Inventory\",\"properties\":{\"items\":{\"ball\":2}}}",
		"\"properties\":{\"items\":{\"ball\":2}}")]
	[InlineData(typeof(LeaguesConfiguration), "{\"content\":{\"leagues\":[{\"name\":\"gold\",\"rewards\":[{\"items\":{\"coin\":5}}]}]}}",
		"\"name\":\"gold\",\"min_rating\":0,\"max_rating\":0,\"rewards\":[{\"rank_range_start\":0,\"rank_range_end\":0,\"items\":{\"coin\":5}}]")]
	[InlineData(typeof(PeriodicRewardConfiguration), "{\"content\":{\"incremental_rewards\":{\"multiplier\":1.5,\"items\":{\"c\":2}},"
		+ "\"exact_rewards\":{\"rewards\":[{\"day\":2,\"items\":{\"g\":1}}]},\"random_rewards\":[{\"chance\":5,\"items\":{\"c\":1}}]}}",
		"\"rewards\":[{\"day\":2,\"items\":{\"g\":1}}]},\"incremental_rewards\":{\"multiplier\":1.5,\"items\":{\"c\":2}}")]
	[InlineData(typeof(Score), "{\"value\":12,\"profile\":{\"id\":\"u\",\"properties\":{\"lvl\":2}}}",
		"\"value\":12,\"rank\":null,\"profile\":{\"id\":\"u\",\"name\":null,\"properties\":{\"lvl\":2}}")]
	public void RoundTrip_ThroughToJSON_ReadsTheSameValues(Type type, string json, string written)
	{
		// Init sets up the converter's writing, which the other tests in this file do not call.
		JSONConverter.Init();
		var first = (DictionaryBasedEntity)Activator.CreateInstance(type);
		first.Data = (Dictionary<string, object>)JSONConverter.ToObject(json);
		var text = JSONConverter.ToJSON(first);
		// The fragment shows what the writer adds or reorders: zeros for absent league numbers, a
		// null rank and name in Score, and exact_rewards written before incremental_rewards
		// although the input gives them the other way round.
		Assert.Contains(written, text);
		var again = (DictionaryBasedEntity)Activator.CreateInstance(type);
		again.Data = (Dictionary<string, object>)JSONConverter.ToObject(text);
		// Reading the written text and writing it again must give the identical text, so each
		// second pass changes nothing.
		Assert.Equal(text, JSONConverter.ToJSON(again));
	}
}
