/*
 * Drives the menu scenes with Play's input lines and checks the scene loaded, the PlayerPrefs each
 * menu writes and the UI and audio state left on its objects. Engine builds a requested scene at
 * the start of the next frame, so each choice is followed by "x1" before Scene() is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
    [Fact]
    public void BootKeepsTheMusicAndOpensTheMainMenu() {
        Begin();
        GameObject boot = GameObject.Find("SoundControls");
        Lines("x2");
        Assert.Equal("MainMenu", Scene());
        // Getting the same instance back shows that SoundControls was kept when the boot scene's
        // objects were removed.
        Assert.Same(boot, GameObject.Find("SoundControls"));
        Assert.Equal((800, 600), (Screen.width, Screen.height));
        Assert.True(Find<AudioSource>("Ambiant").isPlaying);
        Lines("OButt");
        Assert.True(Find<AudioSource>("Select").isPlaying);
        // The highlight starts on TestTrack, so OButt opens it, and the ambient music is no longer
        // playing once the track is up.
        Lines("x1");
        Assert.Equal("TestTrack", Scene());
        Assert.False(Find<AudioSource>("Ambiant").isPlaying);
    }

    [Fact]
    public void NewGameResetsTheRunAndOpensCarSelect() {
        Begin();
        PlayerPrefs.SetInt("CurLvl", 2);
        PlayerPrefs.SetInt("CurPoints", 5000);
        PlayerPrefs.SetFloat("TimeOfRun", 12f);
        // One DUp from the starting TestTrack highlight picks the entry that starts a new run,
        // which zeroes the three values set above.
        Lines("x2", "DUp", "OButt", "x1");
        Assert.Equal("CarSelect", Scene());
        Assert.Equal((0, 0, 0f), (PlayerPrefs.GetInt("CurLvl", -1), PlayerPrefs.GetInt("CurPoints", -1), PlayerPrefs.GetFloat("TimeOfRun", -1f)));
    }

    [Fact]
    public void HighlightWrapsAtBothEndsAndQuitQuits() {
        Begin();
        Lines("x2", "DDown");
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        // From the starting TestTrack highlight, one DDown lands on Quit and one DUp goes back.
        Assert.Equal("Quit", menu.Chos[menu.CurCho].name);
        Lines("DUp");
        Assert.Equal("TestTrack", menu.Chos[menu.CurCho].name);
        Lines("DDown", "OButt");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void DirectionsGoBackToTheMainMenu() {
        Begin();
        // Two DDowns from TestTrack pass Quit and reach Directions.
        Lines("x2", "DDown", "DDown", "OButt", "x1");
        Assert.Equal("Directions", Scene());
        Lines("AButt", "x1");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void CarSelectShowsTheLevelsCarAndSavesItsPaint() {
        Begin();
        PlayerPrefs.SetInt("CurLvl", 1);
        Lines("x2", "DUp", "DUp", "OButt", "x1");
        CarChangeCon con = Object.FindObjectOfType<CarChangeCon>();
        Assert.Equal(new[] { false, true, false }, con.Cars.Select(c => c.activeInHierarchy));
        Lines("DRight");
        Assert.Equal("Blue", con.Cars[1].GetComponent<Renderer>().materials[1].name);
        // DRight moves the paint from index 0 to 1, saves it at once as PaintCol and plays a
        // click.
        Assert.Equal(1, PlayerPrefs.GetInt("PaintCol", 0));
        Assert.True(con.GetComponent<AudioSource>().isPlaying);
        Lines("OButt", "x1");
        Assert.Equal("TestTrack", Scene());
    }

    [Fact]
    public void PaintStopsAtBothEndsWithoutAClick() {
        Begin();
        // DLeft on the first paint, Red, changes nothing and plays no click.
        Lines("x2", "DUp", "OButt", "x1", "DLeft");
        CarChangeCon con = Object.FindObjectOfType<CarChangeCon>();
        Assert.Equal(("Red", false), (con.Cars[0].GetComponent<Renderer>().materials[1].name, con.GetComponent<AudioSource>().isPlaying));
        // Three DRights reach Yellow at index 3, and the separate fourth press is the one whose
        // silence is checked.
        Lines("DRight x3", "DRight");
        Assert.Equal(("Yellow", false), (con.Cars[0].GetComponent<Renderer>().materials[1].name, con.GetComponent<AudioSource>().isPlaying));
        Assert.Equal(3, PlayerPrefs.GetInt("PaintCol", 0));
        Lines("AButt", "x1");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void EndScreenShowsTheRunTimeAndGoesBackToTheMenu() {
        PlayerPrefs.DeleteAll();
        // 754.03125 seconds is 12 minutes and 34.03125 seconds, shown as "12:34.031".
        PlayerPrefs.SetFloat("TimeOfRun", 754.03125f);
        Game.Start("Scenes/CompleteScreeen");
        Lines("x1");
        Assert.Equal("12:34.031", Find<Text>("Time").text);
        Lines("OButt", "x1");
        Assert.Equal("MainMenu", Scene());
    }
}
