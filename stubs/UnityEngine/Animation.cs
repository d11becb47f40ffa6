// Stand-in for the Unity engine: a plain animator. Its parameters are set by the scripts; the host
// describes the controller with one AddState call per state (the trigger that enters it, its
// length and its StateMachineBehaviours).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float, Bool, Trigger }

    [Serializable]
    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        internal float value;
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [Serializable]
    class AnimatorState
    {
        public string trigger;
        public float length;
        public StateMachineBehaviour[] behaviours;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        List<AnimatorControllerParameter> parameterList = new List<AnimatorControllerParameter>();
        List<AnimatorState> states = new List<AnimatorState>();
        int current = -1;
        float timer;

        public AnimatorControllerParameter[] parameters => parameterList.ToArray();

        /// <summary>Host part: a state entered by a trigger, left after its length in seconds.</summary>
        public void AddState(string trigger, float length, params StateMachineBehaviour[] behaviours)
        {
            Parameter(trigger, AnimatorControllerParameterType.Trigger);
            states.Add(new AnimatorState { trigger = trigger, length = length, behaviours = behaviours });
        }

        /// <summary>
        /// An unknown name becomes a new parameter; Unity logs that the parameter does not exist
        /// and changes nothing.
        /// </summary>
        AnimatorControllerParameter Parameter(string name, AnimatorControllerParameterType type)
        {
            var p = parameterList.FirstOrDefault(e => e.name == name);
            if (p == null)
            {
                parameterList.Add(p = new AnimatorControllerParameter { name = name, type = type });
            }
            return p;
        }

        public void SetTrigger(string name) => Parameter(name, AnimatorControllerParameterType.Trigger).value = 1;
        public void ResetTrigger(string name) => Parameter(name, AnimatorControllerParameterType.Trigger).value = 0;
        public void SetBool(string name, bool value) => Parameter(name, AnimatorControllerParameterType.Bool).value = value ? 1 : 0;
        public void SetFloat(string name, float value) => Parameter(name, AnimatorControllerParameterType.Float).value = value;

        /// <summary>An animator that is enabled again starts with no state and cleared parameters.</summary>
        internal void Rewind()
        {
            current = -1;
            parameterList.ForEach(p => p.value = 0);
        }

        internal void Step()
        {
            if (current >= 0)
            {
                timer += Time.deltaTime * speed;
                if (timer >= states[current].length)
                {
                    AnimatorState left = states[current];
                    current = -1;
                    foreach (var b in left.behaviours)
                    {
                        Engine.Guard(() => b.OnStateExit(this, default, 0));
                    }
                }
                return;
            }
            // Only triggers start a state; bools and floats are stored but never tested, while
            // Unity transitions can test them too.
            int next = states.FindIndex(s => Parameter(s.trigger, AnimatorControllerParameterType.Trigger).value != 0);
            if (next >= 0)
            {
                ResetTrigger(states[next].trigger);
                current = next;
                timer = 0;
                foreach (var b in states[next].behaviours)
                {
                    // Behaviours get an empty AnimatorStateInfo; Unity's carries the state's hash,
                    // length and normalized time.
                    Engine.Guard(() => b.OnStateEnter(this, default, 0));
                }
            }
        }
    }
}
