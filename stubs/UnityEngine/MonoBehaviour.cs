// Stand-in for Unity's MonoBehaviour and coroutines. Messages (Awake, OnEnable, Start, Update,
// OnDisable) and coroutines started by name are found by reflection, as Unity finds them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        bool started;

        internal bool isActiveAndEnabled
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        static MethodInfo FindMethod(Type type, string methodName)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName)
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        internal void Send(string message)
        {
            MethodInfo method = FindMethod(GetType(), message);
            if (method != null && method.GetParameters().Length == 0)
            {
                method.Invoke(this, null);
            }
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (awoken && enabled)
            {
                Send("OnDisable");
            }
            StopAllCoroutines();
        }

        internal void StartOnce()
        {
            if (!started)
            {
                started = true;
                Send("Start");
            }
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Run(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = FindMethod(GetType(), methodName);
            object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
            return Run((IEnumerator)method.Invoke(this, arguments), methodName);
        }

        /// <summary>
        /// Unity refuses to start a coroutine on an inactive game object and logs an error. This
        /// stub starts it with no such check and runs its first step at once.
        /// </summary>
        Coroutine Run(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this && coroutine.methodName == methodName)
                {
                    coroutine.done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        IEnumerator routine;
        object wait;
        double resumeTime;
        int stepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool IsReady()
        {
            if (done || stepFrame == Engine.frameCount)
            {
                return false;
            }
            Coroutine other = wait as Coroutine;
            if (other != null)
            {
                return other.done;
            }
            return Time.now >= resumeTime - 1e-6;
        }

        internal void Step()
        {
            stepFrame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            WaitForSeconds delay = wait as WaitForSeconds;
            resumeTime = delay != null ? Time.now + delay.seconds : Time.now;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
