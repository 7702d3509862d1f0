/*
 * Keeps a wheel mesh on its WheelCollider's pose, reports penalty-surface contact to
 * TrackControls, and plays a skid sound while slip exceeds the friction extremum.
 */
using UnityEngine;

public class WheelPos : MonoBehaviour {

	public WheelCollider W;
	public Vector3 WPos;
	public Quaternion WRot;
	public WheelHit Wh;
	public float FSlip;
	public float SSlip;
	public AudioSource Skidz;
	public Vector2 CurVec;
	public Vector2 ExtremeVec;
	public Vector2 LimitVec;

	void Start () {
		W = transform.parent.gameObject.GetComponent<WheelCollider>();
		// The radius is half the mesh's world-space bounds height.
		W.radius = GetComponent<MeshRenderer>().bounds.size.y/2f;
		Skidz = GetComponent<AudioSource>();
	}

	void Update () {
		W.GetWorldPose(out WPos, out WRot);
		transform.position = WPos;
		transform.rotation = WRot;

		if(W.GetGroundHit(out Wh)){

			if(	Wh.collider.gameObject.tag == "PenaltyArea"){
				// TrackControls must sit five parents up, and the collider's sibling index must be
				// 0 to 3.
				transform.parent.parent.parent.parent.parent.GetComponent<TrackControls>().WheelStats[transform.parent.GetSiblingIndex()] = true;
			}else{
				transform.parent.parent.parent.parent.parent.GetComponent<TrackControls>().WheelStats[transform.parent.GetSiblingIndex()] = false;
			}


			FSlip = Wh.forwardSlip;
			SSlip = Wh.sidewaysSlip;
			CurVec = new Vector2(FSlip, SSlip);
			ExtremeVec = new Vector2(W.forwardFriction.extremumSlip,W.sidewaysFriction.extremumSlip);
			LimitVec = new Vector2(W.forwardFriction.asymptoteSlip, W.sidewaysFriction.asymptoteSlip);

			if(CurVec.magnitude > ExtremeVec.magnitude){

				if(!Skidz.isPlaying){
					Skidz.Play();
				}
				// Lerp clamps its third argument to 0..1, so the volume stays between the two slip
				// magnitudes.
				Skidz.volume = Mathf.Lerp(ExtremeVec.magnitude, LimitVec.magnitude, CurVec.magnitude);

			}else{
				if(Skidz.isPlaying){
					Skidz.Pause();
				}
			}
			
		}else{
			if(Skidz.isPlaying){
				Skidz.Pause();
			}
		}

	}
}
