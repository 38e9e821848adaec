/*
 * Nudges the object back and forth along x, 0.15 to either side of its starting position,
 * switching every 0.2 seconds for as long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenShuterPointing : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Pointing());
    }    
    
    IEnumerator Pointing()
    {
        // The start position is saved once, so the swing stays centred and never drifts.
        Vector3 pos = transform.position;
        while (true)
        {
            for (int i = 0; i < 5; i++)
            {
                transform.position = new Vector3(pos.x + .15f, pos.y, pos.z);
                yield return new WaitForSeconds(.2f);
                transform.position = new Vector3(pos.x - .15f, pos.y, pos.z);
                yield return new WaitForSeconds(.2f);
            }
            

        }
    }
}
