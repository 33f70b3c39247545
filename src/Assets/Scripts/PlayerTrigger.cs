/*
 * Forwards every collision on its GameObject to the subscribers of OnCollision.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PlayerTrigger : MonoBehaviour
    {
        public void OnCollisionEnter(Collision other)
        {
            if (OnCollision!=null)
            {
                OnCollision.Invoke();
            }
        }

        public event System.Action OnCollision;
    }
}
