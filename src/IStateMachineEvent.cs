/// <summary>
/// Marker type for events that StateMachine.SendEvent passes on to the current state.
/// </summary>
public interface IStateMachineEvent
{
}
