/*
 * Runs enter and exit callbacks when the current state changes. A state exists only once a
 * callback has been registered for it. SetState ignores the current state and any unregistered
 * one; otherwise it runs the old state's exit callbacks, switches, then runs the new state's enter
 * callbacks.
 */
using System;
using System.Collections.Generic;

public class FiniteStateMechine<T>
{
	private Dictionary<T, FSState> stateDict;
	/// <summary>
	/// Starts as default(T), so the first SetState runs exit callbacks only if default(T) itself
	/// has a registered state.
	/// </summary>
	private T curState;
	private IEqualityComparer<T> comparer;

	protected FiniteStateMechine() {}

	public static FiniteStateMechine<T> Create(IEqualityComparer<T> comp)
	{
		FiniteStateMechine<T> a = new FiniteStateMechine<T>();
		a.comparer = comp;
		a.stateDict = new Dictionary<T, FSState>(comp);
		return a;
	}
	
	public void SetState(T state)
	{
		if (comparer.Equals(state, curState))
		{
			return;
		}

		//检测是否有该状态
		FSState toState = null;
		bool hasTo = stateDict.TryGetValue(state, out toState);
		if (!hasTo)
		{
			return;
		}

		FSState fromState = null;
		if (stateDict.TryGetValue(curState, out fromState))
		{
			fromState.OnStateExit();
		}

		//设置新状态
		curState = state;
		toState.OnStateEnter();
	}

	public void RegistOnStateEnter(T state, Action act)
	{
		FSState s = GetOrCreateState(state);
		s.OnEnter += act;
	}

	public void RegistOnStateExit(T state, Action act)
	{
		FSState s = GetOrCreateState(state);
		s.OnExit += act;
	}

	private FSState GetOrCreateState(T state)
	{
		FSState s = null;
		if (!stateDict.TryGetValue(state, out s))
		{
			s = new FSState();
			stateDict[state] = s;
		}
		return s;
	}

	class FSState
	{
		public Action OnEnter;
		public Action OnExit;

		public void OnStateEnter()
		{
			if (OnEnter != null)
			{
				OnEnter();
			}
		}

		public void OnStateExit()
		{
			if (OnExit != null)
			{
				OnExit();
			}
		}
	}
}
