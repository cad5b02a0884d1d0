/*
 * Drives the menu scene: it shows the banner, saves the camera slider to the CamValue preference
 * and starts a run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public Slider CamSlider;
        // Use this for initialization
	void Start () {
        CamSlider.value = 1;

        AdsManager.instance.ShowBanner();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    public void updateCamSentivityValue()
    {
        PlayerPrefs.SetFloat("CamValue", CamSlider.value);
        print(PlayerPrefs.GetFloat("CamValue"));
    }
    public void Play()
    {
        // GameManager state outlives scenes, so the book count and game-over flag are cleared
        // before loading GamePlay.
        GameManager.Instance.bookcount = 0;
        GameManager.Instance.GameoverCheck = false;
        Application.LoadLevel("GamePlay");
    }
}
