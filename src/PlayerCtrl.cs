/*
 * Runs the player side of a lane-dodging round. Start subscribes to the mine's pass event, stops
 * the mine and resets the character after 0.33 s. StartNewGame starts the mine, and every
 * completed pass adds a point. Drags move the character and camera between indexed positions. A
 * collision reported by the PlayerTrigger added in Awake freezes the character, clears Mine.IsGame
 * and shows the game-over window after 0.5 s, where the best score is updated. A sound setting is
 * kept in sync across all toggles and AudioListener.pause.
 */
using Assets.Scripts;
using UnityEngine;
using Game.ParamSystem;

public class PlayerCtrl : MonoBehaviour
{
    private IntSaveParam BestScore = new IntSaveParam("bestscore",0);
    private BoolSaveParam Sound = new BoolSaveParam("sound", true);
    private BoolSaveParam FirstGame = new BoolSaveParam("FirstGame", true);

    public GameObject[] Ships;
    public GameObject Hand;
    public UIToggle[] Sounds;

    public GameObject GameOverWindow;

    public UILabel CurrentScoreLabel;
    public UILabel ScoreLabel;
    public UILabel BestLabel;

    public MineCtrl Mine;

    public GameObject Character;
    public GameObject Cam;
    public float Sens;

    public Vector3 FallPosition;
    public Vector3[] Positions;
    public Vector3[] CameraPositions;
    public Vector3[] CamerRotation;
    public GameObject StartButton;


    public void Awake()
    {
        // Awake runs before Start, so body is cached before ResetPlayerToStart uses it.
        body = Character.GetComponent<Rigidbody>();
        var trigger = Character.AddComponent<PlayerTrigger>();
        trigger.OnCollision += Player_OnCollision;
    }

    private void Player_OnCollision()
    {
        // Cancelling the tween and zeroing the velocities stops the character where it hit.
        // Clearing Mine.IsGame instead of calling StopGame halts spawning and dragging but leaves
        // the ships shown.
        LeanTween.cancel(Character);
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        Mine.IsGame = false;
        // Invoke looks the method up by name, so renaming GameOver breaks this call.
        Invoke("GameOver", 0.5f);
    }

    public void Start()
    {
        Mine.OnMoveCompleteEvent += MineOnMoveCompleteEvent;

        Character.SetActive(false);
        Invoke("ResetPlayerToStart", 0.33f);
        StartButton.SetActive(true);
        Mine.StopGame();
        for (int i = 0; i < Sounds.Length; i++)
        {
            // All toggles start from the saved sound value.
            Sounds[i].value = Sound.value;
            UIEventListener.Get(Sounds[i].gameObject).onClick += OnChangeSound;
        }

        AudioListener.pause = !Sound.value;
    }

    public void OnChangeSound(GameObject obj)
    {
        var tog = obj.GetComponent<UIToggle>();
        Sound.value = tog.value;
        AudioListener.pause = !Sound.value;
        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i].value = Sound.value;
        }
    }

    private void MineOnMoveCompleteEvent()
    {
        // The mine raises this event only while a game is running and the delay is over, so each
        // point equals one spawning pass.
        score += 1;
        CurrentScoreLabel.text = score.ToString();
    }

    public void GameOver()
    {
        ScoreLabel.text = score.ToString();

        // The best score changes only when it is strictly beaten.
        if (BestScore.value<score)
        {
            BestScore.value = score;
        }
        BestLabel.text = BestScore.value.ToString();

        GameOverWindow.SetActive(true);
    }

    public void ResetPlayerToStart()
    {
        Mine.StopGame();
        Character.SetActive(true);
        body.angularVelocity = Vector3.zero;
        body.velocity = Vector3.zero;
        Character.transform.localPosition = FallPosition;
        Character.transform.localEulerAngles = Vector3.zero;
        // The character starts at FallPosition and is tweened to position index 1 over 0.33 s.
        MovePlayer(1);
        CurrentScoreLabel.SetActive(false);

    }

    public void StartNewGame()
    {
        Mine.StartGame();
        StartButton.SetActive(false);
        score = 0;
        CurrentScoreLabel.text = "0";
        CurrentScoreLabel.SetActive(true);
        GameOverWindow.SetActive(false);

        if (FirstGame.value)
        {
            // The drag hint is shown only on the first game, because the saved flag is cleared
            // right away.
            Hand.SetActive(true);
            FirstGame.value = false;
        }
    }

    private int _index;

    public void MovePlayer(int index)
    {
        // A drag during a running move is dropped, not queued.
        if (LeanTween.isTweening(Character)) return;

        // Clamping keeps the index at the edges. With 3 positions, index 3 becomes 2.
        // CameraPositions and CamerRotation need at least as many entries as Positions.
        _index = Mathf.Clamp(index, 0, Positions.Length - 1);
        LeanTween.moveLocal(Character, Positions[_index], 0.33f);

        LeanTween.moveLocal(Cam, CameraPositions[_index], 0.33f);
        LeanTween.rotateLocal(Cam, CamerRotation[_index], 0.33f);
    }

    #region Dragging

    /// <summary>
    /// Drag deltas add up across calls until x passes ±Sens. With Sens 50, three drags of 20 reach
    /// 60 and trigger one move right, then the total resets.
    /// </summary>
    private Vector2 _move;
    public void OnDrag(Vector2 delta)
    {
        if (!Mine.IsGame) return;

        _move += delta;

        if (_move.x > Sens)
        {
            MovePlayer(_index + 1);
            Hand.SetActive(false);
            _move = Vector2.zero;
            return;
        }

        if (_move.x < -Sens)
        {
            MovePlayer(_index - 1);
            Hand.SetActive(false);
            _move = Vector2.zero;
            return;
        }
    }

    #endregion

    private Rigidbody body;
    private int score;
}
