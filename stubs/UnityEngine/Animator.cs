// Stand-in for Unity's Animator and legacy Animation (Unity is not here): no clips or controller
// assets, so the Animator is a store of parameters; the host may attach "clip events" to a
// parameter value, sent as the clip's animation event would be.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        // No controller asset, so no state is ever current.
        public bool IsName(string name) => false;
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        // Every kind of parameter as a number: bool true = 1, trigger set = 1.
        Dictionary<string, float> values = new Dictionary<string, float>();
        // "parameter=value" -> the messages to send, each after its delay.
        Dictionary<string, (string method, float delay)[]> clipEvents = new Dictionary<string, (string, float)[]>();

        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f);
        public void SetTrigger(string name) => Set(name, 1f);
        public void ResetTrigger(string name) => values[name] = 0f;
        public int GetInteger(string name) => (int)Get(name);
        public float GetFloat(string name) => Get(name);
        public bool GetBool(string name) => Get(name) != 0f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();

        // For the host: whenever `parameter` is set to `value`, send `method` to this object after `delay`.
        public void AddClipEvent(string parameter, float value, string method, float delay)
        {
            string key = Key(parameter, value);
            var list = new List<(string, float)>();
            if (clipEvents.TryGetValue(key, out var old))
                list.AddRange(old);
            list.Add((method, delay));
            clipEvents[key] = list.ToArray();
        }

        float Get(string name) => values.TryGetValue(name, out float v) ? v : 0f;

        void Set(string name, float value)
        {
            values[name] = value;
            // A disabled or inactive animator plays no clip, so it sends no events.
            if (!isActiveAndEnabled || !clipEvents.TryGetValue(Key(name, value), out var events))
                return;
            foreach (var (method, delay) in events)
                Host.Schedule(this, delay, () => gameObject.SendMessage(method));
        }

        static string Key(string parameter, float value) => parameter + "=" + value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public class Animation : Behaviour
    {
        // For the host: the clip last crossfaded to.
        public string crossFaded { get; private set; }

        public void CrossFade(string animation) => crossFaded = animation;
    }
}
