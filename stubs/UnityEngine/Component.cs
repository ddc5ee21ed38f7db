// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and coroutines, written from the
// engine's documented behaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get { return this.go; }
        }

        public Transform transform
        {
            get { return this.go.transform; }
        }

        public override string name
        {
            get { return this.go.name; }
            set { this.go.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return this.go.CompareTag(tag);
        }

        internal override Object CloneObject()
        {
            GameObject copy = (GameObject)this.go.CloneObject();
            return copy.componentList[this.go.componentList.IndexOf(this)];
        }

        public T GetComponent<T>()
        {
            return this.go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return this.go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.go.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return this.go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.go.GetComponentsInChildren<T>(false);
        }

        public T GetComponentInParent<T>()
        {
            return this.go.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        [field: SerializeField]
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this)
                    c.done = true;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Runs to its first yield when started, then on in the coroutine phase of each frame: after a
    /// WaitForSeconds once that time has passed, after anything else on the next frame.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            return Engine.time + 1e-6 >= this.resumeAt;
        }

        internal void Step()
        {
            if (this.done)
                return;
            if (!this.routine.MoveNext())
            {
                this.done = true;
                return;
            }
            object current = this.routine.Current;
            // Only WaitForSeconds delays here: any other yielded value, another Coroutine
            // included, resumes one frame later, whereas Unity waits for a yielded Coroutine to
            // finish.
            if (current is WaitForSeconds)
                this.resumeAt = Engine.time + ((WaitForSeconds)current).seconds;
            else
                this.resumeAt = Engine.time + Engine.FrameTime / 2;
        }
    }
}
