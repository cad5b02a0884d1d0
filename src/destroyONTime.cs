using UnityEngine;

public class destroyONTime : MonoBehaviour {

    public bool destroy;
    public float Time;
	// Use this for initialization
	void Start () {
      
	}

	// Update is called once per frame
	void Update () {
	    
	}
    public void DestroyObject()
    {
        // Time here is the public field, a delay in seconds before the object is destroyed.
        Destroy(this.gameObject,Time);
    }
}
