/*
 * At start, activates Google Play Games as the Social backend and signs the local user in; the
 * callback does nothing with the result.
 */
using GooglePlayGames;
using UnityEngine;

public class login : MonoBehaviour
{
	private void Start()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(delegate(bool authenticated)
		{
			if (authenticated && !Social.localUser.authenticated)
			{
			}
		});
	}

	private void Update()
	{
	}
}
