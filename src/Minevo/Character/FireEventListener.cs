/*
 * Connects a fire to game-wide events. Pause and resume are passed on to its state machine, game
 * over switches it to Extinction, and a reset destroys it. The handlers are registered in Start
 * with this gameObject, so the Fire and FireState lookups in Awake are already done when any event
 * arrives.
 */
using System;
using UnityEngine;

namespace Minevo.Character
{
    public class FireEventListener : MonoBehaviour
    {
        [NonSerialized]
        public Fire controller;
        [NonSerialized]
        public FireState state;


        private void Awake()
        {
            controller = GetComponent<Fire>();

            state = GetComponentInChildren<FireState>();
        }
        private void Start()
        {
            var dispatcher = SingletonMonoBehaviour<EventDispatcher>.Instance;

            dispatcher.AddActionOnEvent(EventList.Pause, OnPause, gameObject);

            dispatcher.AddActionOnEvent(EventList.Resume, OnResume, gameObject);

            dispatcher.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);

            dispatcher.AddDestroyOnEvent(EventList.Reset, gameObject);
        }


        private void OnPause()
        {
            state.Pause();
        }

        private void OnResume()
        {
            state.Resume();
        }

        private void OnGameOver()
        {
            // Game over burns out every fire still in play.
            state.ChangeState((int)FireState.Index.Extinction, false);
        }
    }
}
