// Plays the engine's part as the game's scene would: it holds AdsHandlerObject with DontDestroy and
// AdsHandler, whose inspector ids come from the four arguments (a missing one is empty).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string[] ids = { string.Empty, string.Empty, string.Empty, string.Empty };
		Array.Copy(args, ids, Math.Min(args.Length, ids.Length));
		AdsHandler first = Program.LoadScene(ids);
		Engine.Run(600f);
		Program.LoadScene(ids);
		Engine.Run(5f);
		Debug.Log("AdsHandler.GetInstance() is still the first handler: " + (AdsHandler.GetInstance() == first));
	}

	public static AdsHandler LoadScene(string[] ids)
	{
		AdsHandler handler = null;
		Engine.LoadScene(() =>
		{
			GameObject adsHandlerObject = new GameObject("AdsHandlerObject");
			adsHandlerObject.AddComponent<DontDestroy>();
			handler = adsHandlerObject.AddComponent<AdsHandler>();
			handler.AppLovin_SDK_Key = ids[0];
			handler.App_ID_Colony = ids[1];
			handler.Zone_ID_Colony = ids[2];
			handler.Vungle_Android_ID = ids[3];
		});
		return handler;
	}
}
