/*
 * Loads one clip per ME value from Resources/Audio/ME into a dictionary and plays a requested clip
 * on this GameObject's AudioSource. A single source is shared, so each Play replaces whatever clip
 * was playing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevo
{
    // MEの再生を担当
    public class MEManager : SingletonMonoBehaviour<MEManager>
    {
        // ソースを取得
        private AudioSource source;

        private Dictionary<ME, AudioClip> clipDic = new Dictionary<ME, AudioClip>();

        protected override void Initialize()
        {
            string path = "Audio/ME/";

            clipDic[ME.StartPlay] = Resources.Load(path + "ME_Start") as AudioClip;
            clipDic[ME.GameOver] = Resources.Load(path + "ME_GameOver") as AudioClip;
            clipDic[ME.NewRecord] = Resources.Load(path + "ME_NewRecord") as AudioClip;
            clipDic[ME.Gacha] = Resources.Load(path + "ME_Gacha") as AudioClip;
        }

        // Use this for initialization
        void Start()
        {
            source = GetComponent<AudioSource>();
        }

        // 再生する音楽をセットして再生
        public void Play(ME me)
        {
            // An ME value with no entry throws KeyNotFoundException; a clip missing from Resources
            // is stored as null by the as cast.
            source.clip = clipDic[me];
            source.Play();
        }
    }
}
