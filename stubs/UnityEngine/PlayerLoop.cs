// A stand-in for Unity's player loop, not Unity: the host plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static List<(MonoBehaviour owner, IEnumerator routine, float wait)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(BoxCollider2D trigger, BoxCollider2D other)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // Runs a coroutine to its next yield.
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((owner, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
            }
        }

        // Plays one frame with the given keys down.
        public static void PlayFrame(params KeyCode[] keys)
        {
            List<(MonoBehaviour owner, IEnumerator routine, float wait)> resuming = waiting;
            waiting = new List<(MonoBehaviour, IEnumerator, float)>();
            Input.keysDown = keys;
            foreach (MonoBehaviour script in GameObject.FindObjectsOfType<MonoBehaviour>().Where(script => !script.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in GameObject.FindObjectsOfType<MonoBehaviour>())
            {
                Send(script, "Update");
            }
            Input.keysDown = Array.Empty<KeyCode>();

            // Time moves on: a coroutine resumes once its wait has passed.
            foreach ((MonoBehaviour owner, IEnumerator routine, float wait) in resuming.Where(c => c.owner.gameObject.activeInScene))
            {
                if (wait - Time.deltaTime > 0)
                {
                    waiting.Add((owner, routine, wait - Time.deltaTime));
                }
                else
                {
                    Run(owner, routine);
                }
            }

            // Trigger messages for overlaps that begin or end; an object switched off sends no exit.
            BoxCollider2D[] colliders = GameObject.FindObjectsOfType<BoxCollider2D>();
            HashSet<(BoxCollider2D trigger, BoxCollider2D other)> now = colliders.Where(trigger => trigger.isTrigger)
                .SelectMany(trigger => colliders.Where(other => !other.isTrigger && other.Overlaps(trigger.transform.position, trigger.size)), (trigger, other) => (trigger, other))
                .ToHashSet();
            foreach ((BoxCollider2D trigger, BoxCollider2D other) in now.Except(touching))
            {
                // Only the trigger's own scripts get the message. Unity also sends it to the other
                // object's scripts, and needs a Rigidbody2D on one of the two.
                SendAll(trigger, "OnTriggerEnter2D", other);
            }
            foreach ((BoxCollider2D trigger, BoxCollider2D other) in touching.Except(now).Where(pair => pair.other.gameObject.activeSelf))
            {
                SendAll(trigger, "OnTriggerExit2D", other);
            }
            touching = now;
        }

        // Plays frames until no coroutine runs: at least one, at most a thousand.
        public static void PlayOn()
        {
            int frames = 0;
            do
            {
                PlayFrame();
            }
            while (waiting.Count > 0 && ++frames < 1000);
        }

        // Calls a script's method by name, private ones too, while its object is active in the scene.
        private static void Send(MonoBehaviour script, string method, params object[] args)
        {
            if (script.gameObject.activeInScene)
            {
                script.GetType().GetMethod(method, AnyInstance)?.Invoke(script, args);
            }
        }

        private static void SendAll(Component target, string method, Collider2D other)
        {
            foreach (MonoBehaviour script in target.gameObject.components.OfType<MonoBehaviour>())
            {
                Send(script, method, other);
            }
        }
    }
}
