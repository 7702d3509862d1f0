using UnityEngine;
using UnityEngine.SceneManagement;

public class HelpMenu : MonoBehaviour {
    //Used for directions menus
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// AButt is the back button here, the same as in car select.
		if (Input.GetButtonUp("AButt")) {
            SceneManager.LoadScene("Scenes/MainMenu");
        }
	}
}
