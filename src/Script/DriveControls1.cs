using UnityEngine;

/// <summary>
/// Keyboard-only drive: a fixed Power on all four wheels with digital steering and no braking.
/// </summary>
public class DriveControls1 : MonoBehaviour {
    /*//////////////////////////////
     * Working base script for the vehicle
     * Vehicle only move forward and steers
     */////////////////////////////////////
     
    /*/////////////////////
     * Script that converts users input
     * into usable values for the vehicle
     *////////////////////
    public WheelCollider FLWheel; //need reference to most wheels on the car
    public Vector3 FLWPos;
    public Quaternion FLWRot;
    public WheelCollider FRWheel;
    public WheelCollider BLWheel;
    public WheelCollider BRWheel;
    public float Power; //amount of torque being sent to the wheels
    public float SA; //Steering  Angle
    public float MAXAngle; //Max Degress the vehice can turn;
    public AnimationCurve WGRip; //output tier of how much gip each wheel gets
    public float GMult; //easing option for the animation curve
	// Use this for initialization
	void Start () {
        // Overwrites any inspector value on every start.
        MAXAngle = 22.5f;
	}
	
	// Update is called once per frame
	void Update () {
        //Front wheels need to know where they are in the car so
        //they can changed their componour when the vehicle is tilted
        FLWheel.GetWorldPose(out FLWPos, out FLWRot);
        // The wheel's local height tracks how far the suspension has moved, and the grip curve is
        // sampled there.
        FLWPos = FLWheel.gameObject.transform.InverseTransformPoint(FLWPos);
        GMult = WGRip.Evaluate(FLWPos.y);
        // Starts from the forward friction settings but writes them to the sideways curve only;
        // forward friction is never changed.
        WheelFrictionCurve EX = FLWheel.forwardFriction;
        EX.extremumValue = GMult * 0.4f;
        EX.extremumSlip = 0.4f;
        EX.asymptoteValue = GMult * 0.2f;
        EX.asymptoteSlip = 1.0f;
        FLWheel.sidewaysFriction = EX;
        // Repeat for the opposite Wheel
        FRWheel.GetWorldPose(out FLWPos, out FLWRot);
        FLWPos = FRWheel.gameObject.transform.InverseTransformPoint(FLWPos);
        GMult = WGRip.Evaluate(FLWPos.y);
        EX = FRWheel.forwardFriction;
        EX.extremumValue = GMult * 0.4f;
        EX.extremumSlip = 0.4f;
        EX.asymptoteValue = GMult * 0.2f;
        EX.asymptoteSlip = 1.0f;
        FRWheel.sidewaysFriction = EX;

        //Use of a digital direction in order to give the exaggerated
        //turning shown in the assets
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            if (Input.GetKey(KeyCode.D)) {
                SA = 1f;
            }
            // With both keys held this check runs last, so left wins.
            if (Input.GetKey(KeyCode.A))
            {
                SA = -1f;
            }
        }
        else
        {
            SA = 0f;
        }
        FLWheel.steerAngle =  MAXAngle * SA;
        FRWheel.steerAngle =  MAXAngle * SA;
        // Torque goes out every frame whatever the input, so the car drives whenever Power is not
        // zero.
        FLWheel.motorTorque = Power;
        FRWheel.motorTorque = Power;
        BLWheel.motorTorque = Power;
        BRWheel.motorTorque = Power;
    }
}
