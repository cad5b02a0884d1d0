/*
 * Makes its NavMesh agent chase the Player-tagged object while FollowPlayer is true. The
 * destination is refreshed every frame, so a moving target is tracked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class baldiMove : MonoBehaviour {

    public bool FollowPlayer;

	// Use this for initialization
	void Start () {
        _navMeshBaldi = GetComponent<NavMeshAgent>();
        // Overwrites any Inspector value in _DESTI with the Player-tagged transform.
        _DESTI = GameObject.FindGameObjectWithTag("Player").gameObject.transform;

    }

	// Update is called once per frame
	void Update () {

        if (FollowPlayer)
        {
            if (_navMeshBaldi == null)
            {
                print("the nav mesh is not attached!");
            }
            else
            {
                SetDestination();
            }
        }
        	
	}

    [SerializeField]
    private Transform _DESTI;

    //this is our reference to the Nav Mesh Agent
    NavMeshAgent _navMeshBaldi;

    private void SetDestination()
    {
        if (_DESTI != null)
        {
            _navMeshBaldi.SetDestination(_DESTI.transform.position);
        }
    }

    /// <summary>
    /// A coroutine, so it runs only through StartCoroutine; after a two-second wait it reassigns
    /// the forward direction.
    /// </summary>
    public IEnumerator ForwardStep()
    {
        yield return new WaitForSeconds(2);
        gameObject.transform.forward = gameObject.transform.forward * 10;
    }
}
