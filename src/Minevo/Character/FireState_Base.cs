/*
 * Common base of the fire states. Awake finds the parent Fire, plus the FireAnimation and
 * FireState on this same gameObject, where FireState adds the states.
 */
using UnityEngine;
using Minevo.Common;

namespace Minevo.Character
{
    public abstract class FireState_Base : StateBase
    {
        protected Fire controller;
        protected FireAnimation anim;
        protected FireState stateController;



        private void Awake()
        {
            controller = GetComponentInParent<Fire>();

            anim = GetComponent<FireAnimation>();

            stateController = GetComponent<FireState>();
        }
    }
}
