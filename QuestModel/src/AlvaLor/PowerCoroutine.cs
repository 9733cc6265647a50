/*
 * Wraps an IEnumerator that runs on a PowerBehaviour's Unity coroutine scheduler, with pause, stop
 * and a return value. CoroutineFunction advances the wrapped enumerator itself and passes Unity
 * yield instructions, WWW and null on to the scheduler. A yielded PowerCoroutineResult ends the
 * run and becomes result. Stop and Pause only set flags that the loop checks after each step.
 */
using System.Collections;
using UnityEngine;

namespace AlvaLor
{
    public class PowerCoroutine
    {
        public delegate void OnFinishedHandler(object result);

        public delegate void OnPausedHandler(bool paused);

        public event OnFinishedHandler OnFinished;
        public event OnPausedHandler OnPaused;

        private IEnumerator coroutine;
        private bool shouldStop;
        private bool paused;

        internal PowerCoroutine(PowerBehaviour behaviour, IEnumerator coroutine)
        {
            this.coroutine = coroutine;
            this.behaviour = behaviour;
        }

        public PowerBehaviour behaviour { get; private set; }
        public bool isRunning { get; private set; }
        public bool isFinished { get; private set; }
        public object result { get; private set; }

        public void StartAsync()
        {
            behaviour.StartCoroutine(CoroutineFunction());
        }

        /// <summary>
        /// Yielding the started Coroutine lets a calling coroutine wait for this one to end, unlike
        /// StartAsync.
        /// </summary>
        public IEnumerator Start()
        {
            yield return behaviour.StartCoroutine(CoroutineFunction());
        }

        public void Stop()
        {
            shouldStop = true;
        }

        public void Pause(bool pause)
        {
            paused = pause;
            isRunning = !pause;
        }

        internal IEnumerator CoroutineFunction()
        {
            isRunning = true;

            while (coroutine != null && coroutine.MoveNext())
            {
                // Stop is seen only after the next MoveNext, so the wrapped code runs one more
                // step before the loop exits.
                if (shouldStop)
                    break;

                if (paused)
                {
                    if (OnPaused != null) OnPaused(true);

                    while (paused)
                    {
                        yield return null;
                    }

                    if (OnPaused != null) OnPaused(false);
                }

                // Any other yielded value is dropped, and the enumerator is advanced again in the
                // same frame.
                if (coroutine.Current is YieldInstruction || 
                    coroutine.Current is WWW ||
                    coroutine.Current == null)
                {
                    yield return coroutine.Current;
                }
                else if (coroutine.Current is PowerCoroutineResult)
                {
                    result = ((PowerCoroutineResult)coroutine.Current).result;
                    break;
                }
            }

            isRunning = false;
            isFinished = true;

            // A stopped run ends without OnFinished, while a normal run passes result, which stays
            // null unless a PowerCoroutineResult was yielded.
            if (!shouldStop&&OnFinished != null)
                OnFinished(result);
        }
    }

    public struct PowerCoroutineResult
    {
        internal object result;

        public PowerCoroutineResult(object result)
        {
            this.result = result;
        }
    }
}
