using UnityEngine;
using PRIDALIN;

public class InputEnabble : MonoBehaviour
{
    // Use this for initialization
	
    void Start()
    {
        // Any scene with this component turns click handling back on when it starts.
        InputX.enabled = true;
    }
}
