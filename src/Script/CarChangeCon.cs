using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Car select scene: shows the car for the saved CurLvl, steps paint with the D-pad and saves the
/// choice as PaintCol.
/// </summary>
public class CarChangeCon : MonoBehaviour {
    /*///////////////////////
     *  Controller Inputs
     *  
     *  Dright and Dleft change the paint color
     *  
     *  O to start game
     *  A Leave to menu
     ////////////////////////////*/
    /*//////////////////////////
     *  Allows the player to swicth settings and record them for
     *  use in the racing stage
     /////////////////////////*/

    public GameObject[] Cars; //used to allow a sigle script to control all the cars
    public int[] PaintRenLoc; //Tells the correct paint slot for the vehicle's model
    public int PaintNum; // Abstract number tells the correct representation of pain color
    public Material[] Paints; // List of materials that represent each colo
    public Material[] CarPaints; //materials for the active car
    public bool PaintChange; // chekcs if the paint scheme has changd
    public AudioSource DaClickSound; //For audio control of the program

	void Start () {
        // Child CurLvl of the first child must exist, and Cars and PaintRenLoc are indexed by the
        // same CurLvl, so all three must stay in the same order.
        transform.GetChild(0).GetChild(PlayerPrefs.GetInt("CurLvl", 0)).gameObject.SetActive(true);
        //display the correct vehicle
        CarPaints = Cars[PlayerPrefs.GetInt("CurLvl", 0)].GetComponent<Renderer>().materials;
        // PaintNum starts at its inspector value here, not at the saved PaintCol.
        CarPaints[PaintRenLoc[PlayerPrefs.GetInt("CurLvl", 0)]] = Paints[PaintNum];
        // Renderer.materials hands back a copy of the array, so the edited array has to be
        // assigned back for the change to show.
        Cars[PlayerPrefs.GetInt("CurLvl", 0)].GetComponent<Renderer>().materials = CarPaints;
        //sets the vehicle's paint to match most recent user input
        DaClickSound = GetComponent<AudioSource>();
	}

	void Update () {
        if (Input.GetButtonUp("OButt")) {
            //used to start the game when the proper scheme is displayed
            SceneManager.LoadScene("Scenes/TestTrack");
        }
        if (Input.GetButtonUp("AButt"))
        {
            //Take the player back to the main menu if no game should play or if the player should change their mind
            SceneManager.LoadScene("Scenes/MainMenu");
        }
        PaintNum = PaintCho(PaintNum);
        // Rebuilding the materials only when PaintChange is set avoids allocating a new material
        // array every frame.
        if (PaintChange) 
        {
            //updates the paint color if a difference has been detected
            CarPaints = Cars[PlayerPrefs.GetInt("CurLvl", 0)].GetComponent<Renderer>().materials;
            CarPaints[PaintRenLoc[PlayerPrefs.GetInt("CurLvl", 0)]] = Paints[PaintNum];
            Cars[PlayerPrefs.GetInt("CurLvl", 0)].GetComponent<Renderer>().materials = CarPaints;
            // DriveControls2 uses this index into TrackControls.PaintOps, so Paints and PaintOps
            // must list the colours in the same order.
            PlayerPrefs.SetInt("PaintCol", PaintNum);
            PaintChange = false;
        }
	}
    //Steps the paint number left or right when the player presses the D-pad
    public int PaintCho(int PNum) {
        // Stops at both ends rather than wrapping. If both buttons are released in one frame the
        // index comes back to where it was, but the click still plays twice.
        if (Input.GetButtonUp("DLeft") && PNum > 0)
        {
            PaintChange = true;
            PNum--;
            DaClickSound.Play();
        }
        if (Input.GetButtonUp("DRight") && PNum < Paints.Length - 1)
        {
            PaintChange = true;
            PNum++;
            DaClickSound.Play();
        }
        return PNum;
    }
}
