/*
 * State machine of a rain drop. Awake adds a Fall state and then a Hit state to this gameObject,
 * in the order of Index, which ChangeState and the currentIndex checks rely on.
 */
using UnityEngine;
using Minevo.Common;

namespace Minevo.Character
{
    public class RainDropState : StateControllerBase
    {
        [System.NonSerialized]
        public RainDrop controller;
        [System.NonSerialized]
        public RainDropAnimation anim;


        public enum Index
        {
            Fall = 0,
            Hit
        }




        private void Awake()
        {
            controller = GetComponentInParent<RainDrop>();

            anim = controller.GetComponent<RainDropAnimation>();

            InitializeStateList();
        }


        protected override void InitializeStateList()
        {
            stateList.Add(gameObject.AddComponent<RainDropState_Fall>());

            stateList.Add(gameObject.AddComponent<RainDropState_Hit>());
        }
    }
}
