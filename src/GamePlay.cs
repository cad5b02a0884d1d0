using UnityEngine;

/// <summary>
/// Empty component; it holds no behaviour.
/// </summary>
public class GamePlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
