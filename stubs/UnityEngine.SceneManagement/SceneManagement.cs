// A stand-in for Unity's scene management (not the real engine): the namespace that the scripts
// import; the start builds the one scene itself.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
