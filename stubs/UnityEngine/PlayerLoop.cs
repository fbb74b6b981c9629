// Stand-in for the Unity engine's player loop and physics; Step is the stand-in's own entry for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
        }

        static double now;
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        // Plays one frame of dt seconds, in Unity's order.
        public static void Step(float dt)
        {
            Time.deltaTime = Time.smoothDeltaTime = dt;
            now += dt;
            List<MonoBehaviour> scripts = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            // Awake waits for the next Step here, while Unity calls it as soon as AddComponent
            // adds the script.
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // FixedUpdate runs once per Step with the same dt, whereas Unity runs it zero or more
            // times a frame on its own fixed timestep.
            scripts.ForEach(s => Send(s, "FixedUpdate"));
            Simulate(dt);
            scripts.ForEach(s => Send(s, "Update"));
            foreach (Routine routine in routines.Where(r => r.at <= now + 1e-5).ToList())
            {
                routines.Remove(routine);
                if (!routine.owner.Dead)
                {
                    Run(routine.owner, routine.body);
                }
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add(new Routine { owner = owner, body = body, at = now + ((body.Current as WaitForSeconds)?.seconds ?? 0) });
            }
        }

        static List<GameObject> Live() => GameObject.all.Where(g => !g.destroyed && g.activeSelf).ToList();

        internal static List<BoxCollider> Boxes() => Live().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();

        static void Send(Component target, string message, params object[] args)
        {
            if (target is MonoBehaviour script && script.enabled && script.gameObject.activeSelf && !script.Dead)
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }

        static void SendBoth(Component a, Component b, string message, object toA, object toB)
        {
            a.gameObject.components.ForEach(c => Send(c, message, toA));
            b.gameObject.components.ForEach(c => Send(c, message, toB));
        }

        static void Simulate(float dt)
        {
            foreach (Rigidbody body in Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                body.transform.position += body.velocity * dt;
            }
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.Dead || b.Dead || a.gameObject == b.gameObject || !Overlap(a, b))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    bool touched = contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendBoth(a, b, touched ? "OnTriggerStay" : "OnTriggerEnter", b, a);
                    }
                    else if (!touched)
                    {
                        // Only OnCollisionEnter is sent, with no Stay or Exit as in Unity. Neither
                        // these messages nor trigger messages need a Rigidbody here, unlike in
                        // Unity.
                        SendBoth(a, b, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, new Collision { gameObject = a.gameObject });
                    }
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in contacts.Where(pair => !touching.Contains(pair)))
            {
                if ((a.isTrigger || b.isTrigger) && !a.Dead && !b.Dead)
                {
                    SendBoth(a, b, "OnTriggerExit", b, a);
                }
            }
            contacts = touching;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 centerA = a.transform.position + a.center, centerB = b.transform.position + b.center;
            // Boxes stay axis-aligned here; Unity turns a BoxCollider with its transform's
            // rotation.
            return Enumerable.Range(0, 3).All(i => Math.Abs(centerA[i] - centerB[i]) * 2 < a.size[i] + b.size[i]);
        }
    }

    public static class Physics
    {
        // The nearest solid box along the ray within maxDistance, leaving out a box the ray starts inside.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider box in PlayerLoop.Boxes().Where(b => !b.isTrigger))
            {
                Vector3 center = box.transform.position + box.center;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float low = center[i] - box.size[i] / 2, high = center[i] + box.size[i] / 2;
                    // The direction is not normalized, so t counts direction lengths; Unity's Ray
                    // normalizes its direction.
                    float t1 = (low - ray.origin[i]) / ray.direction[i], t2 = (high - ray.origin[i]) / ray.direction[i];
                    inside &= ray.origin[i] > low && ray.origin[i] < high;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
