using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    /*//////////////////////
     * Controller Scheme
     * 
     * DUp and DDown (Directional up and directional down) are used for movement
     * 
     * O selects the highlighted option
     ///////////////////
     * Logic Plan
     * 
     * display a howto screen of the user asks for it
     * 
     * 
     * Load in scenes as directed by the user
     ////////////////*/
    public float MoveAlongTime; //Unused
    public float STime; //Spots a time interval for the visualization
    public bool UPss; // Checks for info coming in the controller
    public bool DOWNss;
    public int CurCho; //Tally how many times the user moved the cursor
    public GameObject[] Chos;

	// Use this for initialization
	void Start () {
        //Setup for the main menu
        STime = Time.time;
        // Frees the cursor in case a previous scene locked it.
        Cursor.lockState = CursorLockMode.None;
	}
	
	// Update is called once per frame
	void Update () {
        //Control selection
        UPss = Input.GetButtonUp("DUp");
        DOWNss = Input.GetButtonUp("DDown");
        // Moves the highlight, wrapping at both ends.
        CurCho = ChoControl(CurCho, Chos, UPss, DOWNss);

        //Control the HUD visualizer
        if (Input.GetButtonUp("OButt")) {
            // Only highlights the entry through its Selectable, which every Chos entry needs.
            Chos[CurCho].GetComponent<Selectable>().Select();
        }
        


	}
    //Controller for interactions that the manu will have with the player

    public void LvlSelector(int Num)
    {
        // clear the score values first
        //the followign way other wise will result in some hard to find errors due to amount
            //of different scenes
        switch (Num) {
            // Goes straight to the track without clearing CurLvl, points or time.
            case 0:
                SceneManager.LoadScene("Scenes/TestTrack");
                break;
            case 1:
                // A new game clears the level, points and run time before car select.
                PlayerPrefs.SetInt("CurLvl", 0);
                PlayerPrefs.SetInt("CurPoints", 0);
                PlayerPrefs.SetFloat("TimeOfRun", 0);
                SceneManager.LoadScene("Scenes/CarSelect");
                break;
            case 2:
                SceneManager.LoadScene("Scenes/CarSelect");
                break;
            case 3:
                SceneManager.LoadScene("Scenes/Directions");
                break;
            case 4:
                Application.Quit();
                break;
        }
    }
    //control of what the cusor is displaying to the user
    //Importatant that this work becaus it decides what scene to load in
    public int ChoControl(int curr, GameObject[] Obs, bool Ups, bool Downs) {
        // Ups wraps from the last entry to 0 and Downs from 0 to the last, so both in one frame
        // cancel out.
        if (Ups)
        {
            //Moving to the next option requies not over flowing the menu
            // or ghosting the cursor
            if (curr < Obs.Length - 1)
            {
                curr++;
            }
            else
            {
                curr = 0;
            }
        }

        if (Downs)
        {
            if (curr == 0)
            {
                curr = Obs.Length - 1;
            }
            else
            {
                curr--;
            }
        }
        return curr;
    }
}
