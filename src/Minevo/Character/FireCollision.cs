/*
 * When a fire touches the player, adds StaticSetting.addItemValue to the score, plays the pickup
 * sound and destroys the fire object.
 */
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class FireCollision : FallingObjectCollisionBase
    {
        public FireCollision()
        {
            
        }


        protected override void OnTriggerEnterPlayer(Player player)
        {
            PlayerData.AddScore(StaticSetting.addItemValue);
            SingletonMonoBehaviour<SEManager>.Instance.Play(SE.GetFire);

            Destroy(gameObject);
        }
    }
}
