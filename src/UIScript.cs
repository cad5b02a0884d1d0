/*
 * Runs one book of the game scene from state held in GameManager.Instance. Start reads bookcount
 * to turn on the matching child of BookLevels, picks that book's Baldi agent and player, and
 * places them according to the BaldiAnswerWrong flag left by the previous book. problems draws a
 * problem text and computes answer. GetInput then checks three answers in a row, marks each right
 * or wrong, changes Baldi's face and sets the shared flags. After the third answer NextProblemTask
 * advances bookcount and reloads the scene, so Start sets up the next book. Pause, resume and
 * detention, with its DTime_Counter countdown and door, act on the agent and player chosen in
 * Start, so Start must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class UIScript : MonoBehaviour {
    public GameObject items;

    public GameObject CurrentBookTask;

    [Header("Player AI")]
    public GameObject BookLevels;
    /// <summary>
    /// Set in Start from child 0 of the active book level; Dia_Paused and Btn_Resume dereference
    /// it, so it stays null if bookcount was outside 0 to 6 when Start ran.
    /// </summary>
    private GameObject BaldiAgent;
    /// <summary>
    /// Child 1 of the active book level; Start and DetentionSettings move it by setting its
    /// transform position directly.
    /// </summary>
    private GameObject Player;

    public GameObject PlayerPositions;
    public GameObject BaldiPositions;

    [Header("Baldi Wrong Text Expressions")]
    public GameObject WrongAnswersText;
    public GameObject WrongQuestionText;

    [Header("Baldi Mouth Expressions")]
    public GameObject baldiTalk;
    public GameObject baldiNormal;
    public GameObject baldiAngry;

    /// <summary>
    /// Resolved in Start, which adds an AudioSource first if the object has none.
    /// </summary>
    AudioSource source;

    [Header("Game Logics")]
    public GameObject btn_pause;
    public GameObject dia_pause;
    public GameObject dia_success;
    public GameObject dia_failed;
    public Text CollectedBooks;

    [Header("Principle Detention")]
    public GameObject Principle;
    public GameObject DetenPrinciple;
    public GameObject DetenScreen;
    public Text DedectionTimeText;
    /// <summary>
    /// The inspector value only lasts until a detention begins, because DetentionSettings sets it
    /// to 15 or 30 before each countdown.
    /// </summary>
    public float DedectionTime = 15;
    public GameObject DedectionDoor;

    AsyncOperation ao;

    // Use this for initialization
    private void Awake()
    {

    }
    bool stop;
    int ca;
    int currentlevel;

    void Start()
    {
        // Start runs again on each scene reload, so every book begins with the counter at 0 and
        // its first detention uses the shorter 15-second countdown.
        GameManager.Instance.DetentionCounter = 0;

        CollectedBooks.text = GameManager.Instance.bookcount.ToString();

        // Sets normal game speed on each load, so the Invoke delays and WaitForSeconds ticks in
        // this class run at one game second per real second.
        Time.timeScale = 1;

        if (GetComponent<AudioSource>() != null)
        {
            source = GetComponent<AudioSource>();
        }
        else
        {
            // GetComponent right after AddComponent returns the component that was just added, so
            // source is never left null.
            gameObject.AddComponent<AudioSource>();
            source = GetComponent<AudioSource>();
        }

        // The first book starts a new run calm: the last run's wrong answers are cleared, and only
        // a welcome sound plays, with no chase.
        if (GameManager.Instance.bookcount == 0)
        {
            GameManager.Instance.BaldiWrongQuestion = 0;
            GameManager.Instance.BaldiAnswerWrong = false;
            // BookLevels children are indexed by bookcount, so book n activates child n; this
            // chain covers values 0 to 6.
            BookLevels.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(0).gameObject;

            // Inside a book level, child 0 is Baldi's agent and child 1 the player; the later
            // branches also use children 2 to 4 as positions or props.
            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            GameObject.Find("WelcomeSound").gameObject.GetComponent<AudioSource>().Play();
        }

        else if (GameManager.Instance.bookcount == 1)
        {
            BookLevels.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(1).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // A wrong answer in the previous book starts this book with Baldi at child 2 and
            // chasing with the stick animation. The flag is then cleared, so it affects only one
            // load.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                // With no wrong answer, Baldi is parked at child 3 and no chase starts. Child 4 is
                // shown and the Price sound plays; GiveReward later disables that sound for the
                // Coin reward.
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;
                CurrentBookTask.gameObject.transform.GetChild(4).gameObject.SetActive(true);

                GameObject.Find("Price").gameObject.GetComponent<AudioSource>().Play();
            }

        }

        else if (GameManager.Instance.bookcount == 2)
        {
            // From book 2 on, Start clears BaldiWrongQuestion so the book's first problem comes
            // from the normal Problems pool. Book 1 relies on GetInput having left it at 0 during
            // book 0.
            GameManager.Instance.BaldiWrongQuestion = 0;


            BookLevels.gameObject.transform.GetChild(2).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(2).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // In books 2 to 6 both branches place Baldi at child 2 and the player at child 3 and
            // start the chase. The only difference is that the no-wrong-answer branch also sets
            // GameoverCheck.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;
                // GameoverCheck is set here even though no answer was wrong, so from book 2 on
                // every book starts with it true.
                GameManager.Instance.GameoverCheck = true;

            }

        }

        else if (GameManager.Instance.bookcount == 3)
        {
            GameManager.Instance.BaldiWrongQuestion = 0;

            BookLevels.gameObject.transform.GetChild(3).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(3).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // Book 3 uses the same layout and chase as book 2, taken from BookLevels child 3.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;
                GameManager.Instance.GameoverCheck = true;

            }
        }

        else if (GameManager.Instance.bookcount == 4)
        {
            GameManager.Instance.BaldiWrongQuestion = 0;

            BookLevels.gameObject.transform.GetChild(4).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(4).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // Book 4 repeats the book 2 setup on BookLevels child 4.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;
                GameManager.Instance.GameoverCheck = true;

            }
        }
        else if (GameManager.Instance.bookcount == 5)
        {
            GameManager.Instance.BaldiWrongQuestion = 0;

            BookLevels.gameObject.transform.GetChild(5).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(5).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // Book 5 repeats the book 2 setup on BookLevels child 5.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;
                GameManager.Instance.GameoverCheck = true;

            }

        }
        else if (GameManager.Instance.bookcount == 6)
        {
            GameManager.Instance.BaldiWrongQuestion = 0;

            BookLevels.gameObject.transform.GetChild(6).gameObject.SetActive(true);
            CurrentBookTask = BookLevels.gameObject.transform.GetChild(6).gameObject;

            BaldiAgent = CurrentBookTask.gameObject.transform.GetChild(0).gameObject;

            Player = CurrentBookTask.gameObject.transform.GetChild(1).gameObject;

            // Book 6 is the last book; finishing it makes NextProblemTask raise bookcount to 7 and
            // show completion.
            if (GameManager.Instance.BaldiAnswerWrong == true)
            {
                print("baldi Position Changed");

                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;

            }
            else
            {
                BaldiAgent.transform.position = CurrentBookTask.gameObject.transform.GetChild(2).gameObject.transform.position;
                Player.transform.position = CurrentBookTask.gameObject.transform.GetChild(3).gameObject.transform.position;

                BaldiAgent.gameObject.GetComponent<baldiMove>().FollowPlayer = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;

                BaldiAgent.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().Play("StickAnimation");

                GameManager.Instance.BaldiAnswerWrong = false;
                GameManager.Instance.GameoverCheck = true;

            }

        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Activates one child of items chosen by the exact, case-sensitive currentReward string: Coin
    /// is child 0, Choco child 1 and Soda child 2. Any other value activates nothing.
    /// </summary>
    public void GiveReward()
    {
        if (GameManager.Instance.currentReward == "Coin")
        {
            items.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            // GameObject.Find only returns active objects, so this line needs an active object
            // named Price in the scene.
            GameObject.Find("Price").gameObject.GetComponent<AudioSource>().enabled = false;
        }
        else if (GameManager.Instance.currentReward == "Choco")
        {
            items.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.currentReward == "Soda")
        {
            items.gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the success dialog and hides the pause button, so the game cannot be paused over the
    /// dialog.
    /// </summary>
    public void Dia_Success()
    {
        btn_pause.SetActive(false);
        dia_success.SetActive(true);

        // levelCleared stops DTime_Counter from scheduling further ticks once the level is won.
        levelCleared = true;

    }


    bool gameOverShown;
    /// <summary>
    /// gameOverShown makes this run only once per scene. Random.Range with int arguments excludes
    /// the upper bound, so one of children 1 to 4 is shown and child 0 never is. Progress is reset
    /// to the first book.
    /// </summary>
    public void Dia_Failed()
    {
        if (gameOverShown == false)
        {
            dia_failed.SetActive(true);
            dia_failed.gameObject.transform.GetChild(Random.Range(1, 5)).gameObject.SetActive(true);
            GameObject.Find("Gameover").gameObject.GetComponent<AudioSource>().Play();

            GameManager.Instance.bookcount = 0;
            gameOverShown = true;
        }
    }

    public void GotoMainMenu()
    {
        // The ad request goes out before the load, and LoadLevel then replaces the current scene
        // with the one named MainMenu.
        AdsManager.instance.ShowAd();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Pausing only disables Baldi's NavMeshAgent and baldiMove and leaves timeScale alone, so
    /// Invoke timers and the DTime_Counter coroutine keep running while the dialog is open.
    /// </summary>
    public void Dia_Paused()
    {
        BaldiAgent.gameObject.GetComponent<NavMeshAgent>().enabled = false;
        BaldiAgent.gameObject.GetComponent<baldiMove>().enabled = false;

        dia_pause.SetActive(true);

    }

    /// <summary>
    /// UI entry point that forwards to Dia_Paused.
    /// </summary>
    public void Btn_Paused()
    {
        Dia_Paused();
    }

    /// <summary>
    /// Undoes Dia_Paused by re-enabling the same two components on the same agent and hiding the
    /// dialog.
    /// </summary>
    public void Btn_Resume()
    {
        BaldiAgent.gameObject.GetComponent<NavMeshAgent>().enabled = true;
        BaldiAgent.gameObject.GetComponent<baldiMove>().enabled = true;

        dia_pause.SetActive(false);
    }

    bool wrongAnswerTextShown;
    /// <summary>
    /// Right-answer voice lines (children 1 to 4) stop for the rest of the scene once
    /// WrongAnswersTextFun has set wrongAnswerTextShown.
    /// </summary>
    public void baldiRightAnsSound()
    {
        if (wrongAnswerTextShown == false)
        {
            // Random.Range(1, 5) gives 1 to 4, so one of children 1 to 4 plays and child 0 never
            // does.
            GameObject.Find("BaldiRightAnswers").gameObject.transform.GetChild(Random.Range(1, 5)).gameObject.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Cleared after every submitted answer, right or wrong, so the next problem starts with an
    /// empty field.
    /// </summary>
    public InputField inputf;

    /// <summary>
    /// Cleared by DetentionSettings and set by DTime_Counter, so the door is released once per
    /// detention.
    /// </summary>
    bool doorReleased;
    bool amTrue;
    /// <summary>
    /// Set only by Dia_Success; once true, DTime_Counter stops scheduling ticks and no longer
    /// releases the door.
    /// </summary>
    bool levelCleared = false;

    /// <summary>
    /// Handles the three problems of a book in turn, using problemIndex 0, 1, 2. The answer is
    /// compared as text with answer.ToString(), so "07" or input with spaces does not count as 7.
    /// Each branch clears the field and hides the current problem before the next one is drawn.
    /// </summary>
    public void GetInput(string InputAnswer)
    {
        if (problemIndex == 0)
        {
            if (InputAnswer == answer.ToString()) //Right Answer
            {
                inputf.text = string.Empty;
                // The check mark child index is read before problemIndex advances, so problems 1
                // to 3 light children 0 to 2.
                CheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                // problemIndex must advance before problems() so the next check mark lines up
                // with the new problem.
                problemIndex++;
                problems();

                baldiRightAnsSound();
            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);
                problemIndex++;
                problems();

                // A wrong answer counts, shows the angry face and sets BaldiAnswerWrong, which
                // makes Start begin the next book with a chase.
                wrongAnswerCount++;
                baldiAngryy();
                GameManager.Instance.BaldiAnswerWrong = true;
                GameManager.Instance.GameoverCheck = true;
            }
        }
        else if (problemIndex == 1)
        {
            if (InputAnswer == answer.ToString()) //Right Answer
            {
                inputf.text = string.Empty;
                CheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);

                problemIndex++;

                // From book 1 on, after the second answer, BaldiWrongQuestion becomes 1, so the
                // third problem comes from WrongQuestionText and not from Problems. In book 0
                // (bookcount 0) it stays 0 and the third problem is a normal one.
                if (GameManager.Instance.bookcount >= 1)
                {
                    GameManager.Instance.BaldiWrongQuestion = 1;
                }

                problems();

                baldiRightAnsSound();

            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);

                problemIndex++;

                if (GameManager.Instance.bookcount >= 1)
                {
                    GameManager.Instance.BaldiWrongQuestion = 1;
                }

                problems();
                wrongAnswerCount++;
                baldiAngryy();
                GameManager.Instance.BaldiAnswerWrong = true;
                GameManager.Instance.GameoverCheck = true;

            }
        }
        else if (problemIndex == 2)
        {
            if (InputAnswer == answer.ToString()) //Right Answer
            {
                inputf.text = string.Empty;
                CheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);

                // The book is over, so no new problem is drawn. problemIndex returns to 0 for the
                // next book.
                problemIndex = 0;

                baldiRightAnsSound();


                // Invoke looks the method up by its name string, so renaming NextProblemTask
                // breaks this call without a compile error. The 1.5-second delay leaves time to
                // show the last mark and sound.
                Invoke("NextProblemTask", 1.5f);
            }
            else
            {
                inputf.text = string.Empty;
                WrongCheckMarks.gameObject.transform.GetChild(problemIndex).gameObject.SetActive(true);
                Problemtext.SetActive(false);

                wrongAnswerCount++;

                problemIndex = 0;

                baldiAngryy();
                // Only a wrong third answer shows the wrong-answer text. That sets
                // wrongAnswerTextShown and silences right-answer sounds for the rest of the scene.
                WrongAnswersTextFun();
                GameManager.Instance.BaldiAnswerWrong = true;
                GameManager.Instance.GameoverCheck = true;

                Invoke("NextProblemTask", 1.5f);
            }

        }

    }

    /// <summary>
    /// Advances to the next book. After book 6, bookcount reaches 7, so the success dialog and
    /// GameComp sound appear in this scene and bookcount resets to 0. Otherwise the current scene
    /// is reloaded so Start builds the next book.
    /// </summary>
    public void NextProblemTask()
    {
        GameManager.Instance.bookcount = GameManager.Instance.bookcount + 1;


        if (GameManager.Instance.bookcount == 7)
        {
            print("GameComplete");
            dia_success.SetActive(true);

            GameObject.Find("GameComp").gameObject.GetComponent<AudioSource>().Play();

            GameManager.Instance.bookcount = 0;
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void WrongAnswersTextFun()
    {
        // Random.Range(1, 3) gives 1 or 2, so one of children 1 and 2 is shown.
        WrongAnswersText.gameObject.transform.GetChild(Random.Range(1, 3)).gameObject.SetActive(true);

        wrongAnswerTextShown = true;

    }


    /// <summary>
    /// Hides every check mark, right and wrong, before hiding the panel itself.
    /// </summary>
    public void resetProblemPanelSettings()
    {
        resetRightCM();
        resetWrongCM();
        ProblemPanel.SetActive(false);
    }

    /// <summary>
    /// Each of the three face methods activates exactly one of baldiTalk, baldiNormal and
    /// baldiAngry and deactivates the other two.
    /// </summary>
    public void balditalk()
    {
        baldiTalk.SetActive(true);
        baldiNormal.SetActive(false);
        baldiAngry.SetActive(false);
    }

    public void baldinormal()
    {
        baldiTalk.SetActive(false);
        baldiNormal.SetActive(true);
        baldiAngry.SetActive(false);
    }

    public void baldiAngryy()
    {
        baldiTalk.SetActive(false);
        baldiNormal.SetActive(false);
        baldiAngry.SetActive(true);
    }

    /// <summary>
    /// On the first book, child 5 of the panel's first child is shown and the face switches to
    /// normal after 4 seconds. Other books show child 4 and leave the face unchanged.
    /// </summary>
    public void baldiSettings()
    {
        if (GameManager.Instance.bookcount == 0)
        {
            ProblemPanel.transform.GetChild(0).gameObject.transform.GetChild(5).gameObject.SetActive(true);
            Invoke("baldinormal", 4);

        }
        else
        {
            ProblemPanel.transform.GetChild(0).gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }

    }


    /// <summary>
    /// Set by problems and compared as text in GetInput against the player's input.
    /// </summary>
    int answer;
    public GameObject ProblemPanel;
    public GameObject ProblemManager;

    public GameObject Problems;
    public GameObject Problemtext;

    public GameObject CheckMarks;
    public GameObject WrongCheckMarks;

    bool GCC;

    int wrongAnswerCount;

    /// <summary>
    /// Runs 0, 1, 2 within a book; GetInput resets it to 0 after the third answer.
    /// </summary>
    int problemIndex;
    /// <summary>
    /// Draws the next problem and sets answer for it. It must run before GetInput checks the input,
    /// because answer keeps its previous value until problems runs.
    /// </summary>
    public void problems()
    {
        if (GameManager.Instance.BaldiWrongQuestion == 0)
        {
            // Random.Range(1, 32) gives 1 to 31, so child 0 of Problems is never drawn, and a
            // problem can repeat within a book.
            int x = Random.Range(1, 32);

            GameObject drawnProblem = Problems.gameObject.transform.GetChild(x).gameObject;
            drawnProblem.gameObject.SetActive(true);

            Problemtext = drawnProblem;

            // The text is read as exactly three characters: digit, operator, digit. For "7*8" this
            // gives 7, "*" and 8, so answer is 56. A multi-digit operand or a non-digit character
            // makes int.Parse throw FormatException.
            int firstDigit = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[0].ToString());
            string sign = (Problemtext.gameObject.GetComponent<Text>().text[1].ToString());
            int lastDigit = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[2].ToString());

            if (sign == "+")
            {
                answer = firstDigit + lastDigit;
            }
            else if (sign == "-")
            {
                // The result can be negative: "3-5" gives -2, and the player must type "-2".
                answer = firstDigit - lastDigit;
            }
            else if (sign == "/")
            {
                // Integer division truncates: "8/3" gives 2, and a divisor of 0 throws
                // DivideByZeroException.
                answer = firstDigit / lastDigit;
            }
            else if (sign == "*")
            {
                answer = firstDigit * lastDigit;
            }

            // An operator other than the four handled leaves answer unchanged from the previous
            // problem.
            print("Answer = " + answer);
        }

        else if (GameManager.Instance.BaldiWrongQuestion == 1)
        {
            // Random.Range(1, 3) picks child 1 or 2 of WrongQuestionText.
            int x = Random.Range(1, 3);

            GameObject drawnProblem = WrongQuestionText.gameObject.transform.GetChild(x).gameObject;
            drawnProblem.gameObject.SetActive(true);

            Problemtext = drawnProblem;

            int firstDigit = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[0].ToString());
            string sign = (Problemtext.gameObject.GetComponent<Text>().text[1].ToString());
            int lastDigit = int.Parse(Problemtext.gameObject.GetComponent<Text>().text[2].ToString());

            // Here answer is set to a fixed constant and not computed from the text, so GetInput
            // accepts only that exact digit string.
            answer = 85469713;
        }

    }

    /// <summary>
    /// Loops over every child, not only the three used per book, so any extra marks are cleared
    /// too.
    /// </summary>
    public void resetWrongCM()
    {
        for (int i = 0; i < WrongCheckMarks.gameObject.transform.childCount; i++)
        {
            WrongCheckMarks.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same loop as resetWrongCM, applied to the right-answer marks.
    /// </summary>
    public void resetRightCM()
    {
        for (int i = 0; i < CheckMarks.gameObject.transform.childCount; i++)
        {
            CheckMarks.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the player to detention. The player moves to the book's DPPosition child
    /// (Transform.Find matches a direct child by name) and the door collider becomes solid until
    /// the countdown ends. The principal figure is hidden after 5 seconds.
    /// </summary>
    public void DetentionSettings()
    {
        // Clearing the flag lets this detention's countdown release the door again.
        doorReleased = false;
        Principle.gameObject.SetActive(false);
        Player.transform.position = CurrentBookTask.gameObject.transform.Find("DPPosition").gameObject.transform.position;
        DetenPrinciple.SetActive(true);

        if (GameManager.Instance.DetentionCounter == 0)
        {
            // The first detention of a load waits 15 seconds and plays firstD after 2 seconds;
            // later ones in the same load use 30 seconds and secD.
            Invoke("FsecSound", 2);

            DedectionTime = 15;
            DetenScreen.SetActive(true);
            StartCoroutine(DTime_Counter());

            // With isTrigger false, the door collider blocks the player; DedectionTimeOut sets it
            // back to a trigger.
            DedectionDoor.gameObject.GetComponent<BoxCollider>().isTrigger = false;

            // Only the first detention increments the counter, so from the second on every
            // detention takes the else branch until Start resets it.
            GameManager.Instance.DetentionCounter++;
        }
        else
        {
            Invoke("SsecSound", 2);

            DedectionTime = 30;
            DetenScreen.SetActive(true);
            StartCoroutine(DTime_Counter());

            DedectionDoor.gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }

        Invoke("DedectionPrincipleOff", 5);
    }

    public void FsecSound()
    {
        GameObject.Find("firstD").gameObject.GetComponent<AudioSource>().Play();
    }

    public void SsecSound()
    {
        GameObject.Find("secD").gameObject.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Shows the Principle object at the current book's PrinciplePosition child; CurrentBookTask
    /// must already be set by Start.
    /// </summary>
    public void DetentionTriggers()
    {
        Principle.gameObject.SetActive(true);
        Principle.transform.position = CurrentBookTask.gameObject.transform.Find("PrinciplePosition").gameObject.transform.position;
    }

    /// <summary>
    /// Runs 5 seconds after DetentionSettings. It hides the detention principal and plays the city
    /// sound.
    /// </summary>
    public void DedectionPrincipleOff()
    {
        DetenPrinciple.SetActive(false);
        GameObject.Find("city").gameObject.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Hides every detention visual: the principal, the detention principal and the screen.
    /// </summary>
    public void DedectionOff()
    {
        Principle.SetActive(false);
        DetenPrinciple.SetActive(false);
        DetenScreen.SetActive(false);
    }

    /// <summary>
    /// Making the collider a trigger again lets the player walk through the door.
    /// </summary>
    public void DedectionTimeOut()
    {
        DedectionDoor.gameObject.GetComponent<BoxCollider>().isTrigger = true;
    }

    /// <summary>
    /// Each run shows the time, waits one second, subtracts one and starts a fresh copy of itself
    /// while the time is above 1. For 15 the screen shows 15 down to 2, and the door is released
    /// after 14 seconds; for 30 it is released after 29.
    /// </summary>
    public IEnumerator DTime_Counter()
    {
        // The cast truncates any fraction before display; the value shown is the one before this
        // tick's decrement.
        DedectionTimeText.text = ((int)DedectionTime).ToString();
        yield return new WaitForSeconds(1.0f);
        DedectionTime = DedectionTime - 1;

        // Once the level is cleared, the countdown neither continues nor releases the door.
        if (levelCleared == false)
        {
            if (DedectionTime > 1)
            {
                StartCoroutine(DTime_Counter());
            }
            else
            {
                // doorReleased lets the release run once per detention; DetentionSettings clears it.
                if (doorReleased == false)
                {
                    DedectionTimeOut();
                    DedectionOff();

                    doorReleased = true;
                }


            }
        }

    }

}
