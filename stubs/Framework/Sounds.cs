// Stands in for the host's sound manager (Brimeto.SCS900.Framework.Sounds).
// Plain stand-in for the device's sound output: it plays nothing, but records what it is asked to
// play, which sound loops and which sounds are suspended.
using System.Collections.Generic;

namespace Brimeto.SCS900.Framework.Sounds
{
    /// <summary>The sounds the UI layer asks for.</summary>
    public enum SoundType
    {
        Info,
        CameraSnap,
        LeftButtonSound,
        EnterButtonSound,
        RightButtonSound,
        ToleranceVibration,
        VGAOffCutEdgeIndicatorSound,
        VGAHighIndicatorSound,
        FeatureManagerSnapshotSuccess
    }

    public interface ISoundManager
    {
        void PlayAsyncSound(SoundType sound);
        void PlayLoop(SoundType sound);
        bool IsLooping(SoundType sound);
        void StopSound();
        void SuspendSound(SoundType[] sounds);
        void ResumeAll();
    }

    /// <summary>Records the sounds asked for; plays nothing.</summary>
    public class StandInSoundManager : ISoundManager
    {
        private readonly List<SoundType> m_played = new List<SoundType>();
        private readonly HashSet<SoundType> m_suspended = new HashSet<SoundType>();
        private SoundType? m_looping;

        /// <summary>Every sound played (not suspended), in order.</summary>
        public IList<SoundType> Played
        {
            get { return m_played; }
        }

        public SoundType? Looping
        {
            get { return m_looping; }
        }

        public bool IsSuspended(SoundType sound)
        {
            return m_suspended.Contains(sound);
        }

        public void PlayAsyncSound(SoundType sound)
        {
            if (!m_suspended.Contains(sound))
                m_played.Add(sound);
        }

        public void PlayLoop(SoundType sound)
        {
            if (m_suspended.Contains(sound))
                return;
            m_looping = sound;
            m_played.Add(sound);
        }

        public bool IsLooping(SoundType sound)
        {
            return m_looping.HasValue && m_looping.Value == sound;
        }

        public void StopSound()
        {
            m_looping = null;
        }

        public void SuspendSound(SoundType[] sounds)
        {
            if (sounds == null)
                return;
            foreach (SoundType s in sounds)
                m_suspended.Add(s);
        }

        public void ResumeAll()
        {
            m_suspended.Clear();
        }
    }
}
