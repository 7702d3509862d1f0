using UnityEngine;

/// <summary>
/// Main car script. Each frame it steers, works out engine RPM and per-wheel motor and brake
/// torque, scales tyre grip, runs the cameras and handles the reset button.
/// </summary>
public class DriveControls2 : MonoBehaviour {
    /*//////////////////////////////////
        * BIG SCRIPT!!! 
        * 
        * Controls alot of the nuts and bolts for the driving experience
        * 
        * Includes:
        * 
        *  Wheel Grip (as a factor of wheel angle)
        *  Main vehicle power
        *  How much power is sent to each wheel
        *  Camera management
        *  the list gets worse down there, ah well
        *////////////////

    public float MainBTor;
    public AnimationCurve FFSCurve; //The front forward friction settings for wheel grip
    public AnimationCurve FSSCurve; //The front sideways friction settings for wheel grip
                                    //this is that I realised that the front and back wheels need different gripping
                                    //as the front wheels will be straining against wheels at all times
                                    //performancecurve on the back should be higher
    public WheelCollider FLWheel; //These are the wheel box colliders for the vehicle
    public AnimationCurve FLGCur; //Wheel grip curve for this wheel
    public Vector3 FLWPos;
    public Quaternion FLWRot;
    public WheelCollider FRWheel;
    public AnimationCurve FRGCur; //Wheel grip curve for this wheel
    public Vector3 FRWPos;
    public Quaternion FRWRot;
    public AnimationCurve BFSCurve;
    public AnimationCurve BSSCurve;
    public WheelCollider BLWheel;
    public AnimationCurve BLGCur; //Wheel grip curve for this wheel
    public Vector3 BLWPos;
    public Quaternion BLWRot;
    public WheelCollider BRWheel;
    public AnimationCurve BRGCur; //Wheel grip curve for this wheel
    public Vector3 BRWPos;
    public Quaternion BRWRot;

    public float Power;
    /// <summary>
    /// Layout: [0] engine RPM, [1]-[4] motor torque and [5]-[8] brake torque, each in the order FL,
    /// FR, BL, BR.
    /// </summary>
    public float[] Tors; // reslut of some working torque mathc given the key runctoins before sending the numers to the wheels
    public AnimationCurve PowCurve; //The kep curve for the torque that is sent to the back wheels, maximum value decides
                                    //hte maximum speed of the vehicle
    public float MaxRPM; // The max speed of the engine loaded in from the performance curve, needs to know this for a main if statement
    /// <summary>
    /// Multiplies the physics inertia tensor once in Start, per axis; 1,1,1 leaves it unchanged.
    /// </summary>
    public Vector3 ICorrector; // works like a scale factor to make the vehicle less sensitive to collisions
                               // the vehicle is a working unit after the car's size is increased so this fixes
                               //the issue the increasd car size brings
    public float SA; // Input in Steering Angle. Used to pass the digital direction into the wheels
    public float MAXAngle; // maxium amount the steering wheels can turn in this scene
    public AnimationCurve WGRip; // Not used in this scene
    public float GMult; // Not used in this scene
    public enum DTChoices
    {
        FWD,//Only front wheels get power
        AWD,//All 4 wheels get power
        RWD//Only the back 2 wheels get power
    }

    public DTChoices DCho;

    public int CG; //Current Gear that is being displayed to the user
    /// <summary>
    /// Indexed by CG, which starts at 1, so at least two entries are needed.
    /// </summary>
    public float[] Trans; // the gear modifiers, there will be a list for part of the wheels power calc
    public float FD; //FinalDrive must keep for the power calc
    public float Speeds; //current speed in Miles Per Hour
    public int CamState; // current state of the camera choice that the player wants
    public float CamAngle; // done like the steer angle for each wheel and the driving input thats for rotation of the scene
    public Transform OverCarCamLoc; // Abstract represenation of where the Camera should be
    public Transform HoodCamLoc;
    public Transform BumberCamLoc;

    public int PaintNum; // Abstract representation of the material scheme used by the player
	public Material[] Mats; //actual materials for the vehicle
    public Transform ResetLocTrans; //Tracks when and where the vehicle should be reset
    public GameObject SpeedGate;

