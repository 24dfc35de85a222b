// Stand-in for UnityEngine's MonoBehaviour, coroutines and Invoke (Unity is not here): scripts get
// their messages by name through reflection, as Unity does (private methods too, the most derived
// class first); coroutines run up to their first yield at once and go on in the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started, live;   // Awake called, Start called, OnEnable called (and no OnDisable since)

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.Timer timer = Host.Add(this, time, () =>
            {
                // With no value, Messages.Call falls back to a one-parameter method given a
                // default argument, so Invoke can reach such a method here, while Unity's Invoke
                // calls only methods without parameters.
                if (!Messages.Call(this, methodName, null))
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            });
            timer.invoke = methodName;
            timer.repeat = repeatRate;
        }

        public void CancelInvoke() { Host.Cancel(this, t => t.invoke != null); }
        public void CancelInvoke(string methodName) { Host.Cancel(this, t => t.invoke == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            foreach (MethodInfo m in Messages.Find(GetType(), methodName))
                if (m.GetParameters().Length == 0 && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    return Begin((IEnumerator)m.Invoke(this, null), methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        // Stops only the coroutines that were started by that name, as Unity does.
        public void StopCoroutine(string methodName)
        {
            Host.Cancel(this, t => t.coroutine != null && t.coroutine.method == methodName);
        }

        internal Coroutine Begin(IEnumerator routine, string method)
        {
            if (!Host.Alive(this))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = this, method = method };
            c.Step();
            return c;
        }

        internal void EnabledChanged()
        {
            if (!awake || destroyed || Host.building || gameObject.isAsset) return;
            if (on && !live && gameObject.activeInHierarchy)
            {
                live = true;
                Messages.Call(this, "OnEnable", null);
            }
            else if (!on && live)
            {
                live = false;
                Messages.Call(this, "OnDisable", null);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal bool done;
        internal object waitOn;   // a Coroutine or AsyncOperation to wait for

        internal bool Waiting
        {
            get { return waitOn is Coroutine c ? !c.done : waitOn is AsyncOperation op && !op.isDone; }
        }

        // Runs to the next yield and schedules the rest: null or WaitForSeconds(0) is the next frame.
        internal void Step()
        {
            object current;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
                current = routine.Current;
            }
            catch (Exception e)
            {
                done = true;
                Messages.Report(e, owner, method ?? "coroutine");
                return;
            }
            // Only WaitForSeconds sets a delay; any other yielded value resumes after a delay of
            // 0, whereas in Unity some instructions, such as WaitForEndOfFrame, resume later
            // within the same frame.
            float delay = current is WaitForSeconds w ? w.seconds : 0f;
            waitOn = current is IEnumerator inner ? owner.Begin(inner, null) : current;
            Host.Add(owner, delay, Step).coroutine = this;
        }
    }

    // Finding and calling messages by name.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return cache[(type, name)] = list.ToArray();
        }

        // Calls the method `name` of the script; false when it has none. A value goes to a method
        // taking one parameter (numbers are converted), else a method without parameters is called.
        // A thrown exception is logged. A coroutine method is started as a coroutine.
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo[] found = Find(mb.GetType(), name);
            if (found.Length == 0) return false;
            MethodInfo method = null;
            object[] args = null;
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value != null && Fits(ps[0].ParameterType, ref value))
                {
                    method = m;
                    args = new[] { value };
                    break;
                }
                if (ps.Length == 0 && method == null) method = m;
            }
            if (method == null && value == null)
            {
                method = Array.Find(found, m => m.GetParameters().Length == 1);
                if (method != null)
                {
                    Type type = method.GetParameters()[0].ParameterType;
                    args = new[] { type.IsValueType ? Activator.CreateInstance(type) : null };
                }
            }
            if (method == null) return false;
            try
            {
                if (method.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Report(e, mb, name);
            }
            return true;
        }

        static bool Fits(Type type, ref object value)
        {
            if (type.IsInstanceOfType(value)) return true;
            if (!type.IsPrimitive || !(value is IConvertible)) return false;
            try
            {
                value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static void Report(Exception e, Component where, string what)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + where.GetType().Name + "." + what + " on '" + where.name + "')" + at);
        }
    }
}
