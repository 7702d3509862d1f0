/*
 * Each frame, reads CurrLapPoints from the TrackControls on PointsObj and formats it as six
 * digits. Each digit is turned into a number material loaded from Resources and written into a
 * fixed slot of SignObj's materials. Mats is taken from the sign once in Start, then edited and
 * assigned back every Update.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PointsDis : MonoBehaviour {
    //displays the users points in a numaric fasion
    public string PointsAmount;
    public Material[] Mats;
    public GameObject SignObj;
    public GameObject PointsObj;
	// Use this for initialization
	void Start () {
        Mats = SignObj.GetComponent<Renderer>().materials;
        // Replaced in the first Update before any digit is read.
        PointsAmount = "012345";
    }

    // Update is called once per frame
    void Update()
    {
        // The format pads to six digits, for example 42 becomes "000042", so PointsAmount[4] is
        // '4' and PointsAmount[5] is '2'.
        PointsAmount = PointsObj.GetComponent<TrackControls>().CurrLapPoints.ToString("000000");

        //Display each points value
        Mats[2] = NumCho(PointsAmount[0]);
        // Slots follow the sign model's material layout, not digit order: the leading digit goes
        // to slot 2 and the last to slot 5, so Mats needs at least seven entries.
        Mats[4] = NumCho(PointsAmount[1]);
        Mats[3] = NumCho(PointsAmount[2]);
        Mats[1] = NumCho(PointsAmount[3]);
        Mats[6] = NumCho(PointsAmount[4]);
        Mats[5] = NumCho(PointsAmount[5]);
        SignObj.GetComponent<Renderer>().materials = Mats;
    }
    //Important function
    //Converts a digit character to the needed material
    Material NumCho(char Ca)
    {
        Material Ms;
        
        // Any character that is not a digit, such as a minus sign, falls to default and shows as
        // zero.
        switch (Ca) {
            case '0':
                Ms = (Material)Resources.Load("Mats/Nums/Num0Mat");
                break;
            case '1':
                Ms = (Material)Resources.Load("Mats/Nums/Num1Mat");
                break;
            case '2':
                Ms = (Material)Resources.Load("Mats/Nums/Num2Mat");
                break;
            case '3':
                Ms = (Material)Resources.Load("Mats/Nums/Num3Mat");
                break;
            case '4':
                Ms = (Material)Resources.Load("Mats/Nums/Num4Mat");
                break;
            case '5':
                Ms = (Material)Resources.Load("Mats/Nums/Num5Mat");
                break;
            case '6':
                Ms = (Material)Resources.Load("Mats/Nums/Num6Mat");
                break;
            case '7':
                Ms = (Material)Resources.Load("Mats/Nums/Num7Mat");
                break;
            case '8':
                Ms = (Material)Resources.Load("Mats/Nums/Num8Mat");
                break;
            case '9':
                Ms = (Material)Resources.Load("Mats/Nums/Num9Mat");
                break;
            default:
                Ms = (Material)Resources.Load("Mats/Nums/Num0Mat");
                break;
        }
        return Ms;
    }
}
