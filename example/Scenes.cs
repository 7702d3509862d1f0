/*
 * Builds a scene's objects when the engine loads its path: Game.Start passes Build to
 * Engine.Start, which calls it for the first scene and for each later load. Each case creates the
 * GameObjects, components and inspector fields that scene's scripts look up, and an unknown path
 * builds nothing. Track assembles the test track with one hidden holder per level, each holding a
 * car from Car, plus triggers, the points sign and gauges. Child order matters, because Game reads
 * wheels, cameras and gauges by index.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /*//////////////////////
     * The scenes of the game, built as the Unity editor would have set them up:
     * the objects, their hierarchy and the inspector values that the scripts look up
     ////////////////*/
    public static readonly string[] Paints = { "Red", "Blue", "Green", "Yellow" };
    /// <summary>
    /// The index is the level: Track makes Level0 to Level2 with these drivetrains, and CarSelect
    /// makes one car per entry.
    /// </summary>
    public static readonly DriveControls2.DTChoices[] Drivetrains = { DriveControls2.DTChoices.RWD, DriveControls2.DTChoices.FWD, DriveControls2.DTChoices.AWD };
    /// <summary>
    /// This is also the child order on each car body, which Game.Command relies on to pair names
    /// with wheel colliders.
    /// </summary>
    public static readonly string[] Wheels = { "FL", "FR", "BL", "BR" };

    public static void Build(string path) {
        switch (path) {
            case "Scenes/Boot":
                SoundControls sound = Obj("SoundControls").AddComponent<SoundControls>();
                // Ambiant loops, so it keeps playing across frames; Select does not, so the engine
                // stops it at the start of the next frame.
                sound.Ambiant = Sound("Ambiant", sound.gameObject, true);
                sound.DaSelect = Sound("Select", sound.gameObject, false);
                sound.PauseRooms = new[] { "TestTrack" };
                break;
            case "Scenes/MainMenu":
                MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
                menu.Chos = new[] { "TestTrack", "NewGame", "Continue", "Directions", "Quit" }.Select(n => Obj(n, menu.gameObject)).ToArray();
                for (int i = 0; i < menu.Chos.Length; i++) {
                    // A copy per pass: otherwise every lambda would share the one loop variable
                    // and see 5.
                    int num = i;
                    // The engine calls this at the end of the frame in which the button was
                    // selected, with num running from 0 for TestTrack to 4 for Quit.
                    menu.Chos[i].AddComponent<Button>().onClick = () => {
                        menu.LvlSelector(num);
                        Object.FindObjectOfType<SoundControls>().SelSound();
                    };
                }
                break;
            case "Scenes/Directions":
                Obj("Directions").AddComponent<HelpMenu>();
                break;
            case "Scenes/CarSelect":
                CarChangeCon con = Obj("CarSelect").AddComponent<CarChangeCon>();
                con.gameObject.AddComponent<AudioSource>();
                GameObject display = Obj("Cars", con.gameObject);
                con.Cars = Drivetrains.Select((d, lvl) => Obj("Car" + lvl, display)).ToArray();
                foreach (GameObject car in con.Cars) {
                    car.SetActive(false);
                    car.AddComponent<Renderer>().materials = Mats("Glass", "Primer");
                }
                con.PaintRenLoc = con.Cars.Select(c => 1).ToArray();
                con.Paints = Mats(Paints);
                break;
            case "Scenes/TestTrack":
                Track();
                break;
            case "Scenes/CompleteScreeen":
                EndScreen end = Obj("EndScreen").AddComponent<EndScreen>();
                end.PointsDis = Obj("Time", end.gameObject).AddComponent<Text>();
                break;
        }
    }

    static void Track() {
        GameObject road = Trigger("Road");
        Trigger("Grass").tag = "PenaltyArea";
        TrackControls track = Obj("Track").AddComponent<TrackControls>();
        track.gameObject.AddComponent<AudioSource>().loop = true;
        track.MoveOnLvl = new[] { 250000, 500000, 700000, 900000 };
        track.PaintOps = Mats(Paints);
        GameObject levels = Obj("Levels", track.gameObject);
        // Every holder starts inactive, so its car is found by neither tag nor name, and gets no
        // Update, until the holder is activated.
        for (int lvl = 0; lvl < Drivetrains.Length; lvl++) {
            GameObject holder = Obj("Level" + lvl, levels);
            holder.SetActive(false);
            Car(holder, Drivetrains[lvl], road.GetComponent<Collider>());
        }
        Trigger("Start").AddComponent<CheckPointSys>().TrackCon = track.gameObject;
        Trigger("FarCheckPoint").AddComponent<FarCheckPoint1>().TracLocs = track.gameObject;
        track.Barriers1Obj = Obj("Barriers1");
        track.Barriers2Obj = Obj("Barriers2");
        GameObject gates = Obj("SpeedGates");
        track.SpeedGatesTrans = gates.transform;
        Trigger("SpeedGate1", gates).AddComponent<SpeedGateControl>();
        Trigger("SpeedGate2", gates).AddComponent<SpeedGateControl>();
        GameObject reset = Trigger("ResetPoint");
        reset.layer = 11;
        reset.transform.position = new Vector3(40f, 0f, 250f);
        reset.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        PointsDis sign = Obj("PointsSign").AddComponent<PointsDis>();
        // Slot 0 is the frame, and slots 1 to 6 are the panels that Game.Show reads.
        sign.gameObject.AddComponent<Renderer>().materials = Mats("Frame", "Blank", "Blank", "Blank", "Blank", "Blank", "Blank");
        sign.SignObj = sign.gameObject;
        sign.PointsObj = track.gameObject;
        track.TimeDis = Obj("TimeDis").AddComponent<Text>();
        GameObject gauges = Obj("Gauges");
        gauges.tag = "Gauges";
        // Gauge children are Dial, RPM and Readouts in that order, and Readouts holds Labels,
        // Speed and Gear; Game.Show reads them by these indices.
        Obj("Dial", gauges);
        Obj("RPMSlider", Obj("RPM", gauges)).AddComponent<Slider>();
        GameObject readouts = Obj("Readouts", gauges);
        Obj("Labels", readouts);
        Obj("Speed", readouts).AddComponent<Text>();
        Obj("Gear", readouts).AddComponent<Text>();
    }

    //A level's car: body, wheels FL, FR, BL, BR with their meshes, and the camera rig
    static void Car(GameObject holder, DriveControls2.DTChoices drivetrain, Collider road) {
        GameObject car = Obj("Car", holder);
        car.tag = "CarBody";
        car.layer = 8;
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>().mass = 1200f;
        car.AddComponent<Renderer>().materials = Mats("Glass", "Primer");
        car.AddComponent<RealisticEngineSound>();
        DriveControls2 drive = car.AddComponent<DriveControls2>();
        drive.DCho = drivetrain;
        drive.PaintNum = 1;
        drive.MainBTor = 1500f;
        drive.FD = 3.9f;
        drive.Trans = new[] { -3.2f, 0f, 3.5f, 2.1f, 1.4f, 1f, 0.8f };
        drive.ICorrector = new Vector3(1.5f, 1.5f, 1.5f);
        // The stub curve is linear between keys, so at 2250 it gives 150 + 150 × 2250 / 4500 =
        // 225; above 7000 it stays at 220.
        drive.PowCurve = new AnimationCurve(new Keyframe(0f, 150f), new Keyframe(4500f, 300f), new Keyframe(7000f, 220f));
        // The curve is clamped outside its keys: FFSCurve at 0.6 gives 1 + (0.5 − 1) × 0.2 / 0.4 =
        // 0.75, and at 1 or more it gives 0.5.
        drive.FFSCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.4f, 1f), new Keyframe(0.8f, 0.5f));
        drive.FSSCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.5f, 0.75f));
        drive.BFSCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.4f, 1.2f), new Keyframe(0.8f, 0.6f));
        drive.BSSCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1.2f), new Keyframe(0.5f, 0.9f));
        foreach (string wheel in Wheels) {
            // Wheel colliders become the car body's children 0 to 3, each with its mesh object as
            // child 0.
            WheelCollider collider = Obj(wheel, car).AddComponent<WheelCollider>();
            collider.suspensionDistance = 0.3f;
            collider.suspensionSpring.spring = 35000f;
            collider.groundHit.collider = road;
            GameObject mesh = Obj(wheel + "Wheel", collider.gameObject);
            mesh.AddComponent<MeshRenderer>().bounds.size = new Vector3(0.25f, 0.66f, 0.66f);
            mesh.AddComponent<AudioSource>().loop = true;
            mesh.AddComponent<WheelPos>();
        }
        // The rig is the car body's child 4, after the wheels.
        GameObject rig = Obj("Cameras", car);
        foreach (string cam in new[] { "OverCarCam", "HoodCam", "BumperCam" }) {
            GameObject loc = Obj(cam, rig);
            Obj("Camera", loc);
            for (int point = 1; point <= 4; point++) {
                // These are world positions a quarter turn apart around y: with the stub's
                // rotation, Point1 is at (2, 1, 0), Point2 at (0, 1, −2), Point3 at (−2, 1, 0) and
                // Point4 back at (0, 1, 2).
                Obj("Point" + point, loc).transform.position = Quaternion.Euler(0f, 90f * point, 0f) * new Vector3(0f, 1f, 2f);
            }
        }
    }

    static GameObject Obj(string name, GameObject parent = null) {
        GameObject obj = new GameObject(name);
        // Setting the parent appends the object to that parent's child list, so creation order
        // gives the GetChild indices; a null parent makes a root object.
        obj.transform.parent = parent?.transform;
        return obj;
    }

    static GameObject Trigger(string name, GameObject parent = null) {
        GameObject obj = Obj(name, parent);
        obj.AddComponent<Collider>();
        return obj;
    }

    static AudioSource Sound(string name, GameObject parent, bool loop) {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        source.loop = loop;
        return source;
    }

    static Material[] Mats(params string[] names) {
        return names.Select(n => new Material { name = n }).ToArray();
    }
}
