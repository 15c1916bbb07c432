/*
 * Maps the type path of a JSON error to a BaseException subclass. Create first looks the type up
 * in typeRegistry and builds the registered class through its (title, details) constructor. An
 * unknown type falls back to matching the numeric status, and anything that still fails to match
 * becomes a plain BaseException carrying every field.
 */
using System;
using System.Collections.Generic;

namespace Belvinia
{
	public class ExceptionFactory
	{
		public const string INVALID_OPERATION = "/invalid-operation";
		public const string ILLEGAL_ACCESS = "/illegal-access";
		public const string ILLEGAL_SESSION = "/illegal-access/session";
		public const string INVALID_ARGUMENT = "/invalid-argument";
		public const string MISSING_ARGUMENT = "/missing-argument";
		public const string UNDEFINED_OBJECT = "/undefined-object";
		public const string PRECONDITION_FAILED = "/precondition-failed";
		public const string BUSY = "/busy-error";
		public const string INTERNAL = "/internal-error";

		/// <summary>
		/// Every registered class has a public constructor taking (title, details), which the
		/// Activator call below relies on.
		/// </summary>
		private static Dictionary<string, Type> typeRegistry = new Dictionary<string, Type>
		{
			{ INVALID_OPERATION, typeof (InvalidOperationException) },
			{ ILLEGAL_ACCESS, typeof (IllegalAccessException) },
			{ ILLEGAL_SESSION, typeof (IllegalSessionException) },
			{ INVALID_ARGUMENT, typeof (InvalidArgumentException) },
			{ MISSING_ARGUMENT, typeof (MissingArgumentException) },
			{ UNDEFINED_OBJECT, typeof (UndefinedObjectException) },
			{ PRECONDITION_FAILED, typeof (PreconditionFailedException) },
			{ BUSY, typeof (ServerIsBusyException) },
			{ INTERNAL, typeof(InternalServerError) }
		};

		public static BaseException Create(string type, string title, string details, uint status, string error, string message)
		{
			try
			{
				Type exceptionType = typeRegistry[type];
				// The registered class sets its own status, so the status, error and message
				// passed in are dropped on this path: "/busy-error" yields a ServerIsBusyException
				// with status 503 whatever status was sent.
				return Activator.CreateInstance(exceptionType, new object[] { title, details }) as BaseException;
			}
			catch (KeyNotFoundException)
			{
				// Reached only for types absent from the registry; a null type throws
				// ArgumentNullException from the lookup instead, which this catch does not take.
				// Status 400 maps to InvalidArgumentException, never MissingArgumentException, and
				// 500 has no case, so it reaches the default.
				switch (status)
				{
					case InvalidOperationException.STATUS:
						return new InvalidOperationException(title, details);
					case IllegalAccessException.STATUS:
						return new IllegalAccessException(title, details);
					case InvalidArgumentException.STATUS:
						return new InvalidArgumentException(title, details);
					case UndefinedObjectException.STATUS:
						return new UndefinedObjectException(title, details);
					case ServerIsBusyException.STATUS:
						return new ServerIsBusyException(title, details);
					case PreconditionFailedException.STATUS:
						return new PreconditionFailedException(title, details);
					default:
						return new BaseException(type, status, title, details, error, message);
				}
			}
		}
	}
}
