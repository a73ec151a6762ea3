/*
 * Handles a rain drop's triggers. Touching the player moves a falling drop to Hit. Entering an
 * area carrying a RainDropAnimationTrigger restarts the squash-and-spring wobble of the falling
 * state.
 */
using Minevo.World;
using UnityEngine;


namespace Minevo.Character
{
    public class RainDropCollision : FallingObjectCollisionBase
    {
        RainDrop controller;



        public RainDropCollision() : base()
        {
            
        }


        private void Start()
        {
            controller = GetComponent<RainDrop>();
        }

        protected override void OnTriggerEnterPlayer(Player player)
        {
            /// プレイヤーに当たったら
            if(controller.state.currentIndex == (int)RainDropState.Index.Fall)
            {
                controller.state.ChangeState((int)RainDropState.Index.Hit, false);
            }
        }

        protected override void OnTriggerEnterTriggerArea(Collider2D other)
        {
            if(other.GetComponent<RainDropAnimationTrigger>() == null)
            {
                return;
            }

            // The cast gives null once the drop is in Hit, so the trigger is then ignored.
            RainDropState_Fall state = controller.state.currentState as RainDropState_Fall;
            if(state != null)
            {
                state.PlayAnimation();
            }
        }
    }
}
