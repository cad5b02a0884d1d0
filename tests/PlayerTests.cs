/*
 * Tests what player contact triggers in GamePlay, all through "touch" and "leave" commands and
 * printed sound and animation lines. The cases are getting caught by Baldi, picking up rewards,
 * detention with its locked door and countdown, and doors opening and closing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void BaldiCatchesThePlayerOnlyOnceGameoverCheckIsSet()
	{
		UIScript ui = Book(1);
		// Without GameoverCheck, touching Baldi does nothing.
		Do("touch baldi");
		Assert.False(ui.dia_failed.activeSelf);
		Assert.Equal(0, Count("Game Over"));

		GameManager.Instance.GameoverCheck = true;
		// Two touches still play Gameover only once.
		Do("touch baldi", "touch baldi");
		Assert.True(ui.dia_failed.activeSelf);
		// Exactly one of the failed dialog's children 1 to 4 is shown.
		Assert.Contains(ActiveChildren(ui.dia_failed).Single(), new[] { 1, 2, 3, 4 });
		Assert.Equal(1, Count("sound: Gameover"));
		Assert.Equal(0, GameManager.Instance.bookcount);
	}

	[Theory]
	[InlineData("coin", 0)]
	[InlineData("choco", 1)]
	[InlineData("soda", 2)]
	public void RewardsShowTheirItem(string tag, int item)
	{
		Do("play", "touch " + tag);
		UIScript ui = Object.FindObjectOfType<UIScript>();
		Assert.Equal(new[] { item }, ActiveChildren(ui.items));
		Assert.Null(GameObject.FindGameObjectWithTag(tag));
		// A coin leaves the Price audio disabled, while choco and soda enable it.
		Assert.Equal(tag != "coin", GameObject.Find("Price").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void TheFirstDetentionLocksTheDoorFor15Seconds()
	{
		// Touching Deten brings the principal to PrinciplePosition, and touching Prin then puts
		// the player at DPPosition.
		Do("play", "touch Deten");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		Transform level = ui.CurrentBookTask.transform;
		Assert.Equal(1, Count("sound: norunning"));
		Assert.True(ui.Principle.activeSelf);
		Near(level.Find("PrinciplePosition").position, ui.Principle.transform.position);

		Do("touch Prin");
		Assert.Equal(1, Count("sound: DFU"));
		Near(level.Find("DPPosition").position, level.GetChild(1).position);
		Assert.True(ui.DetenScreen.activeSelf && ui.DetenPrinciple.activeSelf);
		Assert.Equal("15", ui.DedectionTimeText.text);
		Assert.False(ui.DedectionDoor.GetComponent<BoxCollider>().isTrigger);
		// Timeline: the principal panel is gone by 5 s, the door is still solid at 13.4 s, and it
		// is a trigger again by 14.9 s.
		Do("wait 5");
		Assert.False(ui.DetenPrinciple.activeSelf);
		Do("wait 8.4");
		Assert.False(ui.DedectionDoor.GetComponent<BoxCollider>().isTrigger);
		Do("wait 1.5");
		Assert.True(ui.DedectionDoor.GetComponent<BoxCollider>().isTrigger);
		Assert.False(ui.DetenScreen.activeSelf);
	}

	[Fact]
	public void ALaterDetentionInTheSameBookCountsFrom30AndReleasesTheDoor()
	{
		// The first detention is served by waiting 15 s. Calling DetentionTriggers then allows a
		// second one in the same book, which counts from 30.
		Do("play", "touch Prin", "wait 15");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		ui.DetentionTriggers();
		Do("touch Prin");
		Assert.Equal("30", ui.DedectionTimeText.text);
		Assert.False(ui.DedectionDoor.GetComponent<BoxCollider>().isTrigger);
		Do("wait 2");
		// The secD sound has played within the first two seconds of the second detention.
		Assert.Equal(1, Count("sound: secD"));
		Do("wait 28");
		Assert.True(ui.DedectionDoor.GetComponent<BoxCollider>().isTrigger);
		Assert.False(ui.DetenScreen.activeSelf);
	}

	[Fact]
	public void DoorsOpenAndClose()
	{
		// Entering and then leaving the door collider must print the open sound and animation
		// before the close ones.
		Do("play", "touch door", "leave DoorCollider");
		Assert.Equal(new[] { "sound: DoorOpen", "animation: Door dooropen", "sound: DoorClose", "animation: Door doorclose" },
			Lines.Where(l => l.StartsWith("sound: Door") || l.StartsWith("animation: Door")));
	}
}
