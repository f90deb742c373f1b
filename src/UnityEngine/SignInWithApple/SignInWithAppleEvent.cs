using UnityEngine.Events;

namespace UnityEngine.SignInWithApple
{
	/// <summary>
	/// The type of UnityEvent with <see cref="CallbackArgs"/> parameter.
	/// </summary>
	[System.Serializable]
	public class SignInWithAppleEvent : UnityEvent<CallbackArgs>
	{

	}
}
