using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void Boot_keeps_the_first_AppManager_loads_saves_and_unlocks_buttons()
	{
		Boot(stages: "1111111111");
		Assert.NotNull(Get<AudioSource>(Audio, "BGMsource"));
		Assert.All(Get<AudioSource[]>(Audio, "SEsource"), Assert.NotNull);
		Assert.True(Data.GameOneClear);
		Assert.True(AppMainManager.MsGameButtonFlg());

		Engine.AddScene("SceneTop", () => NewAppManager());
		AppMainManager.MsGameButtonFlg(false);
		Engine.LoadScene("SceneTop");
		Engine.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("AppManager"));
		Assert.True(App);
		Assert.True(AppMainManager.MsGameButtonFlg());
	}
}
