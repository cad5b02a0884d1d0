// Stand-in for the game engine's UnityEngine.SceneManagement: src/ imports the namespace and uses
// nothing in it, so it stays empty.
namespace UnityEngine.SceneManagement
{
}
