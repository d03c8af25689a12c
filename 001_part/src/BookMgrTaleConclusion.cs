/*
 * Shows a tale's epilogue as a single-page book. Awake creates a debug game configuration when
 * none exists. Start then begins the view animation and calls doOpen two seconds later. Each
 * content update stores the tale id on the end-tale button and, after the delay, shows page 0's
 * picture under the epilogue title texture.
 */
using UnityEngine;
using System.Collections;

public class BookMgrTaleConclusion : BookMgr {

	public static string TAG_TALE_CONTENTS = "GuiBookContentsTale";
	
	public string taleId;
	
	public SimpleText txtChapter;
	public SimpleText txtChapterTitle;
	
	public Texture textureEpilogue;
	
	public SimplePushButton btnEndTale;
	
	private void Awake () {
		if (GameConfig.instance == null) {			
			GameConfig.createDebugGame();
		}
	}
	
	private void Start () {
		
		init();
		
		// One page means the page navigation never moves.
		numPages = 1;
		
		AnimateTransform.startAnimation(GameObject.Find("ViewBookAnimate"));
		
		// The method is invoked by its name as a string, so renaming doOpen would stop this call
		// without a compile error.
		Invoke("doOpen", 2.0f);
		
	}
	
	private void doOpen () {
		
		open();
		
		updatePageContents(1.3f);
		
	}
	
	public override void updatePageContents (float updateDelay) {
		
		btnEndTale.elemData1 = taleId;
		btnEndTale.elemInt = currentPage;
		
		StartCoroutine(updateTaleContents(updateDelay));
		
	}
	
	IEnumerator updateTaleContents(float updateDelay) {
		
		// Tale info is loaded here before the lookup, because this scene may start without an
		// earlier load.
		TaleInfoMgr.loadTaleInfo();
		TaleInfo taleInfo = TaleInfoMgr.getTaleByName(taleId);
		
		SimpleGUI.instance.hideElementsWithTag(TAG_TALE_CONTENTS);
		
		yield return new WaitForSeconds(updateDelay);
		
		picture.mat.mainTexture = texPagePictures[currentPage];
		pictureTitle.mat.mainTexture = textureEpilogue;
		
		SimpleGUI.instance.showElementsWithTag(TAG_TALE_CONTENTS);
		
		ChapterInfo chapter = TaleInfoMgr.getTaleByName(taleId).getChapter(currentPage);
		
	}
	
}
