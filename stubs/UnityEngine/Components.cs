// Stand-in for the Unity engine: the animation, sound, particle and sprite components that the game's scripts call.
// Nothing is drawn or heard; each keeps only the state that the scripts and the host read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Component
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Dictionary<string, float> ends = new Dictionary<string, float>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip found;
            return clips.TryGetValue(name, out found) ? found : null;
        }

        public void Play()
        {
            ends[clip.name] = Time.time + clip.length;
        }

        public void Play(string animation)
        {
            ends[animation] = Time.time + GetClip(animation).length;
        }

        public bool IsPlaying(string name)
        {
            float end;
            return ends.TryGetValue(name, out end) && Time.time < end;
        }

        /// <summary>The names of the clips playing now, for the host to show.</summary>
        public IEnumerable<string> Playing()
        {
            foreach (string name in ends.Keys)
                if (IsPlaying(name))
                    yield return name;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
    }
}
