/*
 * Drives a 3D book in the scene: a short hover when lifted, an open sequence, page turns through
 * named animation clips, and a close sequence that rewinds the pages and returns the book to its
 * resting pose. init must run first, because it captures that pose and finds the picture quads
 * that every later step uses. lift, releaseLift, open and close each call StopAllCoroutines before
 * starting their own coroutine, so a new request cancels any motion or delayed content swap still
 * running. Page content is swapped after a delay while the tagged GUI is hidden, and subclasses
 * change what is swapped by overriding updatePageContents.
 */
using UnityEngine;
using System.Collections;

//
// Generic class for displaying books.
// Interactive parts of books are added to the generated prefab.
//
public class BookMgr : MonoBehaviour {
	
	/// <summary>
	/// Shown in the title text whenever a lift is released.
	/// </summary>
	public static string defaultText = "Open a book to begin . . .";
	
	/// <summary>
	/// Name of the scene object that doOpenAnimation looks up with GameObject.Find.
	/// </summary>
	public static string OBJ_BOOK_OPEN = "BookOpenPos";
	
	/// <summary>
	/// Clip for page 0, played on both the book model and the cover.
	/// </summary>
	public static string ANIM_OPEN = "open";
	public static string ANIM_OPEN_COVER = "Take 001";
	
	public static float animTimeOpen = 1.0f;
	/// <summary>
	/// Duration in seconds of the final return to the closed pose in doCloseAnimation.
	/// </summary>
	public static float animTimeClose = 1.0f;
	
	//
	// Setup
	//
	public GameObject objBookModel;
	public GameObject objBookCover;
	
	public GameObject prefabMagicDust;
	
	public SimpleText txtTitle;
	
	public Texture2D[] texPagePictures;
	public string bookTitle;
	
	/// <summary>
	/// Zero-based page index. It selects both the picture in texPagePictures and the page clip, and
	/// canPageNext and canPagePrevious keep it within 0..numPages-1.
	/// </summary>
	public int currentPage;
	public int numPages = 1;
	
	// internal
	protected Transform tModel;
	/// <summary>
	/// Resting pose, captured once in init and restored by release and close.
	/// </summary>
	protected Vector3 posClosed;
	protected Quaternion rotClosed;
	protected Vector3 posLifted;
	
	/// <summary>
	/// Timer shared by the lift, release and close loops. Each loop resets it to zero, and starting
	/// one stops the others, so only one loop advances it at a time.
	/// </summary>
	protected float currentTime;
	
	protected SimpleQuad picture;
	protected SimpleQuad pictureTitle;
	
	void Start() {
		init();
	}
	
	/// <summary>
	/// posLifted is the resting position raised 0.05 units. The two quads are found by object name,
	/// so both objects must exist in the scene.
	/// </summary>
	protected void init() {
		
		tModel = objBookModel.transform;
		posClosed = tModel.position;
		posLifted = posClosed + new Vector3(0.0f,0.05f,0.0f);
		rotClosed = tModel.rotation;
		
		picture = GameObject.Find("BookPicture").GetComponent<SimpleQuad>();
		pictureTitle = GameObject.Find("BookTitlePicture").GetComponent<SimpleQuad>();
	}
	
	public void createDust() {
		StartCoroutine(showMagicDust());
	}
	
	/// <summary>
	/// The dust stops emitting after one second and is destroyed one second later, which leaves
	/// time for particles already emitted to finish.
	/// </summary>
	IEnumerator showMagicDust() {
		GameObject dust = Instantiate(prefabMagicDust) as GameObject;
		dust.transform.position = objBookModel.transform.position;
		yield return new WaitForSeconds(1.0f);
		dust.particleEmitter.emit = false;
		yield return new WaitForSeconds(1.0f);
		Destroy(dust);
	}
	
	/// <summary>
	/// Page 0 maps to "open" and page 3 maps to "page3", so clip "pageN" is the turn from page N-1
	/// to page N.
	/// </summary>
	protected string getAnimForPage(int page) {
		
		if (page == 0) {
			return ANIM_OPEN;
		}
		
		return "page"+page;
	}
	
	public void lift() {
		StopAllCoroutines();
		StartCoroutine(doLift());
		txtTitle.setText(bookTitle);
		
	}
	
	IEnumerator doLift() {
		
		audio.Play();
		currentTime = 0.0f;
		
		bool done = false;
		
		Vector3 startPos = tModel.position;
		Vector3 destPos = posLifted;
		while (!done) {
			// t reaches 1 after 0.1 seconds. The lerp starts from the current position, so a lift
			// that interrupts a release continues from wherever the book is.
			float t = currentTime / 0.1f;
			if (t >= 1.0f) {
				t = 1.0f;
				done = true;
			}
			tModel.position = Vector3.Lerp(startPos, destPos, t);
			currentTime += Time.deltaTime;
			yield return null;
		}
		
	}
	
	public void releaseLift() {
		StopAllCoroutines();
		StartCoroutine(doReleaseLift());
		txtTitle.setText(BookMgr.defaultText);
		
	}
	
	IEnumerator doReleaseLift() {
		
		currentTime = 0.0f;
		
		bool done = false;
		
		Vector3 startPos = tModel.position;
		Vector3 destPos = posClosed;
		while (!done) {
			float t = currentTime / 0.1f;
			if (t >= 1.0f) {
				t = 1.0f;
				done = true;
			}
			tModel.position = Vector3.Lerp(startPos, destPos, t);
			currentTime += Time.deltaTime;
			yield return null;
		}
	}
	
