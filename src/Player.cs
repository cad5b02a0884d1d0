/*
 * Reacts to trigger contacts by the other collider's tag. Doors animate and play sounds, books
 * open the problem UI, pickups set GameManager.currentReward and call UIScript.GiveReward, and the
 * detention tags call UIScript methods. UIScript is found once in Start and used by every branch
 * except the door ones.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	UIScript UIS;
    bool doorCheck;
    GameObject CurrentDoor;
	// Use this for initialization
	void Start () {
		UIS = FindObjectOfType<UIScript>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider COL)
    {
        if (COL.gameObject.tag == "door")
        {
         
            // CurrentDoor records the entered door so OnTriggerExit can close it.
            if (!doorCheck)
            {
                GameObject.Find("DoorOpen").gameObject.GetComponent<AudioSource>().Play();
                COL.gameObject.GetComponent<Animator>().Play("dooropen");
                CurrentDoor = COL.gameObject;
            }

        }
        else if(COL.gameObject.tag == "book")
        {
            print("book is touched");
            UIS.ProblemPanel.SetActive(true);
            UIS.baldiSettings();
            UIS.problems();
            UIS.DedectionOff();
            // The book is destroyed so the same trigger cannot reopen the problem panel.
            Destroy(COL.gameObject);
        }
        else if (COL.gameObject.tag == "baldi")
        {
            // Touching baldi ends the game only when GameoverCheck is true; otherwise the contact
            // is ignored.
            if (GameManager.Instance.GameoverCheck)
            { 
               
                print("Game Over");
                UIS.Dia_Failed();
           }
        }
		else if (COL.gameObject.tag == "coin") {
			// currentReward is set first so that it names the pickup when GiveReward runs.
			GameManager.Instance.currentReward = "Coin";
			UIS.GiveReward ();
			Destroy (COL.gameObject);

		} else if (COL.gameObject.tag == "choco") {
			GameManager.Instance.currentReward = "Choco";
			UIS.GiveReward ();
			Destroy (COL.gameObject);

		} else if (COL.gameObject.tag == "soda") {
			GameManager.Instance.currentReward = "Soda";
			UIS.GiveReward ();
			Destroy (COL.gameObject);

		} else if (COL.gameObject.tag == "Deten") {
            GameObject.Find("norunning").gameObject.GetComponent<AudioSource>().Play();
            UIS.DetentionTriggers ();
			Destroy (COL.gameObject);
		}else if(COL.gameObject.tag == "Prin")
        {
            UIS.DetentionSettings();
            GameObject.Find("DFU").gameObject.GetComponent<AudioSource>().Play();
        }
    }

    void OnTriggerExit(Collider COL)
    {
        if(COL.gameObject.tag == "DoorCollider")
        {
            GameObject.Find("DoorClose").gameObject.GetComponent<AudioSource>().Play();
            // Closes the door that the last door entry recorded in CurrentDoor.
            CurrentDoor.gameObject.GetComponent<Animator>().Play("doorclose");
            doorCheck = false;
        }
    }
}
