/*
 * State machine of a fire, built on StateControllerBase. Awake adds one state component per Index
 * value to this gameObject. The Add calls must follow the order of Index, because ChangeState
 * receives an Index cast to int. The Grow entry is served by FireState_Glow.
 */
using System;
using UnityEngine;
using Minevo.Common;

namespace Minevo.Character
{
    public class FireState : StateControllerBase
    {
        [NonSerialized]
        public Fire controller;
        [NonSerialized]
        public FireAnimation anim;

        public enum Index
        {
            Idle = 0,
            Grow,
            Fall,
            Extinction
        }



        private void Awake()
        {
            controller = GetComponentInParent<Fire>();

            anim = GetComponent<FireAnimation>();

            InitializeStateList();
        }

        protected override void InitializeStateList()
        {
            stateList.Add(gameObject.AddComponent<FireState_Idle>());

            stateList.Add(gameObject.AddComponent<FireState_Glow>());

            stateList.Add(gameObject.AddComponent<FireState_Fall>());

            stateList.Add(gameObject.AddComponent<FireState_Extinction>());
        }
    }
}
