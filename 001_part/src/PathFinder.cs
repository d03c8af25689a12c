/*
 * On an iPhone player both paths are built by climbing two folders above Application.dataPath.
 * Elsewhere the data path is unchanged, and preferences sit under the user's personal folder.
 */
using UnityEngine;

public class PathFinder
{	
	public static string dataPath 
	{
		get
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return Application.dataPath + "/../../Documents";
			}
			return Application.dataPath;
		}
	}
	
	public static string playerPrefsPath
	{
		get
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return Application.dataPath + "/../../Library/Preferences";
			}
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/Library/Preferences";
		}	
	}
		
}
