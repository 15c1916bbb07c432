/*
 * Checks how BaseException turns server error bodies into typed exceptions. A recognized type path
 * picks the class, a status decides when the type is not recognized, and unreadable bodies fall
 * back by status. The dictionary, response, JSONException and raw-JSON entry points are all
 * covered.
 */
using System;
using System.Collections.Generic;
using Belvinia;
using Xunit;

public class ErrorTests
{
	[Theory]
	[InlineData("/missing-argument", 400, typeof(MissingArgumentException))]
	[InlineData("/unknown", 400, typeof(InvalidArgumentException))]
	[InlineData("/internal-error", 500, typeof(InternalServerError))]
	public void FromDictionary_TypeWinsElseStatus(string type, int status, Type expected)
	{
		// The message is title and details joined by a space: "T D".
		var json = "{\"type\":\"" + type + "\",\"title\":\"T\",\"details\":\"D\",\"status\":" + status + "}";
		// An unrecognized type with status 400 still gives InvalidArgumentException, so the status
		// decides when the type matches nothing.
		var e = BaseException.FromDictionary((Dictionary<string, object>)JSONConverter.ToObject(json));
		Assert.IsType(expected, e);
		Assert.Equal((uint)status, e.Status);
		Assert.Equal("T D", e.Message);
	}

	[Fact]
	public void FromResponseAndFromJSONException_GiveTheTypedClass()
	{
		// FromResponse reads the error object nested under "error".
		var e = BaseException.FromResponse("{\"error\":{\"type\":\"/undefined-object\",\"title\":\"T\",\"status\":404}}", 404);
		Assert.IsType<UndefinedObjectException>(e);
		var j = new BaseException.JSONException { type = "/busy-error", title = "T", status = 503 };
		Assert.IsType<ServerIsBusyException>(BaseException.FromJSONException(j));
	}

	[Fact]
	public void UnmatchedStatus_KeepsEveryFieldInAPlainBaseException()
	{
		// Neither type nor status matches, so a plain BaseException keeps every field as given.
		var e = BaseException.FromRawJSONError("{\"type\":\"/teapot\",\"title\":\"T\",\"status\":418,\"error\":\"E\",\"message\":\"M\"}", 418);
		Assert.Equal(typeof(BaseException), e.GetType());
		Assert.Equal(("/teapot", 418u, "E", "M"), (e.Type, e.Status, e.Error, e.Message));
	}

	[Theory]
	[InlineData("<html>", 502, typeof(ServerIsBusyException), 503)]
	[InlineData("<html>", 500, typeof(InternalServerError), 500)]
	[InlineData("{\"title\":\"T\"}", 404, typeof(InternalServerError), 404)]
	public void UnreadableBody_IsBusyOn502ElseInternal(string body, int status, Type expected, int expectedStatus)
	{
		// Both entry points agree. A non-JSON 502 becomes ServerIsBusyException with status 503,
		// while a 500, or JSON with no type, becomes InternalServerError keeping the given status.
		foreach (var e in new[] { BaseException.FromResponse(body, (uint)status), BaseException.FromRawJSONError(body, (uint)status) })
		{
			Assert.IsType(expected, e);
			Assert.Equal((uint)expectedStatus, e.Status);
		}
	}
}
