/*
 * Holds run-wide counters and flags in a singleton created on first access. As a plain class
 * rather than a component it belongs to no scene, so its values persist across scene loads.
 */
using UnityEngine;

public class GameManager{

    private GameManager()
    {}
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }

    }

    public int bookcount;
    public int VideoAds_Count;
    public int AdsCount;
    public int BaldiWrongQuestion;
    public bool BaldiAnswerWrong;
    public string currentReward;
    public bool GameoverCheck;

    public int DetentionCounter;
}
