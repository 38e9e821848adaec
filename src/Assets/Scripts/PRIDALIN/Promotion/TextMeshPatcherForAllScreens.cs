/*
 * A component that sets IdealScreenWeight to 2000; its Start does no work.
 */
using UnityEngine;

public class TextMeshPatcherForAllScreens : MonoBehaviour {

    private float IdealScreenWeight = 2000f;

    void Start() {

    }
}
