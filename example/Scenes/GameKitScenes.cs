// The GameKit plug-in's two demo scenes (003_part): the GUI manager scene and the raw-send scene with its test object.
using UnityEngine;

namespace Example
{
	public static class GameKitScenes
	{
		public const string Test = "GameKitTestScene", RawSend = "GameKitRawSendTestScene";

		public static void Register()
		{
			EngineHost.RegisterScene(Test, () =>
			{
				SceneKit.MainCamera(null);
				SceneKit.Obj("GameKitGUIManager").AddComponent<GameKitGUIManager>();
			});
			EngineHost.RegisterScene(RawSend, () =>
			{
				SceneKit.MainCamera(null);
				SceneKit.Obj("GameKitRawSendGUIManager").AddComponent<GameKitRawSendGUIManager>();
				SceneKit.Obj("TestObject").AddComponent<GameKitTestObject>();
			});
		}
	}
}
