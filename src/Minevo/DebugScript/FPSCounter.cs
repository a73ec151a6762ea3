/*
 * Shows frames per second in the Text on the same GameObject. It counts frames on each Update and
 * writes the average after every window of at least half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace Minevo.DebugScript
{
    public class FPSCounter : MonoBehaviour
    {
        private Text text;

        private int frameCount = 0;
        private float prevTime = 0f;

        private void Start()
        {
            text = GetComponent<Text>();

            this.UpdateAsObservable()
                .Subscribe(_ =>{
                    OnUpdate();
                });
        }

        private void OnUpdate()
        {
            frameCount++;
            float time = Time.realtimeSinceStartup - prevTime;

            // Example: 30 frames over 0.5 seconds gives 60. Using realtimeSinceStartup keeps the
            // figure independent of Time.timeScale.
            if (time >= 0.5f)
            {
                text.text = (frameCount/time).ToString();
                frameCount = 0;
                prevTime = Time.realtimeSinceStartup;
            }
        }
    }
}
