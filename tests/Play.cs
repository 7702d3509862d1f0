using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//The tests run the game as the example does: its scenes, its frames and the player's input lines
public abstract class Play {
    protected static void Begin() {
        // Clearing prefs stops one test's level, points or paint from carrying into the next.
        PlayerPrefs.DeleteAll();
        Game.Start("Scenes/Boot");
    }

    protected static void Lines(params string[] lines) {
        foreach (string line in lines) {
            Game.Play(line);
        }
    }

    //From the boot scene through the menu's TestTrack button to the track at that level
    protected static DriveControls2 Track(int level) {
        PlayerPrefs.SetInt("CurLvl", level);
        // x2 lets boot reach the menu, OButt picks the highlighted TestTrack, and x1 loads it.
        Lines("x2", "OButt", "x1");
        return Object.FindObjectOfType<DriveControls2>();
    }

    protected static string Scene() {
        return SceneManager.GetActiveScene().name;
    }

    protected static T Find<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }
}
