/*
 * Enumerates user detection outcomes: likely real, unknown, or unsupported.
 */
namespace UnityEngine.SignInWithApple
{
	public enum UserDetectionStatus
	{
		LikelyReal,
		Unknown,
		Unsupported
	}
}
