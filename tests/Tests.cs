/*
 * Checks StateMachine through a state that logs each call, then drives the console host with
 * scripted commands and matches its last status line against regex patterns. State.Log is static,
 * and the stub's GameObject list, PlayerPrefs and Time.time are static too, so each Play builds a
 * new scene beside those of earlier runs, whose active behaviours keep running in every Frame, and
 * saved values carry over between tests.
 */
using System;
using System.IO;
using System.Linq;
using Game.ParamSystem;
using Xunit;

public class State : IStateMachineState
{
    public static string Log = "";
    public StateMachine StateMachine { get; set; }
    public void OnEnter() { Log += GetType().Name + "+ "; }
    public void OnEnter(int n, string s) { Log += GetType().Name + n + s + " "; }
    public void Update() { Log += "update "; }
    public void OnExit() { Log += GetType().Name + "- "; }
    public void OnEvent(IStateMachineEvent evt) { Log += "event "; }
}

public class Other : State
{
}

public class Tests
{
    [Fact]
    public void StateMachineRunsTheCurrentState()
    {
        var machine = new StateMachine(null);
        var other = new Other();
        machine.AddStates(new IStateMachineState[] { new State(), other });
        machine.Transit<State>();
        machine.Transit<Other, int, string>(2, "x");
        machine.Execute();
        machine.SendEvent(null);
        machine.Terminate();
        machine.Execute();
        // Transit<State> logs "State+ ", the second Transit logs "State- " and "Other2x ", then
        // Execute, SendEvent and Terminate add "update ", "event " and "Other- ", and the last
        // Execute adds nothing because no state is current.
        Assert.Equal("State+ State- Other2x update event Other- ", State.Log);
        Assert.Same(machine, other.StateMachine);
        Assert.False(machine.IsStarted);
    }

    private static string Play(string commands)
    {
        // Each semicolon becomes a line break, so every command is one ReadLine, and the end of
        // the string ends Main's loop.
        Console.SetIn(new StringReader(commands.Replace(';', '\n')));
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        return output.ToString().Trim().Split('\n').Last();
    }

    /// <summary>
    /// Assert.Matches finds the pattern anywhere in the line unless it is anchored with ^.
    /// </summary>
    [Theory]
    [InlineData("wait 0", "^x 0.0 score - start True .* over False")]
    [InlineData("start", "score 0 start False .* over False")]
    [InlineData("start;wait 3", "score 0 .*lanes ___")]
    [InlineData("start;wait 12", "score 3 .*lanes (?!XXX|___)")]
    [InlineData("start;drag 30;drag 30;drag -60;wait 1", "^x 2.0")]
    [InlineData("start;drag -60;wait 1;drag -60;wait 1", "^x -2.0")]
    [InlineData("drag 60;wait 1", "^x 0.0")]
    [InlineData("start;hit;wait 0.4", "over False")]
    [InlineData("start;wait 9;hit;wait 0.5;start;hit;wait 1", "score 0 .* over True 0/[1-9]")]
    [InlineData("sound", "sound False/False pause True")]
    public void Plays(string commands, string pattern)
    {
        Assert.Matches(pattern, Play(commands));
    }

    [Fact]
    public void SwipeHintShowsInTheFirstGameOnly()
    {
        // Sets the saved flag before the first game, since stored prefs persist across tests; the
        // second Play then runs against whatever the first left stored.
        new BoolSaveParam("FirstGame", true).value = true;
        Assert.Matches("hint True", Play("start"));
        Assert.Matches("hint False", Play("start"));
    }
}
