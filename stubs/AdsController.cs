// Stand-in for the interstitial ad service: no ad is served here; each request is written as a line.
using System;

public static class AdsController {

	public static void ShowIntAds () {
		Console.WriteLine ("ad: interstitial requested");
	}
}
