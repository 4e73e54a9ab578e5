// Stand-in for Unity's coroutine and Invoke scheduler (part of the player loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Keeps the running coroutines and pending Invoke calls in static lists that RunCoroutines
        /// and RunInvokes advance. A coroutine runs at once up to its first yield. When a coroutine
        /// ends during a pass, any coroutine that has waited on it since an earlier frame resumes
        /// in that same pass.
        /// </summary>
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool inCoroutinePass;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            if (!co.owner.Alive) { Finish(co); return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Finish(co); return; }
            if (co.done) return;
            if (!more) { Finish(co); return; }
            co.yieldFrame = frameCount;
            var cur = co.routine.Current;
            co.wait = cur;
            switch (cur)
            {
                case WaitForSeconds w: co.until = clock + w.seconds; break;
                // WaitForSecondsRealtime counts on the same clock as WaitForSeconds here, while
                // Unity measures it in unscaled real time.
                case WaitForSecondsRealtime r: co.until = clock + r.seconds; break;
                case CustomYieldInstruction _: break;
                case IEnumerator nested:
                    co.wait = co.owner.Alive && co.owner.go.activeInHierarchy ? StartCoroutine(co.owner, nested) : null;
                    break;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount <= co.yieldFrame) return false;
            switch (co.wait)
            {
                case null: return true;
                case WaitForSeconds _:
                case WaitForSecondsRealtime _: return clock + 1e-6 >= co.until;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction y:
                    try { return !y.keepWaiting; } catch (Exception e) { Debug.LogException(e); return true; }
                default: return true;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            if (!inCoroutinePass) return;
            foreach (var w in coroutines.ToArray())
                if (!w.done && ReferenceEquals(w.wait, co) && frameCount > w.yieldFrame) Step(w);
        }

        static void RunCoroutines()
        {
            inCoroutinePass = true;
            try
            {
                foreach (var co in coroutines.ToArray())
                    if (!co.done && Ready(co)) Step(co);
            }
            finally { inCoroutinePass = false; }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            if (coroutines.Count == 0) return;
            foreach (var co in coroutines)
                if (!co.done && ReferenceEquals(co.owner, owner) && (routine == null || ReferenceEquals(co.routine, routine))) co.done = true;
        }

        internal static void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }

        // ---- Invoke ----

        sealed class InvokeEntry { public MonoBehaviour owner; public string name; public MethodInfo method; public double due; public long seq; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static long invokeSeq;

        internal static void AddInvoke(MonoBehaviour owner, string name, float time)
        {
            var m = FindMethod(owner.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, name = name, method = m, due = clock + time, seq = invokeSeq++ });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));

        internal static bool IsInvoking(MonoBehaviour owner, string name) =>
            invokes.Exists(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));

        static void RunInvokes()
        {
            var due = invokes.FindAll(e => clock + 1e-6 >= e.due);
            if (due.Count == 0) return;
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (var e in due)
            {
                if (!invokes.Remove(e)) continue;
                if (e.owner.Alive) Call(e.owner, e.method);
            }
        }
    }
}