	public void open() {
		open(0, animTimeOpen);
	}
	
	/// <summary>
	/// Only the open clip is played, so opening at page 3 just sets currentPage and lets the
	/// content update show page 3's picture. SwipePage is pointed at this book.
	/// </summary>
	public void open(int page, float animTimeMove) {
		currentPage = page;
		SwipePage.setBook(this);
		
		StopAllCoroutines();
		StartCoroutine(doOpenAnimation(animTimeMove));
	}
	
	//
	// page navigation
	//
	public bool nextPage() {
		if (canPageNext()){
			// The counter is incremented before the clip is chosen: going from page 1 to page 2
			// plays "page2" forward.
			currentPage++;
			playAnimForward(objBookModel, getAnimForPage(currentPage));
			updatePageContents(1.0f);
			return true;
		}
		
		return false;
	}
	
	public bool previousPage() {
		if (canPagePrevious()) {
			// The clip is chosen before the counter is decremented: going from page 2 to page 1
			// plays "page2" reversed.
			playAnimBackward(objBookModel, getAnimForPage(currentPage));
			currentPage--;
			updatePageContents(1.0f);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// With numPages 1, neither next nor previous is allowed.
	/// </summary>
	protected virtual bool canPageNext() {
		if (currentPage < numPages-1) {
			return true;
		}
		
		return false;
	}
	
	protected virtual bool canPagePrevious() {
		if (currentPage > 0) {
			return true;
		}
		
		return false;
	}
	
	//
	// icon updates
	//
	public virtual void updatePageContents(float updateDelay) {
		
		StartCoroutine(updateContents(updateDelay));
		
	}
	
	/// <summary>
	/// The page index is read only after the wait, so two quick turns start two coroutines that
	/// both end on the newest page.
	/// </summary>
	IEnumerator updateContents(float updateDelay) {
		SimpleGUI.instance.hideElementsWithTag("GuiBookContents");
		
		yield return new WaitForSeconds(updateDelay);
		
		picture.mat.mainTexture = texPagePictures[currentPage];
		
		SimpleGUI.instance.showElementsWithTag("GuiBookContents");
	}
	
	//
	// animation coroutines
	//
	public void playAnimForward(GameObject model, string animName) {
		// The speed and start time are set before CrossFade, so the clip plays from its beginning;
		// the backward version plays from the end at speed -1.
		model.animation[animName].speed = 1.0f;
		model.animation[animName].normalizedTime = 0.0f;
		model.animation.CrossFade(animName);
	}
	
	public void playAnimBackward(GameObject model, string animName) {
		model.animation[animName].speed = -1.0f;
		model.animation[animName].normalizedTime = 1.0f;
		model.animation.CrossFade(animName);
	}
	
	IEnumerator doOpenAnimation(float moveTime) {
		
		SimpleGUI.instance.hideAllElements();

		currentTime = 0.0f;
		
		Vector3 startPos = tModel.position;
		Quaternion startRot = tModel.rotation;
		
		
		GameObject objOpen = GameObject.Find(OBJ_BOOK_OPEN);
		Vector3 destPos = objOpen.transform.position;
		Quaternion destRot = objOpen.transform.rotation;
		
		
		// play sound
		audio.Play();
		
		yield return null;
		
		// play animation
		playAnimForward(objBookModel, ANIM_OPEN);
		playAnimForward(objBookCover, ANIM_OPEN);
		
		createDust();
		
		AnimateTransform.startAnimation(GameObject.Find("ViewBookAnimate"));
		
		// The call is virtual, so a subclass's content update runs here.
		updatePageContents(1.3f);
		
		SwipePage.setPageSwipeEnabled(true);
	}
	
	public void close() {
		
		// Swiping is disabled before anything else, so page turns cannot start during the close.
		SwipePage.setPageSwipeEnabled(false);
		
		StopAllCoroutines();
		StartCoroutine(doCloseAnimation());
	}
	
	IEnumerator doCloseAnimation() {
		
		SimpleGUI.instance.hideAllElements();
		
		// Each page from currentPage down to 1 is rewound using two frames: the clip is played
		// reversed, then on the next frame it is snapped to its start. For example, from page 2
		// this rewinds "page2", then "page1", then the open clip.
		int i = currentPage;
		while(i > 0) {
			playAnimBackward(objBookModel, getAnimForPage(i));
			yield return null;
			
			objBookModel.animation[getAnimForPage(i)].normalizedTime = 0.0f;
			yield return null;
			
			i--;
		}

		playAnimBackward(objBookModel, ANIM_OPEN);
		
		// Waits for the pages to close before reversing the cover.
		yield return new WaitForSeconds(1.0f);
		
		playAnimBackward(objBookCover, ANIM_OPEN);
		AnimateTransform.startAnimation(GameObject.Find("ViewRoomAnimate"));
		
		
		currentTime = 0.0f;
		
		bool done = false;
		
		Vector3 startPos = tModel.position;
		Quaternion startRot = tModel.rotation;
		while (!done) {
			// Position and rotation return together to the resting pose over animTimeClose
			// seconds.
			float t = currentTime / animTimeClose;
			if (t >= 1.0f) {
				t = 1.0f;
				done = true;
			}
			tModel.position = Vector3.Lerp(startPos, posClosed, t);
			tModel.rotation = Quaternion.Slerp(startRot, rotClosed, t);
			currentTime += Time.deltaTime;
			yield return null;
		}
		
		yield return new WaitForSeconds(1.0f);
		
		SimpleGUI.instance.showOnlyElementsWithTag("GuiBookWaiting");
	}
}
