/*
 * Adds single components to bare GameObjects and checks their timed effects by waiting.
 * EnemyManager shows the success dialog once no object carries its tag. CameraFacing turns an
 * object with the main camera each frame. destroyONTime removes its object after the set time.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : GameTest
{
	[Fact]
	public void EnemyManagerShowsSuccessOnceAndStopsTimeWhenNoTaggedObjectIsLeft()
	{
		Do("play");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		// While one object still carries the watched tag, the success dialog stays hidden.
		new GameObject("EnemyManager").AddComponent<EnemyManager>().whatTag = "Enemy";
		Do("wait 2");
		Assert.False(ui.dia_success.activeSelf);

		Object.Destroy(enemy);
		Do("wait 1");
		Assert.True(ui.dia_success.activeSelf);
		Assert.False(ui.btn_pause.activeSelf);
		// Success also hides the pause button and stops time.
		Assert.Equal(0, Time.timeScale);

		Time.timeScale = 1;
		ui.dia_success.SetActive(false);
		// After the dialog is closed and time restored, it does not reappear, so success fires
		// only once.
		Do("wait 2");
		Assert.False(ui.dia_success.activeSelf);
	}

	[Fact]
	public void CameraFacingTurnsEachFrameWithTheCamera()
	{
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.LookAt(new Vector3(1, 0, 1), Vector3.up);
		Transform billboard = new GameObject("Billboard").AddComponent<CameraFacing>().transform;
		Do("wait 0.1");
		// The camera looks toward (1,0,1), and the billboard's forward points the opposite way,
		// (-0.7071,0,-0.7071). After the camera turns to look back, the billboard faces world
		// forward.
		Near(new Vector3(-0.7071f, 0, -0.7071f), billboard.forward);
		camera.transform.LookAt(Vector3.back, Vector3.up);
		Do("wait 0.1");
		Near(Vector3.forward, billboard.forward);
	}

	[Fact]
	public void DestroyObjectRemovesTheObjectAfterItsTime()
	{
		destroyONTime timed = new GameObject("Timed").AddComponent<destroyONTime>();
		// With a time of 2 s, the object still exists at 1.9 s and is gone by 2.1 s.
		timed.Time = 2;
		timed.DestroyObject();
		Do("wait 1.9");
		Assert.NotNull(GameObject.Find("Timed"));
		Do("wait 0.2");
		Assert.Null(GameObject.Find("Timed"));
	}
}
