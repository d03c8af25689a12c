// "Conclusion": the room with the three heroes and the epilogue book (BookMgrTaleConclusion) with its one page, End
// Tale (BtnEndTale), the page swipe, the open position and the two camera views.
using UnityEngine;

namespace Example
{
	public static class ConclusionScene
	{
		public const string Name = "Conclusion";

		public static void Register() { EngineHost.RegisterScene(Name, Build); }

		static void Build()
		{
			Transform cam = SceneKit.MainCamera(null).transform;
			SceneKit.Obj("SimpleGUI").AddComponent<SimpleGUI>();
			MenuOptions.Music();
			string tag = BookMgrTaleConclusion.TAG_TALE_CONTENTS;
			BookMgrTaleConclusion book = SceneKit.Obj("EpilogueBook").AddComponent<BookMgrTaleConclusion>();
			book.gameObject.AddComponent<AudioSource>();
			book.taleId = MainMenuBook.Tale;
			book.objBookModel = SceneKit.Obj("BookModel");
			book.objBookModel.AddComponent<Animation>().AddClip(new AnimationClip(BookMgr.ANIM_OPEN, 1f), BookMgr.ANIM_OPEN);
			book.objBookCover = SceneKit.Obj("BookCover", book.objBookModel.transform);
			book.objBookCover.AddComponent<Animation>().AddClip(new AnimationClip(BookMgr.ANIM_OPEN, 1f), BookMgr.ANIM_OPEN);
			book.prefabMagicDust = EngineHost.Prefab(() => new GameObject("MagicDust", typeof(ParticleEmitter)));
			book.texPagePictures = new[] { new Texture2D(0, 0) };
			book.textureEpilogue = new Texture2D(0, 0);
			MainMenuBook.Quad("BookTitlePicture", tag, 0.5f, 0.1f, new Vector2(0.4f, 0.1f));
			MainMenuBook.Quad("BookPicture", tag, 0.5f, 0.45f, new Vector2(0.4f, 0.4f));

			book.btnEndTale = ShopScene.TopButton("BtnEndTale", "The End", tag, 0.5f, 0.9f);
			BtnEndTale end = book.btnEndTale.gameObject.AddComponent<BtnEndTale>();
			end.bookMgr = book;
			end.prefabFadeToBlack = EngineHost.Prefab(() => new GameObject("FadeToBlack"));
			string[] heroes = { "Warrior", "Archer", "Wizard" };
			end.objCharacters = new GameObject[heroes.Length];
			for (int i = 0; i < heroes.Length; i++)
			{
				GameObject hero = SceneKit.Obj(heroes[i]);
				hero.transform.position = new Vector3(-1.5f + 1.5f * i, 0f, 2f);
				hero.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				hero.AddComponent<Animation>().AddClip(new AnimationClip("stand", 1f), "stand");
				end.objCharacters[i] = hero;
			}

			SwipePage swipe = SceneKit.Obj("PageSwipe").AddComponent<SwipePage>();
			swipe.gameObject.AddComponent<AudioSource>();
			swipe.isEnabled = false;
			SceneKit.Obj(BookMgr.OBJ_BOOK_OPEN).transform.position = new Vector3(0f, 0.5f, -1f);
			MainMenuBook.View("ViewBookAnimate", cam, new Vector3(0f, 2f, -3f));
			MainMenuBook.View("ViewRoomAnimate", cam, cam.position);
		}
	}
}
