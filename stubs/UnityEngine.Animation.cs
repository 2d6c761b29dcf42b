// Stand-in for Unity's animation system (UnityEngine.Animator and what it runs). A controller is
// data that the host hands it: states, each a clip with its behaviours, and transitions on a bool,
// a trigger or the end of a clip. The animator advances with the frames and prints a line when it
// enters a state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    internal class AnimatorState
    {
        public AnimationClip clip;
        public StateMachineBehaviour[] behaviours;
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimatorState> states = new List<AnimatorState>();
        internal readonly List<(string from, string to, string param, bool value)> transitions = new List<(string, string, string, bool)>();

        public AnimationClip[] animationClips => states.Select(s => s.clip).ToArray();

        // The first state is the default one.
        public RuntimeAnimatorController State(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new AnimatorState { clip = new AnimationClip { name = name, length = length }, behaviours = behaviours });
            return this;
        }

        // With no param the transition is taken when the clip has ended; a trigger is used up.
        public RuntimeAnimatorController Transition(string from, string to, string param = null, bool value = true)
        {
            transitions.Add((from, to, param, value));
            return this;
        }
    }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;
        public readonly float normalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            _name = name;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name) => name == _name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        HashSet<string> _triggers = new HashSet<string>();
        AnimatorState _state;
        float _time;

        public bool isInitialized => runtimeAnimatorController != null && _enabled;

        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => _triggers.Add(name);
        public bool IsInTransition(int layerIndex) => false;

        public void Play(string stateName, int layer, float normalizedTime) =>
            Enter(runtimeAnimatorController.states.First(s => s.clip.name == stateName), normalizedTime);

        // normalizedTime is the time in the state over the clip's length: past 1 once it has ended.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            _state == null ? default : new AnimatorStateInfo(_state.clip.name, _time / _state.clip.length);

        void Update()
        {
            if (runtimeAnimatorController == null)
                return;
            if (_state == null)
            {
                Enter(runtimeAnimatorController.states[0], 0);
                return;
            }
            _time += Time.deltaTime;
            var info = GetCurrentAnimatorStateInfo(0);
            foreach (var t in runtimeAnimatorController.transitions)
                if (info.IsName(t.from) && (t.param == null ? info.normalizedTime >= 1 : _triggers.Remove(t.param) || GetBool(t.param) == t.value))
                {
                    Play(t.to, 0, 0);
                    return;
                }
        }

        void Enter(AnimatorState state, float normalizedTime)
        {
            var old = _state;
            var oldInfo = GetCurrentAnimatorStateInfo(0);
            _state = state;
            _time = normalizedTime * state.clip.length;
            Console.WriteLine($"[anim] {name}: {state.clip.name}");
            if (old != null)
                foreach (var b in old.behaviours)
                    b.OnStateExit(this, oldInfo, 0);
            foreach (var b in state.behaviours)
                b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        // Disabled, it starts again from the default state.
        void OnDisable() => _state = null;

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a._bools = new Dictionary<string, bool>(_bools);
            a._triggers = new HashSet<string>(_triggers);
            a._state = null;
            return a;
        }
    }
}
