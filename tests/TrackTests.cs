/*
 * Runs the track at the level each test names, feeds frames of input, speed, slip and trigger
 * entries as lines, and checks what the car and track controllers write to wheels, UI, audio and
 * PlayerPrefs. Lap tests count frames, because each frame takes Drain lap points.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrackTests : Play {
    /// <summary>
    /// With the 1/64 s step, 1000 x 0.015625 = 15.625, which drops to 15.
    /// </summary>
    const int Drain = 15; //points a frame: floor(1000 x the frame time)

    [Fact]
    public void TheLevelsCarDrivesInTheSavedPaint() {
        Begin();
        PlayerPrefs.SetInt("PaintCol", 2);
        DriveControls2 car = Track(0);
        // One AButt shifts from N into first gear, and a full left Steering turns both front
        // wheels to -22.5 degrees.
        Lines("AButt", "Steering=-1 Throttle=1 speed=10");
        Assert.Equal("Green", car.GetComponent<Renderer>().materials[1].name);
        Assert.Equal((-22.5f, -22.5f), (car.FLWheel.steerAngle, car.FRWheel.steerAngle));
        // Engine rpm is the rear wheel's rpm times 3.5 and 3.9, and the motor torque is the power
        // curve at that rpm times the same factors, halved over the two rear wheels.
        Assert.Equal(car.BLWheel.rpm * 3.5f * 3.9f, car.Tors[0], 2);
        Assert.Equal(car.PowCurve.Evaluate(car.Tors[0]) * 3.9f * 3.5f / 2f, car.BLWheel.motorTorque, 2);
        // 22.3694 is 10 m/s in miles per hour.
        Assert.Equal(22.3694f, car.Speeds, 3);
        RealisticEngineSound sound = car.GetComponent<RealisticEngineSound>();
        Assert.Equal((car.Tors[0], 1f, 7000f), (sound.engineCurrentRPM, sound.gasPedalValue, sound.maxRPMLimit));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void DrivetrainSplitsTheTorque(int level) {
        Begin();
        DriveControls2 car = Track(level);
        Lines("AButt", "Throttle=1 speed=10");
        // Power is the curve at the engine rpm times the final drive and the current gear's ratio,
        // and each level's drivetrain choice decides which wheels share it.
        float power = car.PowCurve.Evaluate(car.Tors[0]) * car.FD * car.Trans[car.CG];
        float[] split = car.DCho == DriveControls2.DTChoices.FWD ? new[] { power / 2f, power / 2f, 1f, 1f }
            : car.DCho == DriveControls2.DTChoices.RWD ? new[] { 3f, 3f, power / 2f, power / 2f }
            : new[] { power / 4f, power / 4f, power / 4f, power / 4f };
        Assert.Equal(split, new[] { car.FLWheel, car.FRWheel, car.BLWheel, car.BRWheel }.Select(w => w.motorTorque));
    }

    [Fact]
    public void TorqueIsCutPastTheTopRpm() {
        Begin();
        DriveControls2 car = Track(0);
        // At 20 m/s the engine rpm passes MaxRPM, and the driven wheel then gets no torque.
        Lines("AButt", "Throttle=1 speed=20");
        Assert.True(car.Tors[0] > car.MaxRPM);
        Assert.Equal(0f, car.BLWheel.motorTorque);
    }

    [Fact]
    public void BrakeIsReleasedOnAWheelThatSlips() {
        Begin();
        DriveControls2 car = Track(2);
        // Only the front-left wheel gets a forward slip of -1, so only its brake torque drops to
        // zero.
        car.FLWheel.groundHit.forwardSlip = -1f;
        Lines("Brakes=1", "x1");
        Assert.Equal((0f, 1500f), (car.FLWheel.brakeTorque, car.FRWheel.brakeTorque));
    }

    [Fact]
    public void GearsStopAtReverseAndTheTopGear() {
        Begin();
        DriveControls2 car = Track(0);
        Text gear = Find<Text>("Gear");
        Assert.Equal("N", gear.text);
        // Two AButts from R show "1", so the first UButt from N reached R at index 0 and the
        // second was held there.
        Lines("UButt", "UButt", "x1");
        Assert.Equal((0, "R"), (car.CG, gear.text));
        Lines("AButt x2", "x1");
        Assert.Equal("1", gear.text);
        Lines("AButt x9");
        Assert.Equal(car.Trans.Length - 1, car.CG);
    }

    [Fact]
    public void YButtCyclesTheCamerasAndTheStickLooksAround() {
        Begin();
        DriveControls2 car = Track(0);
        // Each YButt switches to the next camera, and after three presses the starting over-car
        // view comes back.
        string[] seen = Enumerable.Range(0, 3).Select(i => {
            Lines("YButt", "x1");
            return new[] { car.OverCarCamLoc, car.HoodCamLoc, car.BumberCamLoc }.Single(c => c.gameObject.activeInHierarchy).gameObject.name;
        }).ToArray();
        Assert.Equal(new[] { "HoodCam", "BumperCam", "OverCarCam" }, seen);
        Lines("YButt", "RXAxis=-1");
        // With the hood camera on, a full left right stick moves its first child onto its third.
        Assert.Equal(car.HoodCamLoc.GetChild(2).position, car.HoodCamLoc.GetChild(0).position);
    }

    [Fact]
    public void DUpPutsTheCarBackAtTheLastResetPointStopped() {
        Begin();
        DriveControls2 car = Track(0);
        // Entering ResetPoint while moving records it, and DUp then puts the car there with zero
        // velocity.
        Lines("speed=10 enter=ResetPoint", "DUp");
        Assert.Equal(GameObject.Find("ResetPoint").transform.position, car.transform.position);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void GripFollowsTheWheelsTilt() {
        Begin();
        DriveControls2 car = Track(0);
        car.FLWheel.transform.rotation = Quaternion.Euler(0f, 0f, 60f);
        Lines("x1");
        // Rolling the front-left wheel 60 degrees halves its forward extremum value against the
        // level front-right, while its extremum slip still comes from the second FFSCurve key.
        Assert.Equal(car.FRWheel.forwardFriction.extremumValue / 2f, car.FLWheel.forwardFriction.extremumValue, 3);
        Assert.Equal(car.FFSCurve.keys[1].time, car.FLWheel.forwardFriction.extremumSlip);
    }

    [Fact]
    public void BasicVehicleSteersWithAAndDAndPowersEveryWheel() {
        PlayerPrefs.DeleteAll();
        DriveControls1 car = null;
        // Builds its own scene and calls Engine.Frame directly without Game, so the first frame
        // runs Start before Update.
        Engine.Start("Scenes/Basic", scene => {
            car = new GameObject("Car").AddComponent<DriveControls1>();
            WheelCollider[] wheels = Enumerable.Range(0, 4).Select(i => {
                GameObject wheel = new GameObject("Wheel" + i);
                wheel.transform.parent = car.transform;
                return wheel.AddComponent<WheelCollider>();
            }).ToArray();
            (car.FLWheel, car.FRWheel, car.BLWheel, car.BRWheel) = (wheels[0], wheels[1], wheels[2], wheels[3]);
            car.Power = 200f;
            car.WGRip = new AnimationCurve(new Keyframe(-0.5f, 0f), new Keyframe(0.5f, 3f));
        });
        // Input.keys is filled directly and holds until cleared, and A and D steer to -22.5 and
        // 22.5 degrees.
        Input.keys.Add(KeyCode.A);
        Engine.Frame(null);
        Assert.Equal((-22.5f, -22.5f), (car.FLWheel.steerAngle, car.FRWheel.steerAngle));
        Input.keys.Clear();
        Input.keys.Add(KeyCode.D);
        Engine.Frame(null);
        Assert.Equal((22.5f, 22.5f), (car.FLWheel.steerAngle, car.FRWheel.steerAngle));
        Assert.All(new[] { car.FLWheel, car.FRWheel, car.BLWheel, car.BRWheel }, w => Assert.Equal(200f, w.motorTorque));
        Assert.Equal(0.6f, car.FRWheel.sidewaysFriction.extremumValue, 3);
    }

    [Fact]
    public void LapsBankTheirPointsAndTimeThenMoveOnALevel() {
        Begin();
        Track(0);
        TrackControls track = Object.FindObjectOfType<TrackControls>();
        Lines("enter=Start");
        // Entering Start begins the lap at 200000 points, and that frame already takes one Drain.
        Assert.Equal(200000 - Drain, track.CurrLapPoints);
        Lines("x63", "enter=FarCheckPoint", "enter=Start");
        // One frame at Start, 63 more and one at the far checkpoint make 65 drains and 65 steps of
        // 1/64 s, banked when Start is crossed again.
        int banked = 200000 - 65 * Drain;
        Assert.Equal((banked, 65f / 64f), (PlayerPrefs.GetInt("CurPoints", 0), PlayerPrefs.GetFloat("TimeOfRun", 0f)));
        Assert.Equal(banked.ToString("000000"), track.TimeDis.text);
        Assert.Equal((false, true), (track.Barriers1Obj.activeInHierarchy, track.Barriers2Obj.activeInHierarchy));
        // A second full lap finishes level 0, and the next frame loads CarSelect with CurLvl
        // raised to 1.
        Lines("enter=FarCheckPoint", "enter=Start", "x1");
        Assert.Equal(("CarSelect", 1), (Scene(), PlayerPrefs.GetInt("CurLvl", 0)));
    }

    [Fact]
    public void CrossingWithoutTheFarCheckpointBanksNothing() {
        Begin();
        Track(0);
        Lines("enter=Start", "x10", "enter=Start");
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("CurPoints", 0), PlayerPrefs.GetFloat("TimeOfRun", 0f)));
        // Without FarCheckPoint the second crossing banks nothing and the lap keeps draining for 1
        // + 10 + 1 = 12 frames.
        Assert.Equal(200000 - 12 * Drain, Object.FindObjectOfType<TrackControls>().CurrLapPoints);
        Assert.True(GameObject.Find("Barriers1").activeInHierarchy);
    }

    [Fact]
    public void TheLastLevelEndsAtTheCompleteScreenWithTheLevelReset() {
        Begin();
        PlayerPrefs.SetInt("CurPoints", 600000);
        Track(2);
        // With 600000 points already banked, one lap at level 2 ends the run and sets CurLvl back
        // to 0.
        Lines("enter=Start", "enter=FarCheckPoint", "enter=Start", "x1");
        Assert.Equal(("CompleteScreeen", 0), (Scene(), PlayerPrefs.GetInt("CurLvl", -1)));
    }

    [Fact]
    public void AWheelOnThePenaltyAreaDrainsPointsAndPlaysTheSound() {
        Begin();
        DriveControls2 car = Track(0);
        TrackControls track = Object.FindObjectOfType<TrackControls>();
        car.FLWheel.transform.position = new Vector3(1f, 2f, 3f);
        Lines("penalty=FL");
        int before = track.CurrLapPoints;
        Lines("x1");
        // A wheel on the penalty area costs 16 points a frame on top of Drain.
        Assert.Equal(before - Drain - 16, track.CurrLapPoints);
        Assert.True(track.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(car.FLWheel.transform.position, car.FLWheel.transform.GetChild(0).position);
        Lines("penalty=none", "x1");
        Assert.False(track.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void APenaltyCountsFromAWheelOtherThanTheFrontLeft() {
        Begin();
        Track(0);
        TrackControls track = Object.FindObjectOfType<TrackControls>();
        Lines("penalty=FR", "x1");
        // WheelStats is in the order FL, FR, BL, BR, and the front-right alone starts the penalty
        // sound.
        Assert.Equal(new[] { false, true, false, false }, track.WheelStats);
        Assert.True(track.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SlippingWheelsSkidLouderTowardTheAsymptote() {
        Begin();
        DriveControls2 car = Track(0);
        AudioSource skid = car.FLWheel.transform.GetChild(0).GetComponent<AudioSource>();
        // At a slip of 0.1 the skid stays silent, and between 0.6 and 0.9 it plays louder.
        Lines("slip=0.1");
        Assert.False(skid.isPlaying);
        Lines("slip=0.6");
        float volume = skid.volume;
        Lines("slip=0.9");
        Assert.True(skid.isPlaying);
        Assert.True(skid.volume > volume);
    }

    [Fact]
    public void TheActiveSpeedGateAddsTheSpeedOnce() {
        Begin();
        Track(0);
        Lines("speed=20", "enter=SpeedGate1");
        // 4473 is 100 times the 44.7388 mph of 20 m/s with the fraction dropped, and a second
        // entry adds nothing.
        Assert.Equal(4473, PlayerPrefs.GetInt("CurPoints", 0));
        Lines("enter=SpeedGate1");
        Assert.Equal(4473, PlayerPrefs.GetInt("CurPoints", 0));
    }

    [Fact]
    public void DashboardAndSignShowTheCarAndTheLapPoints() {
        Begin();
        DriveControls2 car = Track(0);
        TrackControls track = Object.FindObjectOfType<TrackControls>();
        Lines("AButt", "Throttle=1 speed=10", "x1");
        Slider rpm = Find<Slider>("RPMSlider");
        Assert.Equal((car.Tors[0], 7000f), (rpm.value, rpm.maxValue));
        // 22.37 mph shows as "022", and the RPM slider holds the engine rpm against a 7000
        // maximum.
        Assert.Equal(("022", "1"), (Find<Text>("Speed").text, Find<Text>("Gear").text));
        // Adding one Drain covers the frame that Game.Play runs, so the sign in its output reads
        // 123456.
        track.CurrLapPoints = 123456 + Drain;
        Assert.Contains(" sign 123456 ", Game.Play("x1"));
    }
}
