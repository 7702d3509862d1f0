using UnityEngine;

public class CheckPointSys : MonoBehaviour {
    /*/////////////////
     * checkpoint control
     * Works in conjuction with TrackControls.cs and all its brothers of FarCheckpoint
     * Detects the vehicle and alerts that it is proceeding towards the end of the lap if it collides
     * with the set box
     *///////////////

    public GameObject TrackCon; //The refernce for the TrackControls

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Only layer 8 counts, the same layer the other gate scripts check. Every entry calls TimReset
    /// again, so crossing twice calls it twice.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        //Initiate a proticol if the car collides with this checkpoint
        if (other.gameObject.layer == 8) //Layer check just so that this doesnt trigger if other objects collide
        {
            TrackCon.GetComponent<TrackControls>().TimReset();
        }
    }
}
