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
			BookMgrTaleConclusion book = MainMenuBook.Book<BookMgrTaleConclusion>("EpilogueBook", 1, tag);
			book.taleId = MainMenuBook.Tale;
			book.textureEpilogue = new Texture2D(0, 0);

			book.btnEndTale = SceneKit.Element<SimplePushButton>(null, "BtnEndTale", "The End", 0.5f, 0.9f, tag);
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

			MainMenuBook.Swipe(cam);
		}
	}
}
