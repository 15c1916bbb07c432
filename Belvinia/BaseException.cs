/*
 * Exception carrying the fields of a JSON error payload (type, status, title, details, error,
 * message), plus the static methods that turn a response into one. FromResponse reads the object
 * under the body's "error" key and FromRawJSONError reads the body itself; both pass that
 * dictionary to FromDictionary, which pulls out the fields and lets ExceptionFactory pick the
 * subclass. If parsing or extraction throws, a 502 status yields ServerIsBusyException and any
 * other status yields an InternalServerError that quotes the raw body. Each constructor ends with
 * formatMessage, which builds Message from Title and Details when no message was given.
 */
using System;
using System.Collections.Generic;

namespace Belvinia
{
	public class BaseException : Exception
	{
		/// <summary>
		/// Backs Message in place of Exception's own text; the constructors overwrite the empty
		/// initial value with their argument, which may be null.
		/// </summary>
		private string message = string.Empty;

		/// <summary>
		/// Leaves Type null and Status 0, since neither is assigned here.
		/// </summary>
		public BaseException(string title, string details = null, string error = null, string message = null)
		{
			Title = title;
			Details = details;
			Error = error;
			this.message = message;

			// Must follow the assignments above, because formatMessage reads Title and Details.
			formatMessage();
		}

		public BaseException(string type, uint status, string title, string details = null, string error = null, string message = null)
		{
			Type = type;
			Title = title;
			Status = status;
			Details = details;
			Error = error;
			this.message = message;

			formatMessage();
		}

		/// <summary>
		/// The protected setter lets a subclass replace Type after the base constructor has run, as
		/// IllegalSessionException does.
		/// </summary>
		public virtual string Type { get; protected set; }
		public virtual uint Status { get; private set; }
		public string Title { get; private set; }
		public string Details { get; private set; }
		public string Error { get; private set; }
		public override string Message { get { return message; } }

		public static BaseException FromResponse(string body, uint statusCode)
		{
			try
			{
				Dictionary<string, object> jsonData = JSONConverter.ToObject(body) as Dictionary<string, object>;
				// A missing "error" key throws KeyNotFoundException, and a value that is not a
				// dictionary becomes null and fails inside FromDictionary; both end in the catch
				// below.
				Dictionary<string, object> error = jsonData["error"] as Dictionary<string, object>;
				return FromDictionary(error);
			}
			catch (Exception ex)
			{
				if (statusCode == 502)
				{
					return new ServerIsBusyException(
						"Server temporary unavailable",
						"Could not connect to server.");
				}

				// The exception's full text goes into Error and its Message into message, so
				// Message here is not built from title and details.
				return new InternalServerError(
					"Protocol-breaking Internal Server Error",
					"Could not fetch JSON error response: Response body: " + body,
					statusCode,
					ex.ToString(),
					ex.Message);
			}
		}

		public static BaseException FromRawJSONError(string body, uint statusCode)
		{
			try
			{
				Dictionary<string, object> jsonData = JSONConverter.ToObject(body) as Dictionary<string, object>;
				return FromDictionary(jsonData);
			}
			catch (Exception ex)
			{
				if (statusCode == 502)
				{
					return new ServerIsBusyException(
						"Server temporary unavailable",
						"Could not connect to server.");
				}

				return new InternalServerError(
					"Protocol-breaking Internal Server Error",
					"Could not fetch JSON error response: Response body: " + body,
					statusCode,
					ex.ToString(),
					ex.Message);
			}
		}

		/// <summary>
		/// type, title and status are required: a missing key throws from the indexer and a
		/// non-string value fails the cast. details, error and message are optional and stay null
		/// when absent.
		/// </summary>
		public static BaseException FromDictionary(System.Collections.Generic.IDictionary<string, object> jsonData)
		{
			string type = (string) jsonData["type"];
			string title = (string) jsonData["title"];
			string details = null;
			if (jsonData.ContainsKey("details"))
			{
				details = (string) jsonData["details"];
			}

			// Convert.ToUInt32 accepts the numeric types a JSON parser yields, such as long or
			// double, as well as numeric strings; a negative value throws OverflowException.
			uint status = Convert.ToUInt32(jsonData["status"]);
			string error = null;
			if (jsonData.ContainsKey("error"))
			{
				error = (string) jsonData["error"];
			}
			string message = null;
			if (jsonData.ContainsKey("message"))
			{
				message = (string) jsonData["message"];
			}

			return ExceptionFactory.Create(type, title, details, status, error, message);
		}

		/// <summary>
		/// Copies the deserialized fields as they are, nulls included, without FromDictionary's key
		/// checks.
		/// </summary>
		public static BaseException FromJSONException(JSONException jsonException)
		{
			string type = jsonException.type;
			string title = jsonException.title;
			string details = jsonException.details;
			uint status = jsonException.status;
			string error = jsonException.error;
			string message = jsonException.message;

			return ExceptionFactory.Create(type, title, details, status, error, message);
		}

		public override string ToString()
		{
			// Null parts print as empty text: Title "Not found", Status 404, Details "no id",
			// Error null and Message "Not found no id" give "Not found (404) Details: no id  Not
			// found no id".
			return string.Format("{0} ({1}) Details: {2} {3} {4}", Title, Status, Details, Error, Message);
		}

		private void formatMessage()
		{
			// A non-empty message passed in is kept; an empty string counts as none.
			if ((message != null) && (message.Length > 0))
			{
				return;
			}

			// Without a title, Message stays as it was passed, which may be null or empty.
			if (Title == null)
			{
				return;
			}

			// Title "Bad input" with Details "name too long" gives "Bad input name too long"; with
			// no details it is just the title.
			message = Title;

			if (Details != null)
			{
				message = message + " " + Details;
			}
		}

		// Helper class to deserialize from JSON.
		public class JSONException
		{
			public JSONException()
			{
			}

			public string type { get; set; }
			public uint status { get; set; }
			public string title { get; set; }
			public string details { get; set; }
			public string error { get; set; }
			public string message { get; set; }
		}

		/// <summary>
		/// Derives from JSONDeserializationException, so handlers for that type also catch this
		/// one.
		/// </summary>
		public class ExceptionDeserializationException : JSONDeserializationException
		{
			public ExceptionDeserializationException()
			{
			}

			public ExceptionDeserializationException(string message)
				: base(message)
			{
			}

			public ExceptionDeserializationException(string message, Exception inner)
				: base(message, inner)
			{
			}
		}
	}
}
