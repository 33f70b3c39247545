/*
 * Moves a mine object back and forth between two points on a loop and, during a game, places ships
 * and warning animations on lanes at the end of each pass. Update advances a 0-to-1 progress value
 * scaled by _speed. Each time the value wraps it calls OnMoveComplete. That method skips passes
 * while the start delay counts down, then clears the lanes, fills new ones, speeds up slightly and
 * raises OnMoveCompleteEvent. StartGame and StopGame switch IsGame, which gates that work, and
 * StartGame also resets the delay and the speed.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class MineCtrl : MonoBehaviour
    {
        public Vector3 MineMoveFrom;
        public Vector3 MineMoveTo;
        public Transform MineTransform;
        /// <summary>
        /// Progress of the current pass, from 0 to 1. At speed 0.35 one pass takes about 1 / 0.35 ≈
        /// 2.86 seconds.
        /// </summary>
        private float _mineMoveTime;

        public GameObject[] ObjectsLine1;
        public GameObject[] ObjectsLine2;
        public GameObject[] ObjectsLine3;

        public Animation[] Warnings;
        public event System.Action OnMoveCompleteEvent;

        public float StartSpeed = 0.35f;
        private float _speed = 0.35f;
        
        public int StartGameDelay;
        public bool IsGame;
        /// <summary>
        /// Number of remaining passes that spawn nothing after StartGame.
        /// </summary>
        private int delay;

        public void Start()
        {
            // Does nothing unless IsGame is already set, because OnMoveComplete returns early
            // otherwise.
            OnMoveComplete();
        }

        public void Update()
        {
            _mineMoveTime += Time.deltaTime*_speed;
            if (_mineMoveTime >= 1)
            {
                // Subtracting 1 instead of resetting to 0 keeps the overshoot, so the loop timing
                // doesn't drift.
                _mineMoveTime -= 1;
                OnMoveComplete();
            }

            // The mine keeps moving even when IsGame is false, so only the spawning stops.
            MineTransform.position = Vector3.Lerp(MineMoveFrom, MineMoveTo, _mineMoveTime);
        }


        public void StartGame()
        {
            IsGame = true;
            delay = StartGameDelay;
            Warnings.SetActive(false);
            // Resets the speed that earlier passes have raised.
            _speed = StartSpeed;
        }

        public void StopGame()
        {
            IsGame = false;
            ObjectsLine1.SetActive(false);
            Warnings.SetActive(false);
        }

        public void OnMoveComplete()
        {
            if (!IsGame) return;
            if (delay!=0)
            {
                delay--;
                return;
            }
            ObjectsLine1.SetActive(false);
            Warnings.SetActive(false);
        
            // Random.Range with ints excludes the upper bound, so line is 0, 1 or 2. AddShip(line)
            // therefore needs at least three lane entries.
            var line = Random.Range(0, 3);
            // Roughly 30% of passes block only the chosen lane. The rest block every lane except
            // the chosen one, which leaves it as the one free lane.
            if (Random.value > 0.7f)
            {
                AddShip(line);
            }
            else
            {
                for (int i = 0; i < ObjectsLine1.Length; i++)
                {
                    if (i == line) continue;
                    AddShip(i);
                }
            }
            // Speed grows with each spawning pass. After 100 passes it rises from 0.35 to 0.6.
            _speed += 0.0025f;

            if (OnMoveCompleteEvent != null)
            {
                OnMoveCompleteEvent.Invoke();
            }
        }

        private void AddShip(int id)
        {
            ObjectsLine1[id].SetActive(true);
            // Warnings is indexed with the same id as ObjectsLine1, so it needs at least as many
            // entries.
            Warnings[id].SetActive(true);
            ActiveAnimation.Play(Warnings[id], "Warning", AnimationOrTween.Direction.Forward);
        }

    }


}
