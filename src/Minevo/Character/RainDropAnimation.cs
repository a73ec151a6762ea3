/*
 * Gives the rain drop states the parent RainDrop and the Spine SkeletonAnimation found beneath it,
 * both looked up in Awake.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class RainDropAnimation : MonoBehaviour
    {
        [System.NonSerialized]
        public RainDrop controller;
        [System.NonSerialized]
        public SkeletonAnimation sAnim;


        private void Awake()
        {
            controller = GetComponentInParent<RainDrop>();

            sAnim = controller.GetComponentInChildren<SkeletonAnimation>();
        }
    }
}
