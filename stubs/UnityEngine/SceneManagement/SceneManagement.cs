// Stand-in for the engine's UnityEngine.SceneManagement: src only names the namespace in `using` lines, so it
// holds one placeholder type and no scenes.
namespace UnityEngine.SceneManagement {
	internal static class Placeholder {
	}
}
