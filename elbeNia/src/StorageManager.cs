/*
 * Static helpers that store and read string values by key in Plugin.Settings'
 * CrossSettings.Current.
 */
using System;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace elbeNia
{
	class StorageManager
	{
		
		static ISettings AppSettings
		{
			get { return CrossSettings.Current; }
		}


		public static bool addKey (string keyName, string keyValue)
		{
			return AppSettings.AddOrUpdateValue (keyName, keyValue);
		}

		/// <summary>
		/// Same call as addKey; an existing value is replaced.
		/// </summary>
		public static bool overwriteKey(string keyName, string keyValue)
		{
			return AppSettings.AddOrUpdateValue (keyName, keyValue);
		}

		/// <summary>
		/// Returns true whether or not the key existed.
		/// </summary>
		public static bool deleteKey (string keyName)
		{
			if (AppSettings.Contains (keyName)) {
				AppSettings.Remove (keyName);
			}
			return true;
		}

		/// <summary>
		/// Returns null when the key is missing.
		/// </summary>
		public static Object getKey (string keyName)
		{
			return AppSettings.GetValueOrDefault<string> (keyName, null);
		}

		public static bool checkKey(string keyName){
			if (AppSettings.Contains (keyName)) {
				return true;
			}
			return false;
		}
	}
}
