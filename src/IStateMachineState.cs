/// <summary>
/// A state with entry, update, exit and event hooks, linked back to its owning StateMachine.
/// </summary>
public interface IStateMachineState {
	StateMachine StateMachine { get; set; }
	
	void OnEnter();
	void Update();
	void OnExit();
	void OnEvent(IStateMachineEvent evt);
}
