// Stand-in for Unity's Time, Input, Screen, Application and Camera. The device is a 1080x1920
// portrait screen with a mouse; the host sets the pointer and the button before each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double levelLoadTime;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime
        {
            // A fixed step (0.02 at 50 frames a second), not the measured frame time Unity gives.
            get { return 1f / Application.targetFrameRate; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(now - levelLoadTime); }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        static bool wasHeld, isDown, isUp;

        internal static void NextFrame()
        {
            isDown = mouseButtonHeld && !wasHeld;
            isUp = !mouseButtonHeld && wasHeld;
            wasHeld = mouseButtonHeld;
        }

        /// <summary>
        /// The button index is ignored by all three queries here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return isDown;
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtonHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return isUp;
        }

        public static int touchCount
        {
            get { return 0; }
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;

        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Application
    {
        public static int targetFrameRate = 50;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first Camera on any object, whatever its tag or state, unlike Unity, which
        /// wants an enabled MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.objects)
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        float halfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(origin.x + (position.x / Screen.width * 2f - 1f) * halfWidth, origin.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, origin.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(((position.x - origin.x) / halfWidth + 1f) * 0.5f * Screen.width, ((position.y - origin.y) / orthographicSize + 1f) * 0.5f * Screen.height, position.z - origin.z);
        }
    }
}
