/*
 * Tests Baldi's movement in the GamePlay scene by loading a book or playing from the menu,
 * advancing time with "wait" commands, and measuring the level's child 0 (Baldi) against child 1
 * (the player). The three cases cover walking toward the player, pause and resume, and the
 * ForwardStep coroutine restoring his orientation.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BaldiTests : GameTest
{
	[Fact]
	public void BaldiWalksTowardThePlayer()
	{
		UIScript ui = Book(2);
		float before = BaldiToPlayer(ui);
		Do("wait 1");
		// Over one waited second the distance is expected to shrink by exactly 3.5, to three
		// decimal places; for example, 10 becomes 6.5.
		Assert.Equal(before - 3.5f, BaldiToPlayer(ui), 3);
	}

	[Fact]
	public void PauseStopsBaldiAndResumeRestartsHim()
	{
		UIScript ui = Book(2);
		GameObject baldi = ui.CurrentBookTask.transform.GetChild(0).gameObject;
		Do("pause");
		Assert.True(ui.dia_pause.activeSelf);
		// Fails if either the NavMeshAgent or the baldiMove script is still enabled while paused.
		Assert.False(baldi.GetComponent<NavMeshAgent>().enabled || baldi.GetComponent<baldiMove>().enabled);
		float paused = BaldiToPlayer(ui);
		Do("wait 1");
		// Exact equality, so Baldi must not move at all while paused.
		Assert.Equal(paused, BaldiToPlayer(ui));
		Do("resume", "wait 1");
		Assert.False(ui.dia_pause.activeSelf);
		Assert.True(BaldiToPlayer(ui) < paused);
	}

	[Fact]
	public void ForwardStepSetsBaldisForwardAfterTwoSeconds()
	{
		Do("play");
		Transform baldi = Object.FindObjectOfType<UIScript>().CurrentBookTask.transform.GetChild(0);
		// Tilts Baldi's up vector to world right so the test can see ForwardStep restore it.
		baldi.LookAt(baldi.position + Vector3.forward, Vector3.right);
		baldiMove move = baldi.GetComponent<baldiMove>();
		move.StartCoroutine(move.ForwardStep());
		// At 1.9 s the tilt must still hold, and by 2.1 s up must be world up with forward
		// unchanged.
		Do("wait 1.9");
		Near(Vector3.right, baldi.rotation * Vector3.up);
		Do("wait 0.2");
		Near(Vector3.up, baldi.rotation * Vector3.up);
		Near(Vector3.forward, baldi.forward);
	}
}
