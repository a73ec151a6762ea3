/*
 * Root component of a rain drop. Awake gathers its rigidbody, animation, state controller and
 * collision. Start registers a game-over handler with this gameObject; the handler switches the
 * drop to Hit, which plays the hit animation and then destroys the drop.
 */
using UnityEngine;
using Minevo.World;
using UniRx;

namespace Minevo.Character
{
    public class RainDrop : MonoBehaviour
    {
        [System.NonSerialized]
        public Rigidbody2D rigid;
        [System.NonSerialized]
        public RainDropAnimation anim;
        [System.NonSerialized]
        public RainDropState state;
        [System.NonSerialized]
        public RainDropCollision collision;


        
        
        
        private void Awake()
        {
            rigid = GetComponent<Rigidbody2D>();

            anim = GetComponent<RainDropAnimation>();

            state = GetComponentInChildren<RainDropState>();

            collision = GetComponent<RainDropCollision>();
        }

        protected void Start()
        {
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);
        }

        private void OnGameOver()
        {
            state.ChangeState((int)RainDropState.Index.Hit, false);
        }
    }
}
