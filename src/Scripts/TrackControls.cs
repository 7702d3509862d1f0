/*
 * Scores laps from a points pool that drains about one point per elapsed millisecond, and about
 * twice as fast while any wheel reports a penalty surface. TimReset arms the lap on its first
 * call. Once CheckPointCross is set, it banks points and time, may load another scene, then swaps
 * the active barrier set and speed gate. WheelStats is shared state that wheel scripts write and
 * PointLossCounter reads. Update also copies the car's drive values onto the gauge UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrackControls : MonoBehaviour {

	public bool FirstLineCross;
	public bool CheckPointCross;
	public float LapStartTime;
	public int TotalPoints;
	public int CurrLapPoints;
	public int StartLapAmtL1;
	public bool[] WheelStats;
	public Text TimeDis;
	public GameObject CarObj;
	public GameObject GaugesObj;
	public GameObject RPMRef;
	public int CurLevel;
	public int[] MoveOnLvl;
	public Material[] PaintOps;
	public Material[] CarPaints;
	public AudioSource PenSound;
	public GameObject Barriers1Obj;
	public GameObject Barriers2Obj;
	public Transform SpeedGatesTrans;

	void Start (){

		FirstLineCross = false;
		// Level and points persist in PlayerPrefs across scene loads. The level picks which child
		// of the first child to show, so it must be below that child's count.
		CurLevel = PlayerPrefs.GetInt("CurLvl", 0);
		TotalPoints = PlayerPrefs.GetInt("CurPoints", 0);
		transform.GetChild(0).GetChild(CurLevel).gameObject.SetActive(true);
		LapStartTime = Time.time;
		// This opening pool is replaced by StartLapAmtL1 on the first TimReset call, so it only
		// drains before the lap is armed.
		CurrLapPoints = 400000;
		StartLapAmtL1 = 200000;
		WheelStats = new bool[4];

		CarObj = GameObject.FindGameObjectWithTag("CarBody");
		GaugesObj = GameObject.FindWithTag("Gauges");
		RPMRef = GaugesObj.transform.GetChild(1).GetChild(0).gameObject;

		PenSound = GetComponent<AudioSource>();

		Barriers1Obj.SetActive(true);
		Barriers2Obj.SetActive(false);

		SpeedGatesTrans.GetChild(0).gameObject.SetActive(true);
		SpeedGatesTrans.GetChild(0).gameObject.GetComponent<SpeedGateControl>().IsClean = true;

		SpeedGatesTrans.GetChild(1).gameObject.SetActive(false);

	}

	void Update () {

		// At 60 fps deltaTime is about 0.0167, so flooring costs 16 points per frame.
		// PointLossCounter's rounding adds 17 more while a wheel is penalised.
		CurrLapPoints = CurrLapPoints - (PointLossCounter() + Mathf.FloorToInt(Time.deltaTime * 1000f));

		if(CurrLapPoints <= 0){
			CurrLapPoints = 0;
		}

		RPMRef.GetComponent<Slider>().value = CarObj.GetComponent<DriveControls2>().Tors[0];
		RPMRef.GetComponent<Slider>().maxValue = CarObj.GetComponent<DriveControls2>().MaxRPM;
		GaugesObj.transform.GetChild(2).GetChild(1).gameObject.GetComponent<Text>().text = CarObj.GetComponent<DriveControls2>().Speeds.ToString("000");
		GaugesObj.transform.GetChild(2).GetChild(2).gameObject.GetComponent<Text>().text = GearDis(CarObj.GetComponent<DriveControls2>().CG);

	}

	public int PointLossCounter(){

		int PointLossAm = 0;
		bool AreaReady = false;

		// Each of the four slots is set by the wheel whose collider has that sibling index.
		if(WheelStats[0] || WheelStats[1] || WheelStats[2] || WheelStats[3] ){
			AreaReady = true;
		}

		if(AreaReady == true){

			PointLossAm = Mathf.RoundToInt(Time.deltaTime * 1000f);

			if(!PenSound.isPlaying){
				PenSound.Play();
			}

		}else{ 
		
			if(PenSound.isPlaying){
				PenSound.Pause();
			}

		}

		return PointLossAm;
	}


	public void TimReset(){

		if(!FirstLineCross){
			TimeDis.text = PlayerPrefs.GetInt("CurPoints", 0).ToString ("000000");
			LapStartTime = Time.time;
			FirstLineCross = true;
			CurrLapPoints =  StartLapAmtL1;
		}else if(CheckPointCross == true){
			// Run time and points keep accumulating in PlayerPrefs across laps and levels.
			PlayerPrefs.SetFloat("TimeOfRun", ((Time.time - LapStartTime) + PlayerPrefs.GetFloat("TimeOfRun", 0f)));
			PlayerPrefs.SetInt("CurPoints", CurrLapPoints + PlayerPrefs.GetInt("CurPoints",0) );
			TimeDis.text = PlayerPrefs.GetInt("CurPoints", 0).ToString ("000000");

			if(PlayerPrefs.GetInt("CurPoints",0) > MoveOnLvl[CurLevel]){

				// Thresholds are indexed by level. With four entries, levels 0 and 1 advance,
				// while level 2 finishes the run and resets the level to 0.
				if(CurLevel < MoveOnLvl.Length - 2){
					int curLev =  PlayerPrefs.GetInt("CurLvl", 0) + 1;
					PlayerPrefs.SetInt("CurLvl", curLev);
					SceneManager.LoadScene("Scenes/CarSelect", LoadSceneMode.Single);
					Cursor.lockState = CursorLockMode.Locked;
				}else{
					PlayerPrefs.SetInt("CurLvl", 0);
					SceneManager.LoadScene("Scenes/CompleteScreeen", LoadSceneMode.Single);
					Cursor.lockState = CursorLockMode.Locked;
				}
				}
		
			CurrLapPoints = StartLapAmtL1;
			CheckPointCross = false;

			// Alternates between the two barrier layouts after each banked lap, enabling the
			// matching speed gate and marking it clean.
			if(Barriers1Obj.activeInHierarchy){
				Barriers1Obj.SetActive(false);
				Barriers2Obj.SetActive(true);

				SpeedGatesTrans.GetChild(0).gameObject.SetActive(true);
				SpeedGatesTrans.GetChild(0).gameObject.GetComponent<SpeedGateControl>().IsClean = true;

				SpeedGatesTrans.GetChild(1).gameObject.SetActive(false);
			}else{
				Barriers1Obj.SetActive(true);
				Barriers2Obj.SetActive(false);
				SpeedGatesTrans.GetChild(1).gameObject.SetActive(true);
				SpeedGatesTrans.GetChild(1).gameObject.GetComponent<SpeedGateControl>().IsClean = true;

				SpeedGatesTrans.GetChild(0).gameObject.SetActive(false);
			}

			LapStartTime = Time.time;
		}
	}



	public string GearDis(int Gs){

		string GsS = string.Empty;

		// Gear code 0 shows R and 1 shows N. Higher codes show one less, so 3 shows "2", and
		// negative codes show P.
		if(Gs > 1){
			GsS = (Gs - 1).ToString ("0");
		}else{
			if(Gs == 0){
				GsS = "R";
			}else{
				GsS = "P";
			}
			if(Gs == 1){
				GsS = "N";
			}
		}


		return GsS;
	}

}
