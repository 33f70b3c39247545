/*
 * Holds a list of state objects and at most one current state. Transit exits the current state,
 * picks the first added state of the requested type and enters it, passing optional arguments to a
 * matching OnEnter overload by reflection. Execute and SendEvent forward to the current state and
 * do nothing before the first Transit or after Terminate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StateMachine : IStateMachine
{
	private readonly List<IStateMachineState> _states = new List<IStateMachineState>();
	private IStateMachineState _current;

	public StateMachine(MonoBehaviour behaviour)
	{
		Behaviour = behaviour;
	}

	public MonoBehaviour Behaviour { get; private set; }
	public bool IsStarted { get { return _current != null; } }

	public void AddStates(IStateMachineState[] states)
	{
		foreach (var state in states) AddState(state);
	}

	public void AddState(IStateMachineState state)
	{
		state.StateMachine = this;
		_states.Add(state);
	}

	private void Enter<T>(Type[] types, object[] args) where T : IStateMachineState
	{
		if (_current != null) _current.OnExit();
		// OfType also matches subclasses, and First throws InvalidOperationException when no added
		// state fits, after the old state has already run OnExit.
		_current = _states.OfType<T>().First();
		if (types.Length == 0) _current.OnEnter();
		else _current.GetType().GetMethod("OnEnter", types).Invoke(_current, args);
	}

	public void Transit<T>() where T : IStateMachineState
	{
		Enter<T>(Type.EmptyTypes, null);
	}

	public void Transit<T,P1>(P1 p1) where T : IStateMachineState
	{
		Enter<T>(new[] { typeof(P1) }, new object[] { p1 });
	}

	public void Transit<T,P1,P2>(P1 p1, P2 p2) where T : IStateMachineState
	{
		Enter<T>(new[] { typeof(P1), typeof(P2) }, new object[] { p1, p2 });
	}

	public void Transit<T,P1,P2,P3>(P1 p1, P2 p2, P3 p3) where T : IStateMachineState
	{
		Enter<T>(new[] { typeof(P1), typeof(P2), typeof(P3) }, new object[] { p1, p2, p3 });
	}

	public void Transit<T,P1,P2,P3,P4>(P1 p1, P2 p2, P3 p3, P4 p4) where T : IStateMachineState
	{
		Enter<T>(new[] { typeof(P1), typeof(P2), typeof(P3), typeof(P4) }, new object[] { p1, p2, p3, p4 });
	}

	public void Execute()
	{
		if (_current != null) _current.Update();
	}

	public void Terminate()
	{
		if (_current != null) _current.OnExit();
		_current = null;
	}

	public void SendEvent(IStateMachineEvent evt)
	{
		if (_current != null) _current.OnEvent(evt);
	}
}
