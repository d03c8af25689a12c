/*
 * Shows one tale as a book with one page per chapter. Start sets the page count from TaleInfoMgr
 * and, if this is the configured tale, opens straight at the configured chapter with a 0.5 second
 * move. Each content update stores the tale id and page on the begin-chapter button, then swaps
 * the title and picture textures after the delay.
 */
using UnityEngine;
using System.Collections;

public class BookMgrTale : BookMgr {
	
	public static string TAG_TALE_CONTENTS = "GuiBookContentsTale";
	
	public string taleId;
	
	public SimpleText txtChapter;
	public SimpleText txtChapterTitle;
	
	public Texture[] texPageTitles;
	
	public SimplePushButton btnBeginChapter;
	
	void Start() {
		
		init();
		
		// Both texPageTitles and texPagePictures need at least this many entries.
		numPages = TaleInfoMgr.getTaleByName(taleId).getNumChapters();
		
		if (taleId == GameConfig.instance.tale) {
			open(GameConfig.instance.chapterIndex, 0.5f);
		}
		
	}
	
	public override void updatePageContents (float updateDelay) {
		
		btnBeginChapter.elemData1 = taleId;
		// The button data is set at once, before the delayed visual swap.
		btnBeginChapter.elemInt = currentPage;
		
		StartCoroutine(updateTaleContents(updateDelay));
		
	}
	
	IEnumerator updateTaleContents(float updateDelay) {
		TaleInfo taleInfo = TaleInfoMgr.getTaleByName(taleId);
		
		SimpleGUI.instance.hideElementsWithTag(TAG_TALE_CONTENTS);
		
		yield return new WaitForSeconds(updateDelay);
		
		pictureTitle.mat.mainTexture = texPageTitles[currentPage];
		picture.mat.mainTexture = texPagePictures[currentPage];
		
		txtChapter.setText(string.Empty);
		txtChapterTitle.setText(string.Empty);
		
		SimpleGUI.instance.showElementsWithTag(TAG_TALE_CONTENTS);
		
		ChapterInfo chapter = TaleInfoMgr.getTaleByName(taleId).getChapter(currentPage);
		// For a locked chapter, the button is hidden after the tagged group has been shown.
		if (!chapter.isUnlocked()) {
			btnBeginChapter.hide(true);
		}
		
	}
	
}
