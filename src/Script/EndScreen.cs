using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScreen : MonoBehaviour {
    //Helps the end of run screen display the time of the user's run
    public Text PointsDis;
	// Use this for initialization
	void Start () {
        // 125.4567 s gives minutes 2, seconds 5 and 456.7 ms, and the "000" format rounds that, so
        // it shows 02:05.457.
        float minutes = Mathf.Floor(PlayerPrefs.GetFloat("TimeOfRun",0) / 60);
        float seconds = Mathf.Floor(PlayerPrefs.GetFloat("TimeOfRun", 0) % 60);
        float milliSeconds = ((PlayerPrefs.GetFloat("TimeOfRun", 0) - Mathf.Floor(PlayerPrefs.GetFloat("TimeOfRun", 0)))*1000f);


        PointsDis.text = string.Format("{0:00}:{1:00}.{2:000}", minutes, seconds, milliSeconds);
        Debug.Log(PlayerPrefs.GetFloat("TimeOfRun", 0));
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonUp("OButt"))
        {
            //Load a nice new main menu when the user is done
            SceneManager.LoadScene("Scenes/MainMenu");
        }
	}
}
