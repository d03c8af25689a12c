// The main menu's tale book: BookMgrTale with the book model and cover and their clips, the page GUI (pictures,
// texts, Begin and Close), PageSwipe, the open position and the two camera views, and the open button shown with
// "GuiBookWaiting".
using UnityEngine;

namespace Example
{
	public static class MainMenuBook
	{
		public const string Tale = "The Dark Lord of Darkness";
		const int Pages = 7;

		/// Called at the end of MainMenuScene.Build (the camera and the GuiBookWaiting group are there).
		public static void Build()
		{
			string tag = BookMgrTale.TAG_TALE_CONTENTS;
			BookMgrTale book = Book<BookMgrTale>("TaleBook", Pages, tag);
			book.taleId = Tale;
			book.texPageTitles = new Texture[Pages];
			for (int i = 0; i < Pages; i++) book.texPageTitles[i] = new Texture2D(0, 0);
			book.txtChapterTitle = SceneKit.Text(null, "TxtChapterTitle", "", 0.5f, 0.22f, tag, false);
			book.txtChapter = SceneKit.Text(null, "TxtChapter", "", 0.5f, 0.72f, tag, false);
			// Begin is top-level: BookMgrTale hides it on a locked page, and only showing the tag shows it again.
			book.btnBeginChapter = SceneKit.Element<SimplePushButton>(null, "BtnBeginChapter", "Begin", 0.3f, 0.9f, tag);
			book.btnBeginChapter.gameObject.AddComponent<BtnBeginChapter>().prefabFadeToBlack = EngineHost.Prefab(() => new GameObject("FadeToBlack"));
			SceneKit.Element<SimplePushButton>(null, "BtnCloseBook", "Close", 0.7f, 0.9f, tag).gameObject.AddComponent<BtnCloseBook>();

			Swipe(GameObject.Find("Main Camera").transform);

			SimpleGUIContainer waiting = GameObject.Find("GuiBookWaiting").GetComponent<SimpleGUIContainer>();
			SceneKit.Button(waiting, "BtnOpenBook", "Open the book", null, 0f, 0.2f).gameObject.AddComponent<BtnOpenBook>().bookMgr = book;
		}

		/// A book on an object with an AudioSource: the model with its open and page clips, the cover, the magic dust,
		/// blank page pictures, and the title and picture quads of the page GUI.
		public static T Book<T>(string name, int pages, string tag) where T : BookMgr
		{
			T book = SceneKit.Obj(name).AddComponent<T>();
			book.gameObject.AddComponent<AudioSource>();
			book.objBookModel = SceneKit.Obj("BookModel");
			Animation model = book.objBookModel.AddComponent<Animation>();
			model.AddClip(new AnimationClip(BookMgr.ANIM_OPEN, 1f), BookMgr.ANIM_OPEN);
			for (int i = 1; i < pages; i++) model.AddClip(new AnimationClip("page" + i, 1f), "page" + i);
			book.objBookCover = SceneKit.Obj("BookCover", book.objBookModel.transform);
			book.objBookCover.AddComponent<Animation>().AddClip(new AnimationClip(BookMgr.ANIM_OPEN, 1f), BookMgr.ANIM_OPEN);
			book.prefabMagicDust = EngineHost.Prefab(() => new GameObject("MagicDust", typeof(ParticleEmitter)));
			book.texPagePictures = new Texture2D[pages];
			for (int i = 0; i < pages; i++) book.texPagePictures[i] = new Texture2D(0, 0);
			Quad("BookTitlePicture", tag, 0.5f, 0.1f, new Vector2(0.4f, 0.1f));
			Quad("BookPicture", tag, 0.5f, 0.45f, new Vector2(0.4f, 0.4f));
			return book;
		}

		/// The page swipe, the book's open position and the camera moves to the book and back to the room.
		public static void Swipe(Transform cam)
		{
			SwipePage swipe = SceneKit.Obj("PageSwipe").AddComponent<SwipePage>();
			swipe.gameObject.AddComponent<AudioSource>();
			swipe.isEnabled = false;
			SceneKit.Obj(BookMgr.OBJ_BOOK_OPEN).transform.position = new Vector3(0f, 0.5f, -1f);
			View("ViewBookAnimate", cam, new Vector3(0f, 2f, -3f));
			View("ViewRoomAnimate", cam, cam.position);
		}

		static void Quad(string name, string tag, float x, float y, Vector2 size)
		{
			SimpleQuad q = SceneKit.Obj(name, null, tag).AddComponent<SimpleQuad>();
			q.relPos = new Vector2(x, y);
			q.size = size;
			q.sizeIsScreenRel = true;
			q.mat = SceneKit.Blank(name);
			q.isEnabled = false;
		}

		/// A camera move (AnimateTransform) to a view point.
		static void View(string name, Transform cam, Vector3 at)
		{
			AnimateTransform anim = SceneKit.Obj(name).AddComponent<AnimateTransform>();
			anim.time = 1f;
			anim.tAnimate = cam;
			anim.tDest = SceneKit.Obj(name + "Point", anim.transform).transform;
			anim.tDest.position = at;
		}
	}
}
