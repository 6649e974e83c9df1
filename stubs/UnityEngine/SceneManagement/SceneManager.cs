// Stand-in for Unity's SceneManager. The build settings are the builders that the host registers,
// one per build index; loading destroys every object and builds that scene at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static List<Action> sceneBuilders = new List<Action>();
        static int pendingIndex = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pendingIndex < 0)
            {
                return;
            }
            int index = pendingIndex;
            pendingIndex = -1;
            Engine.DestroyAll();
            Time.levelLoadTime = Time.now;
            sceneBuilders[index]();
        }
    }
}
