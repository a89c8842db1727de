/*
 * Starts RevMob in Awake with the per-platform app ID table and this object's name, then creates
 * one link. Awake runs before Start, so revmob exists before the first showAd call. From 120 s
 * after Start, a fullscreen ad is shown every 120 s, and openLink opens the link.
 */
using UnityEngine;
using System.Collections.Generic;

public class revmobShow : MonoBehaviour {

	private static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string> ()
	{
		{ "Android", "YOUR_ANDROID_REVMOB_MEDIA_ID" },
		{ "IOS", "copy your iOS RevMob Media ID here" }
	};

	private RevMob revmob;
	private RevMobLink link;
	private void Awake()
	{
		revmob = RevMob.Start (REVMOB_APP_IDS, gameObject.name);

		this.link = this.revmob.CreateLink ();
	}

	void Start () {

		InvokeRepeating("showAd",120f,120f);
	}

	void showAd()
	{
		revmob.ShowFullscreen ();
	}

	public void openLink()
	{
		this.link.Open ();
	}
}
