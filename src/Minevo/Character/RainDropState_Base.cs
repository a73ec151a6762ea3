/*
 * Shared base of the rain drop states. Awake finds the parent RainDrop, plus the RainDropAnimation
 * and RainDropState on this same gameObject.
 */
using UnityEngine;
using Minevo.Common;

namespace Minevo.Character
{
    public abstract class RainDropState_Base : StateBase
    {
        protected RainDrop controller;
        protected RainDropAnimation anim;
        protected RainDropState stateController;


        private void Awake()
        {
            controller = GetComponentInParent<RainDrop>();

            anim = GetComponent<RainDropAnimation>();

            stateController = GetComponent<RainDropState>();
        }
    }
}
