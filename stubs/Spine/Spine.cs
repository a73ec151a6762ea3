// Stand-in for the Spine runtime (a renderer): a blank placeholder skeleton that has every skin asked for, and 1 s animations.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skin
    {
        public string Name { get; }
        public Skin(string name) { Name = name; }
    }

    public class SkeletonData
    {
        public Skin FindSkin(string skinName) { return new Skin(skinName); }
    }

    public class Skeleton
    {
        public SkeletonData data = new SkeletonData();
        public Skin Skin { get; private set; }
        public float R = 1, G = 1, B = 1, A = 1;

        public void SetSkin(string skinName) { Skin = data.FindSkin(skinName); }
        public void SetSkin(Skin newSkin) { Skin = newSkin; }
        public UnityEngine.Color GetColor() { return new UnityEngine.Color(R, G, B, A); }
        public void SetColor(UnityEngine.Color color) { R = color.r; G = color.g; B = color.b; A = color.a; }
    }

    public class Animation
    {
        public string Name { get; }
        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        internal double time; // double, so 60 frames of 1/60 s add up to the full second
        public float TrackTime => (float)time;
    }

    public class AnimationState
    {
        /// <summary>Every placeholder animation lasts this long.</summary>
        public const float Duration = 1f;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public float TimeScale = 1f;
        public event Action<TrackEntry> Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Advances every track; Complete fires at the end of a non-looping entry and of each loop.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                double before = entry.time;
                entry.time += delta * TimeScale;
                int ends = entry.Loop
                    ? (int)Math.Floor(entry.time / Duration) - (int)Math.Floor(before / Duration)
                    : (before < Duration && entry.time >= Duration ? 1 : 0);
                for (int n = 0; n < ends && tracks[i] == entry; n++) Complete?.Invoke(entry);
            }
        }
    }

    /// <summary>Named by src/Spine's declarations only.</summary>
    public class AtlasPage { }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
        public AnimationState state = new AnimationState();
        public float timeScale = 1f;

        void Update()
        {
            state.Update(UnityEngine.Time.deltaTime * timeScale);
        }
    }

    /// <summary>Named by src/Spine's declarations only.</summary>
    public class SkeletonDataAsset { }

    /// <summary>Named by src/Spine's declarations only.</summary>
    public class MeshGenerator { }
}
