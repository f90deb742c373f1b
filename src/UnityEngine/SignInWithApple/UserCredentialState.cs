/*
 * Enumerates sign-in credential states: revoked, authorized, or not found.
 */
namespace UnityEngine.SignInWithApple
{
	public enum UserCredentialState
	{
		Revoked,
		Authorized,
		NotFound
	}
}
