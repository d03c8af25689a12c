/*
 * Resolves a per-platform storage folder in the constructor, then builds save-slot file names and
 * file streams under it. The folder is kept in the static docPath, so all instances share the path
 * set by the latest constructor. Saving takes two steps: getSaveGameStream returns a writer over
 * memory, and saveMemoryStream later writes those bytes to a named file.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.InteropServices;

public class FileMgr
{
	public static int AUTOSAVE_INDEX=0;
	public static string docPath;
	
	public static int MAX_SAVES=10;
	private static string fileGameData = "gameData.bin";
		
	/// <summary>
	/// In the editor the folder is Documents under the project's data path. Desktop players use the
	/// persistent data path, Android asks the native javabridge library, and any other player takes
	/// PathFinder.dataPath.
	/// </summary>
	public FileMgr()
	{
		docPath = Application.dataPath;
		if (!Application.isEditor)
			{
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
				{
				docPath = Application.persistentDataPath;
					MonoBehaviour.print("docPath: " + docPath);

				}
			else if (Application.platform == RuntimePlatform.Android) {
				docPath = GetCacheDir();
			}
			else
				{
				string str = docPath.Substring(0,docPath.Length - 13) + "Documents";	
					MonoBehaviour.print ("Working: " + str);
					
					docPath = PathFinder.dataPath;
					MonoBehaviour.print ("new path: " + docPath);
				}
			}
		else
		{
			docPath += "/Documents";
		}
	}
	
	[DllImport ("javabridge")]
	private static extern System.IntPtr getCacheDir ();
	
	/// <summary>
	/// Reads the pointer returned by the native library as an ANSI string and uses it as the
	/// storage folder.
	/// </summary>
	private string GetCacheDir () {
		System.IntPtr stringPtr = getCacheDir ();
		Debug.Log ("stringPtr = " + stringPtr);
		string docPath = Marshal.PtrToStringAnsi (stringPtr);
		Debug.Log ("getCacheDir returned " + docPath);
		return docPath;
	}
	
	/// <summary>
	/// Accepts 0 through MAX_SAVES inclusive, e.g. 0 gives "autosave" and 3 gives "save3"; other
	/// indexes return null.
	/// </summary>
	private string getSaveGameBaseFilename(int index)
	{
		if (index < 0) return null;
		if (index > MAX_SAVES) return null;
		if (index == AUTOSAVE_INDEX) return "autosave";
		return "save" + index;
	}
	
	public string getSaveGameWorldFilename(int index)
	{
		string baseFile = getSaveGameBaseFilename(index);
		return baseFile + "_world.bin";
	}
	
	public string getSaveGamePlayerFilename(int index)
	{
		string baseFile = getSaveGameBaseFilename(index);
		return baseFile + "_player.bin";
	}
	
	public string getSaveGameScreenshotFilename(int index)
	{
		string baseFile = getSaveGameBaseFilename(index);
		return baseFile + "_screen.png";
	}
	
	public string getFileGameData()
	{
		return fileGameData;
	}
	
	public string getDocPath()
	{
		return docPath;
	}
	
	public bool isEditor()
	{
		return Application.isEditor;
	}
	
	/// <summary>
	/// Writes four 32-bit ints of value 10 into the autosave player file. FileMode.Create replaces
	/// any existing file.
	/// </summary>
	public void createNewGame()
	{
		string s = docPath + "/" + getSaveGamePlayerFilename(AUTOSAVE_INDEX);
		Debug.Log("Create New Game: " + s);
		FileStream fsStreamOut = new FileStream(s, FileMode.Create);
		BinaryWriter bw = new BinaryWriter(fsStreamOut);
		for (int i=0; i < 4; i++)
		{
			int token = 10;
			bw.Write(token);
		}
		bw.Close();
	}

	/// <summary>
	/// Compares the last-write times of the player files for slots 0 to MAX_SAVES-1 and returns the
	/// newest slot, or -1 when none exist. The strict comparison keeps the lower slot on a tie.
	/// </summary>
	public int getMostRecentGameIndex()
	{
		long maxTicks = 0;
		int index = -1;
		for (int i=0; i < MAX_SAVES; i++)
		{
			string file = getSaveGamePlayerFilename(i);
			string str = docPath + "/" + file;
			if (File.Exists(str))
			{
				FileInfo fi = new FileInfo(str);
				long ticks = fi.LastWriteTimeUtc.Ticks;
				MonoBehaviour.print("file: " + str + ", ticks: " + ticks);
				if (ticks > maxTicks)
				{
					maxTicks = ticks;
					index = i;
				}
			}
			else MonoBehaviour.print("file: " + str + " does not exist");		
		}
		return index;
	}

	/// <summary>
	/// Returns null when the file is missing. Otherwise the returned stream owns the open file,
	/// which stays open until its close is called.
	/// </summary>
	public FileReadStream getLoadGameStream(string filename)
	{
		String str = docPath + "/" + filename;
		if (!File.Exists(str))
		{
			Debug.Log("File does not exist: " + str);
			return null;
		}
		Debug.Log("Loading " + str);
		FileStream fsStreamIn = new FileStream(str, FileMode.Open, FileAccess.Read);
		
        BinaryReader br = new BinaryReader(fsStreamIn);
		
		FileReadStream fileReadStream = new FileReadStream(br);
		return fileReadStream;
	}
	
	public FileWriteStream getSaveGameStream()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		
		FileWriteStream fileWriteStream = new FileWriteStream(bw,ms);
		return fileWriteStream;
	}
	
	
	/// <summary>
	/// Creates or truncates the file and writes the whole buffer as raw bytes with no length
	/// prefix, so the file holds exactly what was written to the memory stream.
	/// </summary>
	public void saveMemoryStream(MemoryStream ms, string filename)
	{
		String str = docPath + "/" + filename;
			FileStream fsStreamOut = new FileStream(str, FileMode.Create);
			BinaryWriter bw = new BinaryWriter(fsStreamOut);

			bw.Write(ms.ToArray());
			bw.Close();		
	}
	
}
