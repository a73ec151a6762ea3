/*
 * Spinning rainbow ring. Start registers its event handlers, starts an endless rotation tween on
 * the child sprite and then raises SpawnRainbowRing. A Miss pauses the rotation in the same way as
 * Pause, and only Resume starts it again. Game over and reset both destroy the ring.
 */
using DG.Tweening;
using UnityEngine;

namespace Minevo.Character
{
    public class RainbowRing : MonoBehaviour
    {
        [System.NonSerialized]
        public Rigidbody2D rigid;
        [System.NonSerialized]
        public RainbowRingCollision collision;

        /// <summary>
        /// Public, but Start overwrites it with the first SpriteRenderer found among the children.
        /// </summary>
        public SpriteRenderer sRenderer;

        Tween rotate;





        private void Awake()
        {
            // The rigidbody is looked up on this object or its children, while the collision must
            // sit on this object itself.
            rigid = GetComponentInChildren<Rigidbody2D>();
            collision = GetComponent<RainbowRingCollision>();
        }

        private void Start()
        {
            var dispatcher = SingletonMonoBehaviour<EventDispatcher>.Instance;

            dispatcher.AddActionOnEvent(EventList.Pause, OnPause, gameObject);

            dispatcher.AddActionOnEvent(EventList.Resume, OnResume, gameObject);

            dispatcher.AddActionOnEvent(EventList.Miss, OnPause, gameObject);

            dispatcher.AddActionOnEvent(EventList.GameOver, OnGameOver, gameObject);

            dispatcher.AddActionOnEvent(EventList.Reset, OnReset, gameObject);

            sRenderer = this.GetComponentInChildren<SpriteRenderer>();
            // Incremental loops add (0, 15, 20) degrees every 0.1 s, so the sprite keeps turning
            // at 150 degrees per second around y and 200 around z.
            rotate = sRenderer.transform.DOLocalRotate(new Vector3(0, 15, 20),0.1f,RotateMode.Fast)
                .SetEase(Ease.Linear)
                .SetLoops(-1,LoopType.Incremental);
            rotate.Play();
            

            SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.SpawnRainbowRing);
        }


        private void OnPause()
        {
            rotate.Pause();
        }

        private void OnResume()
        {
            rotate.Play();
        }

        private void OnGameOver()
        {
            Destroy(gameObject);
        }


        private void OnReset()
        {
            Destroy(gameObject);
        }
    }
}
