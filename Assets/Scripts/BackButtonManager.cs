using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stack of back actions: the back key (Escape) runs the one on top, which pops itself when it
/// leaves.
/// </summary>
public class BackButtonManager : Singleton<BackButtonManager>
{
	private Stack<Action> backActions = new Stack<Action>();

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && backActions.Count > 0)
		{
			backActions.Peek()();
		}
	}

	public void AddBackAction(Action action)
	{
		backActions.Push(action);
	}

	public void PopBackAction()
	{
		if (backActions.Count > 0)
		{
			backActions.Pop();
		}
	}

	public void ClearActions()
	{
		backActions.Clear();
	}
}
