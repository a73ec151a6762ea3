// Stand-in for the Unity engine: 2D physics (box overlaps → trigger/collision Enter/Stay/Exit messages, once a frame before Update).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour { public bool isTrigger; }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }

    internal static class Contacts2D
    {
        // Pair key (lower id, higher id) → the pair and whether it is a trigger contact.
        internal static readonly Dictionary<long, (BoxCollider2D a, BoxCollider2D b, bool trigger)> contacts = new Dictionary<long, (BoxCollider2D, BoxCollider2D, bool)>();

        internal static void Step()
        {
            var boxes = new List<BoxCollider2D>();
            foreach (var go in EngineRunner.Ordered())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is BoxCollider2D box && box.enabled && !box.destroyed) boxes.Add(box);
            var events = new List<(string, BoxCollider2D, BoxCollider2D, bool)>();
            var touching = new HashSet<long>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Any two enabled boxes on different objects make contact, with no Rigidbody2D
                    // needed. In Unity, at least one of the pair must have a Rigidbody2D for
                    // contact messages to be sent.
                    if (a.go == b.go || !Overlap(a, b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    touching.Add(key);
                    if (contacts.TryGetValue(key, out var known)) events.Add(("Stay", a, b, known.trigger));
                    else
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        contacts[key] = (a, b, trigger);
                        events.Add(("Enter", a, b, trigger));
                    }
                }
            foreach (var pair in new List<KeyValuePair<long, (BoxCollider2D a, BoxCollider2D b, bool trigger)>>(contacts))
            {
                if (touching.Contains(pair.Key)) continue;
                contacts.Remove(pair.Key);
                var (a, b, trigger) = pair.Value;
                // A pair whose object was destroyed or deactivated is dropped without Exit.
                if (!a.destroyed && !b.destroyed && a.go.activeInHierarchy && b.go.activeInHierarchy) events.Add(("Exit", a, b, trigger));
            }
            foreach (var (kind, a, b, trigger) in events)
            {
                Deliver(a.go, kind, b, trigger);
                Deliver(b.go, kind, a, trigger);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            float dx = System.Math.Abs(pa.x + a.offset.x - pb.x - b.offset.x), dy = System.Math.Abs(pa.y + a.offset.y - pb.y - b.offset.y);
            return dx < (System.Math.Abs(a.size.x * sa.x) + System.Math.Abs(b.size.x * sb.x)) / 2
                && dy < (System.Math.Abs(a.size.y * sa.y) + System.Math.Abs(b.size.y * sb.y)) / 2;
        }

        // The message goes to the enabled MonoBehaviours on the object, with the other collider.
        static void Deliver(GameObject go, string kind, Collider2D other, bool trigger)
        {
            if (!go.activeInHierarchy) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other, gameObject = other.go };
            var type = trigger ? typeof(Collider2D) : typeof(Collision2D);
            string name = (trigger ? "OnTrigger" : "OnCollision") + kind + "2D";
            // Disabled MonoBehaviours are skipped, whereas Unity also sends trigger and collision
            // messages to disabled MonoBehaviours.
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) EngineRunner.Send(mb, name, arg, type);
        }
    }
}