	void Start () {
        //set wheel location to the controller if any board space is avaialble
        FLWheel = transform.GetChild(0).gameObject.GetComponent<WheelCollider>();
        FRWheel = transform.GetChild(1).gameObject.GetComponent<WheelCollider>();
        BLWheel = transform.GetChild(2).gameObject.GetComponent<WheelCollider>();
        BRWheel = transform.GetChild(3).gameObject.GetComponent<WheelCollider>();

        //Sets the wheel grip curve
        FLGCur = WheelGripCalc(FLWheel);
        FRGCur = WheelGripCalc(FRWheel);
        BLGCur = WheelGripCalc(BLWheel);
        BRGCur = WheelGripCalc(BRWheel);

        MAXAngle = 22.5f;
        Tors = new float[9];
        OverCarCamLoc = transform.GetChild(4).GetChild(0);
        HoodCamLoc = transform.GetChild(4).GetChild(1);
        BumberCamLoc = transform.GetChild(4).GetChild(2);
        // Curve keys are sorted by time, so the last key is the highest RPM the curve covers;
        // PowCurve needs at least one key.
        MaxRPM = PowCurve.keys[PowCurve.length - 1].time;
        //To make sound track work correctly
        GetComponent<RealisticEngineSound>().maxRPMLimit = MaxRPM;
        //Vehicles are generally done in first gear in real life so I want to follow this
        CG = 1;

        //Make the vehicle less sensitive to hits
        GetComponent<Rigidbody>().inertiaTensor = new Vector3(
            GetComponent<Rigidbody>().inertiaTensor.x * ICorrector.x,
            GetComponent<Rigidbody>().inertiaTensor.y * ICorrector.y,
            GetComponent<Rigidbody>().inertiaTensor.z * ICorrector.z);

        //sets the paint color before the player can alter it
        Mats = GetComponent<Renderer>().materials;
        // PaintNum here is the material slot to repaint, and PaintCol is the colour index saved in
        // car select. TrackControls must sit exactly three parents up.
        Mats[PaintNum] = transform.parent.parent.parent.GetComponent<TrackControls>().PaintOps[PlayerPrefs.GetInt("PaintCol", 0)];
        GetComponent<Renderer>().materials = Mats;

        //Thise tells where the vehicle should be brought back after crashing in the next few lines
        ResetLocTrans = transform.parent;
	}
	
