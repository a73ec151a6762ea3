/*
 * Plays sound effects from an inspector list of AudioSources, indexed by the SE enum value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevo
{
    // SEの再生を担当
    public class SEManager : SingletonMonoBehaviour<SEManager>
    {
        [SerializeField] private List<AudioSource> seList = new List<AudioSource>();

        public void Play(SE se)
        {
            // The list order must match SE: SE value 2 plays seList[2], and a value past the end
            // throws ArgumentOutOfRangeException.
            seList[(int)se].Play();
        }

        public void PlayOneShot(SE se)
        {
            seList[(int)se].PlayOneShot(seList[(int)se].clip);
        }
    }
}
