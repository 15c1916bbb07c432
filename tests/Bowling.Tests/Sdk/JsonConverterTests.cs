/*
 * Checks JSONConverter parsing and writing: the parsed value types, the wrapping of parse errors,
 * how entities, exceptions and plain objects are written, and the date format set up by Init.
 */
using System;
using System.Collections.Generic;
using Belvinia;
using Belvinia.Entities;
using Xunit;

public class JsonConverterTests
{
	[Fact]
	public void ToObject_GivesParsedValues_AndWrapsBadJson()
	{
		var d = (Dictionary<string, object>)JSONConverter.ToObject("{\"n\":3,\"l\":[\"a\"]}");
		// JSON numbers parse as long, so the expected value is 3L, and arrays parse as
		// List<object>.
		Assert.Equal(3L, d["n"]);
		Assert.Equal(new List<object> { "a" }, d["l"]);
		var e = Assert.Throws<JSONDeserializationException>(() => JSONConverter.ToObject("{bad"));
		// A parse failure surfaces as JSONDeserializationException, with the parser's error kept
		// as the inner exception.
		Assert.NotNull(e.InnerException);
	}

	[Fact]
	public void ToJSON_OfAnEntity_KeepsNulls()
	{
		var json = JSONConverter.ToJSON(new Item { id = "i" });
		// A single entity is written with its nulls, such as is_public.
		Assert.StartsWith("{\"id\":\"i\",\"is_public\":null,", json);
		Assert.Contains("\"version\":0,\"properties\":null}", json);
	}

	[Fact]
	public void ToJSON_OfAnException_WritesItsSetFields()
	{
		// Only fields that are set are written, and message repeats the title.
		Assert.Equal("{\"type\":\"/undefined-object\",\"status\":404,\"title\":\"T\",\"message\":\"T\"}",
			JSONConverter.ToJSON(new UndefinedObjectException("T")));
	}

	[Fact]
	public void ToJSON_OfAPlainObject()
	{
		Assert.Equal("{\"a\":1,\"b\":null,\"c\":[true]}", JSONConverter.ToJSON(new { a = 1, b = (string)null, c = new[] { true } }));
	}

	[Theory]
	[InlineData(0, "[]")]
	[InlineData(2, "[{\"id\":\"x\",\"version\":0},{\"id\":\"x\",\"version\":0}]")]
	public void ToJSONFromEntities_WritesAnArray(int count, string expected)
	{
		var items = new List<Item>();
		for (int i = 0; i < count; i++) items.Add(new Item { id = "x" });
		// Entity lists are written without nulls, unlike a single entity: each Item gives only id
		// and version. An empty list gives [].
		Assert.Equal(expected, JSONConverter.ToJSONFromEntities(items));
	}

	[Fact]
	public void Init_WritesDateTimeAsIsoWithOffset()
	{
		JSONConverter.Init();
		// After Init a UTC DateTime is written in ISO form with a +00:00 offset.
		Assert.Equal("\"2020-01-02T03:04:05+00:00\"", JSONConverter.ToJSON(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc)));
	}
}
