/*
 * Root component of a fire object: Awake gathers its rigidbody, animation, state and collision
 * parts and fixes which side of the screen the fire belongs to. The sibling fire components read
 * these public fields afterwards.
 */
using System;
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class Fire : MonoBehaviour
    {
        [NonSerialized]
        public Rigidbody2D rigid;
        [NonSerialized]
        public FireAnimation anim;
        [NonSerialized]
        public FireState state;
        [NonSerialized]
        public FireCollision collision;

        [NonSerialized]
        public Horizontal side;


        private void Awake()
        {
            rigid = GetComponent<Rigidbody2D>();
            anim = GetComponentInChildren<FireAnimation>();
            state = GetComponentInChildren<FireState>();
            collision = GetComponent<FireCollision>();

            // The side is fixed once, from the spawn position, before any Start chooses the skin
            // and ring sprite from it.
            side = WhichSide();
        }




        private Horizontal WhichSide()
        {
            // A fire spawned exactly at x = 0 counts as Left; only a strictly positive x gives
            // Right.
            if(transform.position.x > 0f)
            {
                return Horizontal.Right;
            }
            else
            {
                return Horizontal.Left;
            }
        }
    }
}
