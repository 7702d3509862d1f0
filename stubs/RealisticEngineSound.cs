// Stand-in for the RealisticEngineSound asset's engine-sound component: it keeps what the car feeds it,
// and makes no sound. Compiled with the game's scripts, as Unity compiles asset scripts.
using UnityEngine;

public class RealisticEngineSound : MonoBehaviour {
    public float maxRPMLimit;
    public float engineCurrentRPM;
    public float gasPedalValue;
}
