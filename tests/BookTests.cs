/*
 * Tests how the GamePlay scene sets up each book and runs its three-problem quiz, driven through
 * GameTest's commands and its printed lines. Setup tests load a book through Book() and check
 * which level is active, where Baldi stands and whether the chase has started. Quiz tests touch
 * the book, read each drawn answer back from the last "Answer = " line, and answer right or wrong,
 * then check marks, faces, sounds and the reload to the next book.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BookTests : GameTest
{
	[Fact]
	public void BookZeroIsSetUpCalmWithTheWelcome()
	{
		Do("play");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		// Only level 0 of BookLevels is active for book zero.
		Assert.Equal(new[] { 0 }, ActiveChildren(ui.BookLevels));
		Assert.Equal(1, Count("sound: WelcomeSound"));
		Assert.Equal("0", ui.CollectedBooks.text);
		// Baldi does not chase in book zero.
		Assert.False(ui.CurrentBookTask.transform.GetChild(0).GetComponent<baldiMove>().FollowPlayer);
	}

	/// <summary>
	/// Columns are book, lastAnswerWrong, baldiMarker, playerMoved and chase. For book 1 with a
	/// right last answer, Baldi sits on marker 3, does not chase, child 4 stays active and Price
	/// plays once. For book 1 with a wrong last answer, Baldi moves to marker 2 and chases. From
	/// book 4, the chase starts and the player is moved whatever the last answer was.
	/// </summary>
	[Theory]
	[InlineData(1, false, 3, false, false)]
	[InlineData(1, true, 2, false, true)]
	[InlineData(4, false, 2, true, true)]
	[InlineData(4, true, 2, true, true)]
	public void LaterBooksPlaceBaldiAndStartTheChaseByTheLastAnswer(int book, bool lastAnswerWrong, int baldiMarker, bool playerMoved, bool chase)
	{
		UIScript ui = Book(book, lastAnswerWrong);
		Transform level = ui.CurrentBookTask.transform;
		Assert.Equal(new[] { book }, ActiveChildren(ui.BookLevels));
		Assert.Equal(book.ToString(), ui.CollectedBooks.text);
		// Baldi only needs to be within 0.4 units of the marker, not exactly on it.
		Assert.True(Distance(level.GetChild(baldiMarker).position, level.GetChild(0).position) < 0.4f);
		// The player counts as moved when child 1 sits exactly on child 3.
		Assert.Equal(playerMoved, Distance(level.GetChild(3).position, level.GetChild(1).position) == 0);
		Assert.Equal(chase, level.GetChild(0).GetComponent<baldiMove>().FollowPlayer);
		Assert.Equal(!chase, level.GetChild(4).gameObject.activeSelf);
		Assert.Equal(chase ? 0 : 1, Count("sound: Price"));
		Assert.Equal(lastAnswerWrong ? 1 : 0, Count("baldi Position Changed"));
		Assert.Equal(chase, GameManager.Instance.GameoverCheck);
		// The scene clears BaldiAnswerWrong once it has acted on it.
		Assert.False(GameManager.Instance.BaldiAnswerWrong);
	}

	[Fact]
	public void TouchingTheBookOpensTheQuiz()
	{
		Do("play", "touch book");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		Assert.True(ui.ProblemPanel.activeSelf);
		Assert.True(ui.baldiTalk.activeSelf);
		Assert.Single(ActiveChildren(ui.Problems));
		Assert.Equal(1, Count("Answer = "));
		Assert.False(ui.Principle.activeSelf);
		// The touched book is removed, so the tag lookup finds nothing.
		Assert.Null(GameObject.FindGameObjectWithTag("book"));
	}

	/// <summary>
	/// Problems are written as digit, sign, digit. Division truncates, so 7/2 gives 3, and 2-7
	/// gives -5.
	/// </summary>
	[Theory]
	[InlineData("7+2", "9")]
	[InlineData("2-7", "-5")]
	[InlineData("7/2", "3")]
	[InlineData("7*2", "14")]
	public void ProblemsAnswerDigitSignDigit(string problem, string answer)
	{
		Do("play");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		// Overwrites the text of every Problems child from index 1 on, so whichever one is drawn
		// shows the given problem.
		for (int i = 1; i < ui.Problems.transform.childCount; i++)
			ui.Problems.transform.GetChild(i).GetComponent<Text>().text = problem;
		Do("touch book");
		Assert.Equal(answer, Answer());
	}

	[Fact]
	public void AnswersAreMarkedAndTheNextBookLoads()
	{
		Do("play", "touch book");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		// A right first answer shows check mark 0 and plays BaldiRightAnswer.
		Do("answer " + Answer());
		Assert.Equal(new[] { 0 }, ActiveChildren(ui.CheckMarks));
		Assert.Equal(1, Count("sound: BaldiRightAnswer"));
		// "x" never matches a numeric answer, so the second problem is marked wrong, Baldi turns
		// angry, and both flags are set.
		Do("answer x");
		Assert.Equal(new[] { 1 }, ActiveChildren(ui.WrongCheckMarks));
		Assert.True(ui.baldiAngry.activeSelf);
		Assert.True(GameManager.Instance.BaldiAnswerWrong && GameManager.Instance.GameoverCheck);
		// One "Answer = " line is printed for each problem drawn, so three lines mean the third
		// problem is up.
		Assert.Equal(3, Count("Answer = "));
		Do("answer " + Answer(), "wait 1.3");
		Assert.Equal(new[] { 0, 2 }, ActiveChildren(ui.CheckMarks));
		// At 1.3 s bookcount is still 0, and by 1.5 s the reloaded scene shows one collected book.
		Assert.Equal(0, GameManager.Instance.bookcount);
		Do("wait 0.2");
		Assert.Equal("1", Object.FindObjectOfType<UIScript>().CollectedBooks.text);
	}

	[Fact]
	public void FromBookOneTheThirdProblemCannotBeAnsweredRight()
	{
		UIScript ui = Book(1);
		Do("touch book");
		Do("answer " + Answer());
		Do("answer " + Answer());
		string problem = ui.WrongQuestionText.transform.GetChild(ActiveChildren(ui.WrongQuestionText).Single()).GetComponent<Text>().text;
		// Subtracting '0' turns a digit character into its value, so "3+4" gives 3 and 4. The sum
		// is answered for '+' and the product for any other sign; for "3+4" that is 7, and it must
		// still be marked wrong.
		int first = problem[0] - '0', last = problem[2] - '0';
		Do("answer " + (problem[1] == '+' ? first + last : first * last));
		Assert.Equal(new[] { 2 }, ActiveChildren(ui.WrongCheckMarks));
		// The wrong-answer text shown is child 1 or child 2.
		Assert.Contains(ActiveChildren(ui.WrongAnswersText).Single(), new[] { 1, 2 });
		Do("wait 1.5");
		Assert.Equal("2", Object.FindObjectOfType<UIScript>().CollectedBooks.text);
	}

	[Fact]
	public void AfterTheLastBookTheGameIsCompleteAndANewRunStartsClean()
	{
		UIScript ui = Book(6);
		// Answering "0" to all three problems of book 6 still ends the game with the success
		// dialog after the wait.
		Do("touch book", "answer 0", "answer 0", "answer 0", "wait 1.5");
		Assert.True(ui.dia_success.activeSelf);
		Assert.Equal(1, Count("sound: GameComp"));
		Assert.Equal(0, GameManager.Instance.bookcount);
		// The new run must begin at book zero with no leftover state: all three right answers get
		// check marks, and no reposition is printed.
		Do("menu", "play", "touch book");
		for (int i = 0; i < 3; i++)
			Do("answer " + Answer());
		Assert.Equal(new[] { 0, 1, 2 }, ActiveChildren(Object.FindObjectOfType<UIScript>().CheckMarks));
		Do("wait 1.5");
		Assert.Equal(0, Count("baldi Position Changed"));
	}

	[Fact]
	public void FacesShowOneAtATimeAndTheResetClosesThePanel()
	{
		Do("play", "touch book");
		UIScript ui = Object.FindObjectOfType<UIScript>();
		Do("answer " + Answer());
		Do("answer x");
		// The reset clears both rows of marks and hides the panel.
		ui.resetProblemPanelSettings();
		Assert.Empty(ActiveChildren(ui.CheckMarks).Concat(ActiveChildren(ui.WrongCheckMarks)));
		Assert.False(ui.ProblemPanel.activeSelf);

		GameObject[] faces = { ui.baldiTalk, ui.baldiNormal, ui.baldiAngry };
		// Each call must show exactly its own face and hide the other two.
		System.Action[] calls = { ui.balditalk, ui.baldinormal, ui.baldiAngryy };
		for (int i = 0; i < 3; i++)
		{
			calls[i]();
			Assert.Equal(new[] { faces[i] }, faces.Where(f => f.activeSelf));
		}
	}
}
