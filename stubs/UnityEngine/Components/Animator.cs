// Stand-in for UnityEngine.Animator (Unity's state-machine animation player): keeps the state and parameters set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // What the game set: the state last played and the parameter values.
        internal string state;
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            foreach (AnimationClipEvent clip in GetComponents<AnimationClipEvent>())
            {
                if (clip.parameter == name && clip.value == value)
                {
                    clip.Play();
                }
            }
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }
}
