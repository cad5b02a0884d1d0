using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyManagerTests
{
	[Fact]
	public void ShowsSuccessOnceAndStopsTimeWhenNoTaggedObjectIsLeft()
	{
		UIScript ui = null;
		GameObject enemy = null;
		EngineHost.Register("EnemyManager test", () =>
		{
			ui = new GameObject("GamePlay") { tag = "GamePlay" }.AddComponent<UIScript>();
			ui.enabled = false;
			ui.btn_pause = new GameObject("btn_pause");
			ui.dia_success = new GameObject("dia_success");
			ui.dia_success.SetActive(false);
			enemy = new GameObject("Enemy") { tag = "Enemy" };
			new GameObject("EnemyManager").AddComponent<EnemyManager>().whatTag = "Enemy";
		});
		Time.timeScale = 1;
		Application.LoadLevel("EnemyManager test");
		Frames(2);
		Assert.False(ui.dia_success.activeSelf);

		Object.Destroy(enemy);
		Frames(1);
		Assert.True(ui.dia_success.activeSelf);
		Assert.False(ui.btn_pause.activeSelf);
		Assert.Equal(0, Time.timeScale);

		Time.timeScale = 1;
		ui.dia_success.SetActive(false);
		Frames(2);
		Assert.False(ui.dia_success.activeSelf);
	}

	static void Frames(float seconds)
	{
		for (int i = 0; i < seconds * 10; i++)
			EngineHost.RunFrame(0.1f);
	}
}
