/*
 * A tale groups ordered chapters and stores its locked flag in GameVarMgr under the tale name.
 * Adding a chapter gives it a key built from the tale name and the chapter title, so the chapter's
 * unlock state can be read and set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaleInfo
{
	public string taleName;
	public int unlockCost;
	public bool supportMultiplayer;
	public List<ChapterInfo> listChapters = new List<ChapterInfo>();
	
	public TaleInfo( string taleName, int unlockCost, bool supportMultiplayer )
	{
		this.taleName = taleName;
		this.unlockCost = unlockCost;
		this.supportMultiplayer = supportMultiplayer;
		GameVarMgr.registerBool( taleName, false, true, true ); // the tale is locked by default, but can be unlocked with in-game currency
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Locked or Unlocked
	
	public bool isUnlocked()
	{
		return GameVarMgr.getBool(taleName);
	}
	
	public void unlock()
	{
		GameVarMgr.setBool( taleName, true );
		// Unlocking also opens the first chapter, so at least one chapter must have been added or
		// getChapter throws.
		getChapter(0).unlock();
	}
	
	public void unlockAllChapters()
	{
		for ( int i = 0; i < getNumChapters(); i++ )
		{
			getChapter(i).unlock();
		}
	}
	
	public bool isMultiplayer()
	{
		return supportMultiplayer;
	}
	
	////////////////////////////////////////////////////////////////////////////
	// Chapters
	
	public void addChapterInfo( ChapterInfo chapter )
	{
		listChapters.Add(chapter);
		// Tale T with chapter title C gives the key T_C; two chapters with the same title share
		// one flag.
		chapter.setVarKey( taleName+"_"+chapter.title ); // unlock progress
	}
	
	public ChapterInfo getChapter( int index )
	{
		return listChapters[index];
	}
	
	public int getNumChapters()
	{
		return listChapters.Count;
	}
	
	public bool hasChapterIndex( int index )
	{
		if ( index >= 0 && index < getNumChapters() )
		{
			return true;
		}
		return false;
	}
}
