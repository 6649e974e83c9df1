// Stand-in for the Unity player loop: the live objects, activation messages, and the frame that
// the host runs (time, input edges, Start, Update, then waiting coroutines).
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Collider2D> colliders = new List<Collider2D>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;

        public static void Frame()
        {
            SceneManager.LoadPending();
            frameCount++;
            Time.now += Time.deltaTime;
            Input.NextFrame();
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.StartOnce();
                }
            }
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.StartOnce();
                    // Only Update is sent. Unity also sends FixedUpdate and LateUpdate, so
                    // behaviours that rely on those messages never get them here.
                    behaviour.Send("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.IsReady())
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)component);
            }
            if (component is Collider2D)
            {
                colliders.Add((Collider2D)component);
            }
        }

        internal static void Collect<T>(Transform root, List<T> found) where T : class
        {
            foreach (Component component in root.gameObject.components)
            {
                T match = component as T;
                if (match != null)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in root.children)
            {
                if (child.gameObject.activeSelf)
                {
                    Collect(child, found);
                }
            }
        }

        internal static void ChangeActivation(Transform root, bool isActive)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Collect(root, found);
            foreach (MonoBehaviour behaviour in found)
            {
                if (isActive)
                {
                    behaviour.Activate();
                }
                else
                {
                    behaviour.Deactivate();
                }
            }
        }

        internal static void Forget(Transform root)
        {
            objects.Remove(root.gameObject);
            root.gameObject.destroyed = true;
            foreach (Component component in root.gameObject.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
                colliders.Remove(component as Collider2D);
            }
            foreach (Transform child in root.children)
            {
                Forget(child);
            }
        }

        internal static void DestroyAll()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                if (!obj.destroyed && obj.transform.parent == null)
                {
                    Object.Destroy(obj);
                }
            }
            coroutines.Clear();
        }
    }
}
