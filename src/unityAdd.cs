/*
 * Shows a Unity Ads ad, but only when the service reports one ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class unityAdd : MonoBehaviour
{
	public void ShowUnityAdd()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
