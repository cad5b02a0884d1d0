using UnityEngine;

public class EnemyManager : MonoBehaviour {

    public string whatTag;
	// Use this for initialization
	void Start () {
        time = 1;
        successShown = false;	
	}
    float time;
    bool successShown;
    public GameObject[] emylist;
	// Update is called once per frame
	void Update () {

        emylist = GameObject.FindGameObjectsWithTag(whatTag);

         // The tag count is checked about once per 0.9 seconds, not every frame.
         time -= Time.deltaTime;

        if (time < 0.1f && successShown != true)
        {
            time = 1f;

            // When no object with the tag remains, success is shown once and the game is paused;
            // successShown stops it repeating.
            if (GameObject.FindGameObjectsWithTag(whatTag).Length < 1)
            {
                successShown = true;
                GameObject.FindGameObjectWithTag("GamePlay").GetComponent<UIScript>().Dia_Success();
                Time.timeScale = 0;
            }
        }
    }
}
