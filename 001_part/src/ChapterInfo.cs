/*
 * Holds one chapter's title, intro level, intro text and ordered scene list, and looks scenes up
 * by name or position. Its unlocked flag lives in GameVarMgr under a key set by setVarKey, which
 * TaleInfo.addChapterInfo calls when the chapter is added, so isUnlocked and unlock only work
 * after that.
 */
using UnityEngine;
using System.Collections.Generic;

// a chapter is a collection of scenes that must be completed to open the next chapter
public class ChapterInfo
{
	public string title;
	public string introLevel;
	public string introText;
	public List<SceneInfo> listSceneInfo;	// must be completed to finish the chapter
	/// <summary>
	/// Null until setVarKey runs; while it is null, isUnlocked prints a message and reports false.
	/// </summary>
	protected string varKey;
	
	public ChapterInfo( string title, string introLevel = null )
	{
		this.title = title;
		this.introLevel = introLevel;
		listSceneInfo = new List<SceneInfo>();
	}
	
	public void addScene( SceneInfo sceneInfo )
	{
		listSceneInfo.Add(sceneInfo);
	}
	
	public bool hasSceneInfo( string sceneName )
	{
		foreach ( SceneInfo sceneInfo in listSceneInfo )
		{
			if ( sceneInfo.sceneName == sceneName )
			{
				return true;
			}
		}
		return false;
	}
	
	public int getSceneIndex( string sceneName )
	{
		// Returns the position of the first scene whose name matches, e.g. scenes A, B, B with
		// name B give 1; no match gives -1.
		int index = 0;
		
		foreach ( SceneInfo sceneInfo in listSceneInfo )
		{
			if ( sceneInfo.sceneName == sceneName )
			{
				return index;
			}
			index++;
		}
		
		return -1;
	}
	
	public SceneInfo getSceneInfo( int index )
	{
		return listSceneInfo[index];
	}
	
	
	////////////////////////////////////////////////////////////////////////////
	// Setup
	public void setVarKey( string s )
	{
		varKey = s;
		GameVarMgr.registerBool( s, false, true, true );
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Locked or Unlocked

	public bool isUnlocked()
	{
		if ( varKey == null )
		{
			MonoBehaviour.print( "Invalid chapterInfo varkey" );
			return false;
		}
		
		return GameVarMgr.getBool(varKey);
	}
	
	public void unlock()
	{
		GameVarMgr.setBool( varKey, true );
	}
	
	public bool hasSceneIndex( int index )
	{
		if ( index < listSceneInfo.Count )
		{
			return true;
		}
		return false;
	}
}
