/*
 * Scales the object's local x once at start by ScreenX.aspectRatio divided by 1.5; at an aspect of
 * 2, for example, x = 3 becomes 4.
 */
using UnityEngine;



public class Reposition : MonoBehaviour
{
    private Transform t;

    private float referenceAspect;

    // Use this for initialization
    void Start()
    {
        referenceAspect = 1.5f;

        t = transform;

        Vector3 pos = t.localPosition;

        pos.x = PRIDALIN.ScreenX.aspectRatio * pos.x / referenceAspect;

        transform.localPosition = pos;

    }
}
