// Stand-in for the Google Mobile Ads sample behaviour: an interstitial shown is printed.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		print ("interstitial shown");
	}
}
