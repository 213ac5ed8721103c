using UnityEngine;
using System;
using System.Collections.Generic;

public static class Tenjin {

	/// <summary>
	/// Gets the singleton Tenjin instance tied to an API key.
	/// </summary>
	/// <returns>The singleton Tenjin instance.</returns>
	/// <param name="apiKey">The API key associated with the Tenjin account.</param>
	public static BaseTenjin getInstance(string apiKey) {

		// One instance per API key. Repeat calls with the same key return the same object, and a
		// null key makes the Dictionary throw.
		if (!_instances.ContainsKey(apiKey)) {
			_instances.Add(apiKey, createTenjin(apiKey));
		}

		return _instances[apiKey];
	}

	private static BaseTenjin createTenjin(string apiKey) {
		GameObject tenjinObj = new GameObject("Tenjin");
		// Hidden and kept across scene loads, so the cached instance stays valid after scenes
		// change.
		tenjinObj.hideFlags = HideFlags.HideAndDontSave;
		UnityEngine.Object.DontDestroyOnLoad(tenjinObj);

		BaseTenjin tenjin = tenjinObj.AddComponent<AndroidTenjin>();

		tenjin.Init(apiKey);

		return tenjin;
   }

   private static Dictionary<string, BaseTenjin> _instances = new Dictionary<string, BaseTenjin>();

   /// <summary>
   /// The delegate that is called when a deeplink is discovered after the first app install.
   /// </summary>
   public delegate void DeferredDeeplinkDelegate(Dictionary<string, string> deferredLinkData);
}
