using UnityEngine;

public class FarCheckPoint1 : MonoBehaviour {
    /*/////////////////
     * checkpoint control
     * Works in conjuction with TrackControls.cs and all its brothers of FarCheckpoint
     * Detects the vehicle and alerts that it is close to the halfway point of a lap
     *///////////////
    public GameObject TracLocs; //Game object with the Trackcontrol script on it
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // Only sets the flag; nothing in this class ever clears it.
        if (other.gameObject.layer == 8) {
            TracLocs.GetComponent<TrackControls>().CheckPointCross = true;
        }
    }
}