	void Update () {
        //Wheel Control Section

        SA = Input.GetAxis("Steering"); // real direction input
        FLWheel.steerAngle = SA * MAXAngle; //set steering angle
        FRWheel.steerAngle = SA * MAXAngle; //set steering angle
        // Uses the gear from before GearChange runs, so a shift takes effect on the next frame.
        Tors = DriveTrainCals(DCho); // takes the DTchoice to ensure the right wheels are getting power
        CG = GearChange(CG); //Change the gear basedon the player object
        //send torques to wheels
        WheelControls(FLWheel, Tors[1], Tors[5]);
        WheelControls(FRWheel, Tors[2], Tors[6]);
        WheelControls(BLWheel, Tors[3], Tors[7]);
        WheelControls(BRWheel, Tors[4], Tors[8]);

        //Tire Gripping Section
        WheelGripMod(FLWheel, FLWPos, FLGCur, FFSCurve, FSSCurve);
        WheelGripMod(FRWheel, FRWPos, FRGCur, FFSCurve, FSSCurve);
        WheelGripMod(BLWheel, BLWPos, BLGCur, BFSCurve, BSSCurve);
        WheelGripMod(BRWheel, BRWPos, BRGCur, BFSCurve, BSSCurve);
        //grip mod calc
        GetComponent<RealisticEngineSound>().engineCurrentRPM = Tors[0];
        //Set the engine velocity for the main engine sound
        GetComponent<RealisticEngineSound>().gasPedalValue = Input.GetAxis("Throttle");

        //Change which camera is displayed
        CameraPos(CamState);

        // Local forward velocity in m/s times 2.23694 gives mph, e.g. 20 m/s is 44.74 mph.
        // Reversing gives a negative value.
        Speeds = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z*2.23694f;

        //tell the vehicle what colors are being used
        Mats = GetComponent<Renderer>().materials;

        // Moves the car to the latest reset point and stops its linear motion.
        if (Input.GetButtonUp("DUp")) {
            //reset position and motion
            transform.position = ResetLocTrans.position;
            transform.rotation = ResetLocTrans.rotation;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
	}

    /// <summary>
    /// Returns a fresh nine-entry array laid out like Tors.
    /// </summary>
    float[] DriveTrainCals(DTChoices DChoss){
        float[] Tor = new float[9]; //Torques to return to main function
        // Starting value is always replaced below.
        float RMIN = 70f; //At a certain RPM of the wheels. the engine should fall below idle

        float CBTor = MainBTor;

        switch (DChoss) //pick the correct drivetrain and filter the torque that is being sent through it
        {
            case DTChoices.FWD:
                if (FLWheel.rpm > FRWheel.rpm)
                {
                    // Engine RPM follows the faster driven wheel: 300 rpm × gear 3.0 × final drive
                    // 3.5 = 3150.
                    Tor[0] = FLWheel.rpm * Trans[CG] * FD;
                }
                else
                {
                    Tor[0] = FRWheel.rpm * Trans[CG] * FD;
                }
                break;
            case DTChoices.RWD:
                if (BLWheel.rpm > BRWheel.rpm)
                {
                    Tor[0] = BLWheel.rpm * Trans[CG] * FD;
                }
                else
                {
                    Tor[0] = BRWheel.rpm * Trans[CG] * FD;
                }
                break;
            case DTChoices.AWD:
                // AWD takes the fastest of all four wheels.
                float FastRPM = FLWheel.rpm; //fastest spinning wheel
                if (FastRPM < FRWheel.rpm)
                {
                    FastRPM = FRWheel.rpm;
                }
                if (FastRPM < BRWheel.rpm)
                {
                    FastRPM = BRWheel.rpm;
                }
                if (FastRPM < BLWheel.rpm)
                {
                    FastRPM = BLWheel.rpm;
                }
                Tor[0] = FastRPM * Trans[CG] * FD;
                break;
        }
        
        //Gear the engine sound to the current RPM
        //but cut it off if it hits the maxRPM

        if (Tor[0] > MaxRPM)
        {
            RMIN = 0;
        }
        else {
            RMIN = PowCurve.Evaluate(Tor[0])*FD*Trans[CG]*Input.GetAxis("Throttle");
        }

        switch (DChoss)
        {
            case DTChoices.FWD:
                // Driven wheels share the torque equally. Undriven wheels get a small fixed torque
                // (1 or 3) that does not depend on the engine.
                Tor[1] = RMIN / 2;
                Tor[2] = RMIN / 2;
                Tor[3] = 1;
                Tor[4] = 1;
                break;
            case DTChoices.AWD:
                Tor[1] = RMIN/4;
                Tor[2] = RMIN/4;
                Tor[3] = RMIN/4;
                Tor[4] = RMIN/4;
                break;
            case DTChoices.RWD:
                Tor[1] = 3;
                Tor[2] = 3;
                Tor[3] = RMIN/2;
                Tor[4] = RMIN/2;
                break;
        }

        

        // The Brakes axis scales MainBTor, so 0.5 on the axis gives half the brake torque.
        CBTor *= Input.GetAxis("Brakes");
        //Apply Brake Torque
        if (FLWheel.transform.GetChild(0).gameObject.GetComponent<WheelPos>().FSlip < FLWheel.forwardFriction.extremumSlip * -1f)
        {
            Tor[5] = 0;
        }
        else {
            Tor[5] = CBTor;
        }

        if (FRWheel.transform.GetChild(0).gameObject.GetComponent<WheelPos>().FSlip < FRWheel.forwardFriction.extremumSlip * -1f)
        {
            Tor[6] = 0;
        }
        else
        {
            Tor[6] = CBTor;
        }

        if (BLWheel.transform.GetChild(0).gameObject.GetComponent<WheelPos>().FSlip < BLWheel.forwardFriction.extremumSlip * -1f)
        {
            Tor[7] = 0;
        }
        else
        {
            Tor[7] = CBTor;
        }
        if (BRWheel.transform.GetChild(0).gameObject.GetComponent<WheelPos>().FSlip < BRWheel.forwardFriction.extremumSlip * -1f)
        {
            Tor[8] = 0;
        }
        else
        {
            Tor[8] = CBTor;
        }

        return Tor;
    }

    /// <summary>
    /// Motor and brake cancel each other. Tor 200 with BTor 50 gives motor 150. Tor -200 gives
    /// motor -150. Tor 30 gives brake 20, and Tor -30 gives brake 80.
    /// </summary>
    void WheelControls(WheelCollider W, float Tor, float BTor)
    {
        //directs where torques should be directed
        if (Mathf.Abs(Tor) > BTor)
        {
            if (Tor > 0)
            {
                W.brakeTorque = 0;
                W.motorTorque = Tor - BTor;
            }
            else
            {
                W.brakeTorque = 0;
                W.motorTorque = BTor + Tor;
            }
        }
        else
        {
            W.motorTorque = 0;
            W.brakeTorque = BTor - Tor;
        }
    }

    /// <summary>
    /// Scales the forward and sideways friction by the suspension-position grip and by tilt. Key 1
    /// sets extremum and key 2 sets asymptote, so both curves need at least three keys.
    /// </summary>
    void WheelGripMod(WheelCollider W, Vector3 WPoss, AnimationCurve GCur, AnimationCurve FSCur, AnimationCurve SSCur)
    {
        //Helper method used to change the wheel gripping curves
        WheelFrictionCurve EX = W.forwardFriction;
        WheelFrictionCurve SX = W.sidewaysFriction;

        // Cosine of the angle between the wheel's up and world up: 1 when upright, 0 on its side
        // and below 0 past that, which shrinks grip or turns it negative.
        float TiltDot = Vector3.Dot(Vector3.Normalize(Physics.gravity * -1), W.gameObject.transform.TransformDirection(Vector3.up));
        //Needed to avoid problems on extream inclines. Probably an early polling error becasue as the value
        //Gets to 0 the vehicle slips and flips and eventually goes through the terrain or something


        W.GetWorldPose(out WPoss, out FLWRot);
        // Local height of the wheel, which is what the grip curve is keyed on.
        WPoss = W.gameObject.transform.InverseTransformPoint(WPoss);
        EX.extremumSlip = FSCur.keys[1].time;
        EX.extremumValue = FSCur.keys[1].value * GCur.Evaluate(WPoss.y)* TiltDot;
        EX.asymptoteSlip = FSCur.keys[2].time;
        EX.asymptoteValue = FSCur.keys[2].value * GCur.Evaluate(WPoss.y)* TiltDot;

        SX.extremumSlip = SSCur.keys[1].time;
        SX.extremumValue = SSCur.keys[1].value * GCur.Evaluate(WPoss.y)* TiltDot;
        SX.asymptoteSlip = SSCur.keys[2].time;
        SX.asymptoteValue = SSCur.keys[2].value * GCur.Evaluate(WPoss.y)* TiltDot;

        W.forwardFriction = EX;
        W.sidewaysFriction = SX;
    }

    /// <summary>
    /// Grip curve from 0 at full suspension droop to 2 at the compression half of a quarter of the
    /// car's weight would cause, with flat tangents at both keys.
    /// </summary>
    AnimationCurve WheelGripCalc(WheelCollider W)
    {
        // One Time Function
        // Sets up the wheel grip curve to what is best for this vehicle
        // yea could be done by hand but this is a bit nicer!
        AnimationCurve GCur;

        // A quarter of the mass per wheel. The wheel's direct parent must carry the Rigidbody.
        float VehWeight = W.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().mass/4;

        // E.g. 1200 kg and spring 35000: 300 × 9.81 × 0.5 / 35000 ≈ 0.042, so the top key sits at
        // about 0.042.
        GCur = new AnimationCurve(new Keyframe(W.suspensionDistance * -1,0f), //Time Val 1 and Keyframe val
                            new Keyframe(VehWeight * 9.81f * .5f / W.suspensionSpring.spring,2f));//Tval 1 Kval 2

        return GCur;
    }

    /// <summary>
    /// Draws the view from CState, the value before this call's Y press, so a new view appears one
    /// frame after CamState changes.
    /// </summary>
    void CameraPos(int CState)
    {
        //Simple swap camera state and graphics function that just turns on and off the right game object
        bool Chos = Input.GetButtonUp("YButt");
        if (Chos)
        {
            // Cycles 0, 1, 2 and back to 0.
            if (CamState > 1)
            {
                CamState = 0;
            }
            else
            {
                CamState += 1;
            }
        }
        
        Vector2 CTot = new Vector2(Input.GetAxis("RXAxis"), Input.GetAxis("RYAxis"));

        // A 0.25 deadzone on the right stick; inside it the view faces forward.
        if (CTot.magnitude > .25f)
        {
            // Vector2.Angle is unsigned (0-180), so the sign is taken from x: stick right gives a
            // negative angle.
            if (CTot.x > 0)
            {
                CamAngle = Vector2.Angle(Vector2.up, CTot) * -1;
            }
            else
            {
                CamAngle = Vector2.Angle(Vector2.up, CTot);
            }
        }
        else {
            CamAngle = 0;
        }

        //Set up the camera positions
        switch (CState) {
            case 0:
                OverCarCamLoc.gameObject.SetActive(true);
                HoodCamLoc.gameObject.SetActive(false);
                BumberCamLoc.gameObject.SetActive(false);
                OverCarCamLoc.localRotation = Quaternion.Euler(0, CamAngle, 0);
                break;
            case 1:
                if (CamAngle < 0)
                {
                    // Shifted into 0-360 so the sectors below can be compared directly.
                    CamAngle = CamAngle + 360f;
                }
                OverCarCamLoc.gameObject.SetActive(false);
                HoodCamLoc.gameObject.SetActive(true);
                BumberCamLoc.gameObject.SetActive(false);
                if (CTot.magnitude > .25f)
                {
                    // 45-135 uses child 2, 135-225 child 1, 225-315 child 4 and 315 or more child
                    // 3. At 45 or less the camera keeps its last pose.
                    if (CamAngle > 45f)
                    {
                        if (CamAngle < 135f)
                        {
                            HoodCamLoc.GetChild(0).position = HoodCamLoc.GetChild(2).position;
                            HoodCamLoc.GetChild(0).rotation = HoodCamLoc.GetChild(2).rotation;
                        }
                        else if (CamAngle < 225f)
                        {
                            HoodCamLoc.GetChild(0).position = HoodCamLoc.GetChild(1).position;
                            HoodCamLoc.GetChild(0).rotation = HoodCamLoc.GetChild(1).rotation;
                        }
                        else if (CamAngle < 315f)
                        {
                            HoodCamLoc.GetChild(0).position = HoodCamLoc.GetChild(4).position;
                            HoodCamLoc.GetChild(0).rotation = HoodCamLoc.GetChild(4).rotation;
                        }
                        else {
                            HoodCamLoc.GetChild(0).position = HoodCamLoc.GetChild(3).position;
                            HoodCamLoc.GetChild(0).rotation = HoodCamLoc.GetChild(3).rotation;
                        }
                    }
                }
                else {
                    // With the stick released, child 0 takes child 1's pose.
                    HoodCamLoc.GetChild(0).position = HoodCamLoc.GetChild(1).position;
                    HoodCamLoc.GetChild(0).rotation = HoodCamLoc.GetChild(1).rotation;
                }
                break;
            case 2:
                OverCarCamLoc.gameObject.SetActive(false);
                HoodCamLoc.gameObject.SetActive(false);
                BumberCamLoc.gameObject.SetActive(true);
                // Same sector mapping as the hood camera, with the bumper rig's children.
                if (CamAngle < 0)
                {
                    CamAngle = CamAngle + 360f;
                }
                if (CTot.magnitude > .25f)
                {
                    if (CamAngle > 45f)
                    {
                        if (CamAngle < 135f)
                        {
                            BumberCamLoc.GetChild(0).position = BumberCamLoc.GetChild(2).position;
                            BumberCamLoc.GetChild(0).rotation = BumberCamLoc.GetChild(2).rotation;
                        }
                        else if (CamAngle < 225f)
                        {
                            BumberCamLoc.GetChild(0).position = BumberCamLoc.GetChild(1).position;
                            BumberCamLoc.GetChild(0).rotation = BumberCamLoc.GetChild(1).rotation;
                        }
                        else if (CamAngle < 315f)
                        {
                            BumberCamLoc.GetChild(0).position = BumberCamLoc.GetChild(4).position;
                            BumberCamLoc.GetChild(0).rotation = BumberCamLoc.GetChild(4).rotation;
                        }
                        else {
                            BumberCamLoc.GetChild(0).position = BumberCamLoc.GetChild(3).position;
                            BumberCamLoc.GetChild(0).rotation = BumberCamLoc.GetChild(3).rotation;
                        }
                    }
                }
                else {
                    BumberCamLoc.GetChild(0).position = BumberCamLoc.GetChild(1).position;
                    BumberCamLoc.GetChild(0).rotation = BumberCamLoc.GetChild(1).rotation;
                }
                break;
        }
    }

    /// <summary>
    /// UButt steps down and AButt steps up, clamped to 0 through Trans.Length - 1.
    /// </summary>
    int GearChange(int CG)
    {
        //Simple up and down number ger
        if (Input.GetButtonUp("UButt") && CG > 0)
        {
            CG -= 1;
        }
        if (Input.GetButtonUp("AButt") && CG < Trans.Length - 1)
        {
            CG += 1;
        }
        return CG;
    }

    /// <summary>
    /// Each layer 11 trigger entered becomes the new reset point.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        //Sets reset location as the latest detected reset point
        if (other.gameObject.layer == 11)
        {
            ResetLocTrans = other.transform;
        }
    }
}
