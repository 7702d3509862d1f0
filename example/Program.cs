/*
 * Drives the game's scripts from console input on the in-memory engine. Main boots the Boot scene,
 * then sends each input line to Play and prints the result, until Application.Quit sets
 * Engine.QuitCalled or input ends. Play takes an optional trailing repeat count and runs that many
 * engine frames. In each frame, Command applies every token as a released button, a held axis or
 * hand-set physics on the active car. Show then reads PlayerPrefs and whichever menu, car-select,
 * track or end-screen script is active into one status line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Game {
    /*//////////////////////
     * The example host: plays the Unity engine's part for the game's scripts.
     * Each line of input is one frame: button names released in it, Name=value axes held from it on,
     * the physics set by hand (speed=V, penalty=FL,BR or none, slip=S, enter=Name) and xN to run it N times.
     * After each line it prints what the player sees and hears.
     ////////////////*/
    public static void Main() {
        Start("Scenes/Boot");
        string line;
        while (!Engine.QuitCalled && (line = System.Console.ReadLine()) != null) {
            System.Console.WriteLine(Play(line));
        }
    }

    public static void Start(string scene) {
        Engine.Start(scene, Scenes.Build);
    }

    public static string Play(string line) {
        string[] cmds = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        int times = 1;
        // A last token such as x3 runs three frames with the same commands and is dropped from
        // them; x0 runs no frame and only shows the state.
        if (cmds.Length > 0 && cmds[cmds.Length - 1].StartsWith("x") && int.TryParse(cmds[cmds.Length - 1].Substring(1), out times)) {
            cmds = cmds.Take(cmds.Length - 1).ToArray();
        }
        for (int i = 0; i < times && !Engine.QuitCalled; i++) {
            // Commands run inside the frame, after scene load and Start calls and before Update
            // calls; each repeated frame adds buttons again, since the engine clears them at every
            // frame's end.
            Engine.Frame(() => {
                foreach (string cmd in cmds) {
                    Command(cmd);
                }
            });
        }
        return Show();
    }

    //The input of this frame, and the physics that the stand-in engine doesn't have
    static void Command(string cmd) {
        string[] kv = cmd.Split('=');
        if (kv.Length == 1) {
            Input.released.Add(cmd);
            return;
        }
        GameObject car = GameObject.FindWithTag("CarBody");
        // Pairs each wheel name with the car body's child at the same index, which Scenes.Car
        // creates in FL, FR, BL, BR order.
        WheelCollider[] wheels = Scenes.Wheels.Select((w, i) => car?.transform.GetChild(i).GetComponent<WheelCollider>()).ToArray();
        switch (kv[0]) {
            case "speed":
                float speed = float.Parse(kv[1]);
                car.GetComponent<Rigidbody>().velocity = car.transform.rotation * new Vector3(0f, 0f, speed);
                foreach (WheelCollider w in wheels) {
                    // Turns linear speed into wheel turns per minute: speed 10 with a radius of
                    // 0.33 gives 600 / 2.07, about 289.
                    w.rpm = speed * 60f / (2f * System.MathF.PI * w.radius);
                }
                break;
            case "penalty":
                for (int i = 0; i < wheels.Length; i++) {
                    // Listed wheels stand on Grass, tagged PenaltyArea in Scenes, and the rest on
                    // Road; penalty=none names no wheel, so all return to the road.
                    wheels[i].groundHit.collider = GameObject.Find(kv[1].Split(',').Contains(Scenes.Wheels[i]) ? "Grass" : "Road").GetComponent<Collider>();
                }
                break;
            case "slip":
                foreach (WheelCollider w in wheels) {
                    w.groundHit.forwardSlip = float.Parse(kv[1]);
                    w.groundHit.sidewaysSlip = float.Parse(kv[1]);
                }
                break;
            case "enter":
                Engine.Enter(car, GameObject.Find(kv[1]));
                break;
            default:
                // Any other name is an axis, which stays held across frames and lines until set
                // again.
                Input.axes[kv[0]] = float.Parse(kv[1]);
                break;
        }
    }

    //What the player sees and hears
    static string Show() {
        string scene = SceneManager.GetActiveScene().name;
        string shown = string.Format("{0} | CurLvl {1} CurPoints {2} TimeOfRun {3:0.000} PaintCol {4} |", scene,
            PlayerPrefs.GetInt("CurLvl", 0), PlayerPrefs.GetInt("CurPoints", 0), PlayerPrefs.GetFloat("TimeOfRun", 0f), PlayerPrefs.GetInt("PaintCol", 0));
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        CarChangeCon con = Object.FindObjectOfType<CarChangeCon>();
        TrackControls track = Object.FindObjectOfType<TrackControls>();
        EndScreen end = Object.FindObjectOfType<EndScreen>();
        if (menu != null) {
            shown += " highlight " + menu.Chos[menu.CurCho].name;
        }
        if (con != null) {
            GameObject car = con.Cars.FirstOrDefault(c => c.activeInHierarchy);
            // Slot 1 is the paint, since Scenes gives each car Glass then Primer.
            shown += " car " + car.name + " paint " + car.GetComponent<Renderer>().materials[1].name;
        }
        if (track != null) {
            Transform gauges = track.GaugesObj.transform;
            // Slider, speed and gear are read by child index, as Scenes.Track builds them.
            Slider rpm = gauges.GetChild(1).GetChild(0).GetComponent<Slider>();
            Material[] sign = GameObject.Find("PointsSign").GetComponent<Renderer>().materials;
            Transform cams = track.CarObj.transform.GetChild(4);
            RealisticEngineSound engine = track.CarObj.GetComponent<RealisticEngineSound>();
            shown += string.Format(" lap {0} total {1} speed {2} gear {3} rpm {4:0}/{5:0} sign {6} camera {7} car {8} barriers {9} gate {10} engine {11:0} gas {12}",
                track.CurrLapPoints, track.TimeDis.text, gauges.GetChild(2).GetChild(1).GetComponent<Text>().text,
                gauges.GetChild(2).GetChild(2).GetComponent<Text>().text, rpm.value, rpm.maxValue,
                string.Concat(new[] { 2, 4, 3, 1, 6, 5 }.Select(i => sign[i].name[3])),
                Enumerable.Range(0, 3).Select(cams.GetChild).First(c => c.gameObject.activeInHierarchy).gameObject.name,
                track.CarObj.transform.position, track.Barriers1Obj.activeInHierarchy ? 1 : 2,
                track.SpeedGatesTrans.GetChild(0).gameObject.activeInHierarchy ? 1 : 2, engine.engineCurrentRPM, engine.gasPedalValue);
        }
        if (end != null) {
            shown += " time " + end.PointsDis.text;
        }
        // One-shot sources are stopped at the start of the next frame, so they are listed only for
        // the frame they played in.
        return shown + " | sounds " + string.Join(",", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name));
    }
}
