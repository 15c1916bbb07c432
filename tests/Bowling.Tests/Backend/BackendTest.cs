using System;
using System.Collections.Generic;
using Belvinia.Services;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// Each test starts from an empty engine, backend store and Facebook test-user console; the game's
// services are reached as the game reaches them.
public abstract class BackendTest
{
	protected static readonly List<string> Logs = new List<string>();

	static BackendTest()
	{
		Application.RegisterLogCallback((text, stack, type) => Logs.Add(text));
	}

	protected BackendTest()
	{
		Host.Reset();
		Backend.Reset();
		TestUsers.Reset();
		Logs.Clear();
	}

	protected static BelviniaWithFacebookManager Manager => BelviniaWithFacebookManager.Instance;
	protected static BelviniaDataProvider<UserData> Provider => Singleton<DataProviders>.Instance.belvinia;
	protected static BelviniaLeaderboardManager<UserData> Boards => Provider.leaderboardManager;
	protected static string Account => SessionsService.Instance.CurrentSession?.account_id;

	protected static UserData SignIn()
	{
		Do(Manager.Login);
		return Get<UserData>(Manager.GetProfile);
	}

	// A call that answers through callback, or fails the test through error.
	protected static void Do(Action<Action, Action<Exception>> call)
	{
		bool done = false;
		call(() => done = true, Fail);
		Assert.True(done);
	}

	protected static T Get<T>(Action<Action<T>, Action<Exception>> call)
	{
		T result = default(T);
		bool done = false;
		call(r =>
		{
			result = r;
			done = true;
		}, Fail);
		Assert.True(done);
		return result;
	}

	// BelviniaLeaderboardManager's (result, error) answers.
	protected static T Answer<T>(Action<Action<T, Exception>> call)
	{
		T result = default(T);
		Exception error = new Exception("no answer");
		call((r, e) =>
		{
			result = r;
			error = e;
		});
		Assert.Null(error);
		return result;
	}

	protected static Exception Error(Action<Action<Exception>> call)
	{
		Exception error = null;
		call(e => error = e);
		Assert.NotNull(error);
		return error;
	}

	protected static void Fail(Exception e)
	{
		Assert.Fail(e.ToString());
	}
}
