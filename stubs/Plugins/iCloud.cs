// Stand-in for the iOS iCloud key-value store plug-in: iCloud is unavailable, so nothing is stored.
using System.Collections;

public static class iCloudBinding
{
	public static bool isiCloudAvailable() { return false; }

	public static bool synchronize() { return false; }

	public static bool hasKey(string key) { return false; }

	public static void removeObjectForKey(string key) { }

	/// <summary>
	/// Writes are dropped, so a key read back after being set still gives the default, unlike the
	/// real store.
	/// </summary>
	public static void setInt(int val, string key) { }

	public static int intForKey(string key) { return 0; }

	public static void setDouble(double val, string key) { }

	public static double doubleForKey(string key) { return 0; }

	public static void setString(string val, string key) { }

	public static string stringForKey(string key) { return null; }

	public static void setBool(bool val, string key) { }

	public static bool boolForKey(string key) { return false; }

	public static void setDictionary(string json, string key) { }

	public static Hashtable dictionaryForKey(string key) { return null; }
}
