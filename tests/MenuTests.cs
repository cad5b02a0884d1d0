/*
 * Checks the main menu at start-up and its two actions. The camera-sensitivity slider saves its
 * value to PlayerPrefs and prints it. Play clears the run's counters and loads GamePlay.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
	[Fact]
	public void OpensWithTheSliderAtOneAndTheBannerShown()
	{
		Assert.Equal(1, Object.FindObjectOfType<MainMenu>().CamSlider.value);
		Assert.Equal(1, Count("ad: banner admob-banner-id shown"));
	}

	[Fact]
	public void SliderSavesAndPrintsTheCameraSensitivity()
	{
		Do("slider 0.25");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("CamValue"));
		Assert.Contains("0.25", Lines);
	}

	[Fact]
	public void PlayResetsTheRunAndLoadsGamePlay()
	{
		GameManager.Instance.bookcount = 5;
		GameManager.Instance.GameoverCheck = true;
		Do("play");
		Assert.Equal(0, GameManager.Instance.bookcount);
		Assert.False(GameManager.Instance.GameoverCheck);
		// GamePlay is expected at build index 2.
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Object.FindObjectOfType<UIScript>());
	}
}
