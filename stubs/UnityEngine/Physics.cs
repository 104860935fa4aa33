// Stand-in for the Unity engine's 2D physics: box colliders, gravity, landing and contacts. No rotation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        // Found by OverlapPoint, but stops no body.
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public static class Physics2D
    {
        const float gravity = 9.81f;

        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<BoxCollider2D> Colliders()
        {
            return Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null);
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Colliders().FirstOrDefault(c => Mathf.Abs(point.x - c.transform.position.x) <= c.size.x / 2 && Mathf.Abs(point.y - c.transform.position.y) <= c.size.y / 2);
        }

        // Each falling body drops under gravity and rests on the highest solid box it reaches;
        // the first contact of two boxes sends OnCollisionEnter2D to both objects.
        internal static void Step()
        {
            foreach (BoxCollider2D box in Colliders().ToArray())
            {
                Rigidbody2D body = box.rigidbody2D;
                if (body == null || body.isKinematic)
                    continue;
                // Only falling meets colliders here: a body moving sideways or upward passes
                // through boxes, unlike Unity, where solid colliders block it from any side.
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - gravity * Time.deltaTime);
                Vector3 position = box.transform.position;
                float bottom = position.y - box.size.y / 2, fall = body.velocity.y * Time.deltaTime;
                BoxCollider2D under = Colliders().Where(c => c != box && !c.isTrigger
                    && Mathf.Abs(c.transform.position.x - position.x) < (c.size.x + box.size.x) / 2
                    && Top(c) <= bottom + 0.001f && Top(c) >= bottom + fall).OrderBy(Top).LastOrDefault();
                if (under == null)
                {
                    box.transform.Translate(body.velocity * Time.deltaTime);
                    continue;
                }
                box.transform.Translate(new Vector3(0, Top(under) - bottom, 0));
                body.velocity = new Vector2(0, 0);
                // Each pair meets once per Load here, so parting and touching again sends no
                // second OnCollisionEnter2D, unlike Unity.
                if (contacts.Add((box, under)) && contacts.Add((under, box)))
                {
                    Engine.Send(box.gameObject, "OnCollisionEnter2D", new Collision2D { collider = under });
                    Engine.Send(under.gameObject, "OnCollisionEnter2D", new Collision2D { collider = box });
                }
            }
        }

        static float Top(BoxCollider2D c)
        {
            return c.transform.position.y + c.size.y / 2;
        }
    }
}
