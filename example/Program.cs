// Does the Unity host's part: builds the scene as the inspector sets it, runs the frames, and plays from typed commands.
using System;
using System.Linq;
using Assets.Scripts;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each call makes a new GameObject, so every component built here sits on an object of its
    /// own.
    /// </summary>
    private static T Add<T>() where T : Component, new()
    {
        return new GameObject().AddComponent<T>();
    }

    private static UILabel Label()
    {
        var label = Add<UILabel>();
        label.text = "0";
        return label;
    }

    /// <summary>
    /// Fills the PlayerCtrl and MineCtrl fields as the inspector would; only Hand and
    /// GameOverWindow start inactive.
    /// </summary>
    public static PlayerCtrl BuildScene()
    {
        var player = Add<PlayerCtrl>();
        player.Character = Add<Rigidbody>().gameObject;
        player.Cam = new GameObject();
        player.Hand = new GameObject();
        player.Hand.SetActive(false);
        player.GameOverWindow = new GameObject();
        player.GameOverWindow.SetActive(false);
        player.StartButton = new GameObject();
        player.CurrentScoreLabel = Label();
        player.ScoreLabel = Label();
        player.BestLabel = Label();
        player.Sounds = new[] { Add<UIToggle>(), Add<UIToggle>() };
        player.Sens = 50;
        player.Positions = new[] { new Vector3(-2, 0, 0), Vector3.zero, new Vector3(2, 0, 0) };
        // CameraPositions gets the same array object as Positions, so writing an element of one
        // changes the other.
        player.CameraPositions = player.Positions;
        player.CamerRotation = new Vector3[3];
        player.FallPosition = new Vector3(0, 5, 0);
        var mine = player.Mine = Add<MineCtrl>();
        mine.MineTransform = new GameObject().transform;
        mine.MineMoveFrom = new Vector3(0, 0, 30);
        mine.StartGameDelay = 1;
        mine.ObjectsLine1 = new[] { new GameObject(), new GameObject(), new GameObject() };
        mine.Warnings = new[] { Add<Animation>(), Add<Animation>(), Add<Animation>() };
        return player;
    }

    public static void Run(float seconds)
    {
        // The frame count is seconds over the fixed 0.02 s step, rounded: Run(1) gives 50 frames
        // and Run(0.4) gives 20.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) MonoBehaviour.Frame();
    }

    public static void Main()
    {
        var player = BuildScene();
        // The scene loads and settles before a player can tap.
        Run(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // drag and wait read words[1]: with no second word this throws
            // IndexOutOfRangeException, and a word float.Parse can't read throws FormatException.
            var words = line.Split(' ');
            switch (words[0])
            {
                case "start": player.StartNewGame(); break;
                case "drag": player.gameObject.SendMessage("OnDrag", new Vector2(float.Parse(words[1]), 0)); break;
                case "wait": Run(float.Parse(words[1])); break;
                // A hit goes to the Character object, not the player's own, and carries an empty
                // Collision.
                case "hit": player.Character.SendMessage("OnCollisionEnter", new Collision()); break;
                case "sound": player.Sounds[0].gameObject.SendMessage("OnClick"); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
            // One more frame runs after every command, even an unknown one, before the status line
            // is printed.
            MonoBehaviour.Frame();
            // Score shows '-' while its label is hidden, and lanes gives X for each active
            // ObjectsLine1 entry and _ for each inactive one, as in _X_; the tests read only this
            // last line.
            Console.WriteLine("x {0:0.0} score {1} start {2} hint {3} over {4} {5}/{6} sound {7}/{8} pause {9} lanes {10}",
                player.Character.transform.localPosition.x,
                player.CurrentScoreLabel.gameObject.activeSelf ? player.CurrentScoreLabel.text : "-",
                player.StartButton.activeSelf, player.Hand.activeSelf, player.GameOverWindow.activeSelf,
                player.ScoreLabel.text, player.BestLabel.text, player.Sounds[0].value, player.Sounds[1].value,
                AudioListener.pause, string.Concat(player.Mine.ObjectsLine1.Select(o => o.activeSelf ? "X" : "_")));
        }
    }
}
