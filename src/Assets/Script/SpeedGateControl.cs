using UnityEngine;
//One of the more interesting problems I have for control
public class SpeedGateControl : MonoBehaviour {
    //Adds the any amount of points
    //If the user is fast enough to do so
    //One of the more advanced scoring mechanisms that I have
    public bool IsClean; //Manage potential excesive points
    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // Only a layer 8 entry while IsClean is set scores, and clearing it means later passes
        // through this gate add nothing more.
        if (other.gameObject.layer == 8 && IsClean) //Layer check just so I dont have to worry about other stuff
        {
            // Speeds is forward mph, so 42.75 mph adds 4275 points; a pass in reverse gives a
            // negative speed and lowers the total.
            PlayerPrefs.SetInt("CurPoints", PlayerPrefs.GetInt("CurPoints", 0) + (Mathf.FloorToInt(100f * other.gameObject.GetComponent<DriveControls2>().Speeds)));
            Debug.Log(Mathf.FloorToInt(100f * other.gameObject.GetComponent<DriveControls2>().Speeds));
            IsClean = false;
        }
    }
}
