// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): the name goes to the
// host, which builds that scene at the end of the frame. Not Unity's code.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Scene names are compared without case, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName.ToLowerInvariant();
    }
}
