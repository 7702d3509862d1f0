using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundControls : MonoBehaviour {
    //Controls the sound for the scene.
    // also it is the "base script" for the entire game
    //controlls the initial main menu load in 
    //except for when the test game is run
    //in which case the scene controls and launches the ideal main menu scheme

    public AudioSource Ambiant; //first class object to cntrol the sound
    public AudioSource DaSelect; // second class ojb to control the sound
    public string[] PauseRooms; // Okay. There is a fault in my struggling code. at least for making a simple menu
                                // without a bunch of coding. The sound keeps playing a second instance
                                // when the scene is reloaded. However it will only play the one instance
                                // when scene is set to ignore music. Logic wise i want to be able to change
                                //the music. I also have issues with having the noises in the car not being
                                //affected by having their own object. This way worked for what I wanted to accomplish. And with more thinking
                                // I think might be useful for pausing the game because by using this scense string
                                //I could set this scene to have a noise when the player paused the game.
    // Use this for initialization
    void Start () {
        // Keeps this object and its audio across scene loads. Start runs only once, so the main
        // menu load below also happens once.
        DontDestroyOnLoad(gameObject); //the object that has this script will not die ever
        // Forces 800x600 fullscreen.
        Screen.SetResolution(800,600,true);
        //sets a resolution so the large resolution of the phone isnt the controlling res
        SceneManager.LoadScene("Scenes/MainMenu");
    }
	
	// Update is called once per frame
	void Update () {
        // Ambient music pauses while the active scene's name matches PauseRooms[0], which must
        // exist, and plays again in any other scene.
        if (SceneManager.GetActiveScene().name == PauseRooms[0])
        {
            Ambiant.Pause();
        }
        else if (!Ambiant.isPlaying) {
            Ambiant.Play();
        }
	}

    /// <summary>
    /// Public so UI events can play the select sound.
    /// </summary>
    public void SelSound() {
        DaSelect.Play();
    }
}
