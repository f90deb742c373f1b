// Stand-in for the CallbackArgs type of the Sign in with Apple package (its other types are in
// src/UnityEngine/SignInWithApple); the app names only the type.
namespace UnityEngine.SignInWithApple
{
	public struct CallbackArgs
	{
	}
}
