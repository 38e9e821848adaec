/*
 * Lets the player pick up one of five service tools by clicking it, drag it across the engine bay
 * and release it, while clicking the key object switches the engine on and off. Update raycasts on
 * a press and hands the hit name to CheckForDrag. While isDrag is set, Update moves the held tool
 * every frame. On release, or when noDragableWhenHit forces one, it sends the tool back and shows
 * the hidden tool slots again after a delay. The held Transform and several flags are static, so
 * other scripts can see and set the drag state, and CollisionManaging's fuel, water, oil and
 * readyFan flags link this script to the collision side. Tools can be picked up and popups bounced
 * only while onOffKey is true, that is, while the key is off.
 */
using PRIDALIN;
using System.Collections;
using UnityEngine;

public class DragScript : MonoBehaviour

{
    public Camera Cam;

    /// <summary>
    /// Name of the held tool's GameObject, set on pick-up and cleared when the tool is dropped; it
    /// is static so other scripts can read which tool is held.
    /// </summary>
    public static string nameOfDragObj = null;

    public PRIDALINAnimationCurve curve;

    public Transform[] toolBox;

    public Transform[] toolBoxForScaling;

    /// <summary>
    /// Set true 0.5 s after an ordinary drop; nothing here sets it back to false.
    /// </summary>
    public static bool resetAnim = false;

    public Animator fuelAnim, waterAnim, oilAnim, EngineFan, keyPressAnim;

    public Transform carKey;

    public Transform carEngineForvibrate;

    /// <summary>
    /// Materials faded to alpha 0.5 while the engine runs and restored to 1 when it stops or when
    /// this component is disabled.
    /// </summary>
    public Material[] decreaseAlphaWhenKeyIsOn;

    public GameObject panuPointing, batteryPointing;

    /// <summary>
    /// Tool being dragged. It is cleared only from delayed callbacks, so it is still valid when the
    /// drop animation starts.
    /// </summary>
    static public Transform trans = null;
    private Ray ray;
    private RaycastHit hit;
    private string nameOfHitObject;
    private Vector3 movePos;
    public static bool isDrag = false;
    /// <summary>
    /// Forces the release branch in Update even without a mouse-up; it is cleared at the end of
    /// that branch, so it acts for one frame.
    /// </summary>
    public static bool noDragableWhenHit = false;

    public ParticleSystem batteryCompParticle, panuParticle;

    bool isVibrateEngine = false;

    public GameObject[] dragabbleObject;

    public Transform oilPlugTest;

    public AudioClip TapClip, notReadyEngineClip, readyEngineClip;

    public GameObject batteryPopupActiveOrNot;

    private void OnEnable()
    {
        // Resets the charge flag each time the component is enabled, so the battery particle can
        // play once more after every enabling.
        isBatteryFull = false;
    }

    void Update()
    {
        if (InputX.GetMouseButtonDown(0))
        {
            ray = Cam.ScreenPointToRay(InputX.mousePosition);
            // Only colliders within 50 units of the camera are picked; a miss leaves the previous
            // hit name in place.
            if (Physics.Raycast(ray, out hit, 50))
            {
                nameOfHitObject = hit.collider.gameObject.name;
                CheckForDrag();
            }
        }
        else if (InputX.GetMouseButtonUp(0) || noDragableWhenHit)
        {
            // Every release slides the oil plug back to its resting local position, undoing the
            // pull started by clicking OilDrag.
            Animation2D.DoAnimate(oilPlugTest, new Vector3(-2.28f, -0.75f, -0.48f), Animation2D.AnimationMode.LocalPosition, false, 0, curve, 1, Vector3.one);

            CollisionScript.nameOfCollider = null;
            CollisionManaging.oneTime = true;
            panuPointing.SetActive(false);
            batteryPointing.SetActive(false);
            isDrag = false;
            
            if (trans != null)
            {
                // Input stays off until a delayed callback below turns it back on, so no other
                // tool can be grabbed during the return animation.
                InputX.enabled = false;
                if ((nameOfHitObject =="battery_charger" || nameOfHitObject == "panu") && noDragableWhenHit)
                {
                    // The name is copied so the 3.5 s callback still knows which tool was used
                    // after the field is cleared.
                    string tempString = nameOfHitObject;
                    nameOfHitObject = null;
                    // Forced drop on the battery or the fan: the tool stays in place for 3.5 s and
                    // then sinks to local y -3. The battery particle plays only on the first
                    // charge since enabling, and the fan particle only while readyFan is false.
                    CallBackDelay.Instance.WaitAndCall(3.5f, () =>
                    {
                        Animation2D.DoAnimate(trans, new Vector3(trans.localPosition.x, -3, 0), Animation2D.AnimationMode.LocalPosition, false, 0, curve, 0.5f, Vector3.one);
                        if(tempString == "battery_charger" && !isBatteryFull)
                        {
                            isBatteryFull = true;
                            batteryCompParticle.Play();
                            AudioManager.Instance.PlayParticleSound();
                        }
                        else if(tempString=="panu" && !CollisionManaging.readyFan)
                        {
                            panuParticle.Play();
                            AudioManager.Instance.PlayParticleSound();
                        }
                        nameOfHitObject = null;
                    });
                    // At 4 s, half a second after the tool starts sinking, input and drag state
                    // are cleared and only slots 3 and 4 (battery and fan) are shown again.
                    CallBackDelay.Instance.WaitAndCall(4.0f, () =>
                    {
                        InputX.enabled = true;
                        isDrag = false;

                        nameOfDragObj = null;
                        nameOfHitObject = null;
                        trans = null;
                        dragabbleObject[3].SetActive(true);
                        dragabbleObject[4].SetActive(true);
                    });
                }
                else
                {
                    if (!noDragableWhenHit)
                    {
                        // trans is cleared only inside this callback, after DoAnimate below has
                        // already read it; all five slots reappear because any tool may have been
                        // held.
                        CallBackDelay.Instance.WaitAndCall(0.5f, () =>
                        {
                            resetAnim = true;
                            trans = null;
                            InputX.enabled = true;
                            dragabbleObject[0].SetActive(true);
                            dragabbleObject[1].SetActive(true);
                            dragabbleObject[2].SetActive(true);
                            dragabbleObject[3].SetActive(true);
                            dragabbleObject[4].SetActive(true);
                        });
                        nameOfDragObj = null;
                        Animation2D.DoAnimate(trans, new Vector3(trans.localPosition.x, -3, 0), Animation2D.AnimationMode.LocalPosition, false, 0, curve, 0.5f, Vector3.one);
                    }
                }
            }

            noDragableWhenHit = false;
        }

        // The tool follows the pointer only while the key is off.
        if (isDrag && onOffKey)
        {
            if (nameOfHitObject == "panu" && !CollisionManaging.readyFan)
            {
                panuPointing.SetActive(true);
            }
            if(nameOfHitObject=="battery_charger" && !isBatteryFull)
            {
                batteryPointing.SetActive(true);
            }
            // The mouse point is projected 8 units in front of the camera, then pinned to world z
            // 0.5, raised by 1.5 and clamped to y 3..8; for example, a projected y of 7.2 becomes
            // 8.7 and is clamped to 8.
            movePos = InputX.mousePosition;
            movePos.z = 8;
            movePos = Cam.ScreenToWorldPoint(movePos);
            movePos.z = 0.5f;
            movePos.y += 1.5f;
            if (movePos.y > 8)
            {
                movePos.y = 8;
            }
            else if (movePos.y < 3)
            {
                movePos.y = 3;
            }
            trans.position = movePos;
        }

        // Engine jitter: y is re-rolled every frame within a 0.05-wide band when readyFan is set
        // and within a 0.5-wide band otherwise.
        if (isVibrateEngine)
        {
            if (CollisionManaging.readyFan)
            {
                carEngineForvibrate.position = new Vector3(carEngineForvibrate.position.x, Random.Range(5.95f, 6f), carEngineForvibrate.position.z);
            }
            else
            {
                carEngineForvibrate.position = new Vector3(carEngineForvibrate.position.x, Random.Range(5.5f, 6f), carEngineForvibrate.position.z);
            }
        }
    }

    /// <summary>
    /// Handles a press by hit name in three stages: tool pick-up and the oil plug pull while the
    /// key is off, then the key toggle, then popups while the key is off. Because the key stage
    /// runs before the popup stage, a press that switches the key on skips the popups in the same
    /// call.
    /// </summary>
    void CheckForDrag()
    {
        if (onOffKey)
        {
            // Each tool case hides its slot in dragabbleObject, points trans at the matching
            // toolBox entry and sets isDrag; water, petrol and oil also raise their
            // CollisionManaging flag, fire their open trigger and play vocal clip 18.
            if (nameOfHitObject == "water_can")
            {
                AudioManager.Instance.PlayOneShotAudio(TapClip);
                trans = toolBox[0];
                dragabbleObject[0].SetActive(false);
                AudioManager.Instance.VocalClip(18);
                waterAnim.SetTrigger("OpenWater");
                nameOfDragObj = trans.gameObject.name;
                CollisionManaging.water = true;
                isDrag = true;
            }
            else if (nameOfHitObject == "petrol")
            {
                AudioManager.Instance.PlayOneShotAudio(TapClip);
                trans = toolBox[1];
                dragabbleObject[1].SetActive(false);
                AudioManager.Instance.VocalClip(18);
                CollisionManaging.fuel = true;
                fuelAnim.SetTrigger("OpenFuel");
                nameOfDragObj = trans.gameObject.name;
                isDrag = true;

            }
            else if (nameOfHitObject == "oil_can")
            {
                AudioManager.Instance.PlayOneShotAudio(TapClip);
                trans = toolBox[2];
                dragabbleObject[2].SetActive(false);
                AudioManager.Instance.VocalClip(18);
                CollisionManaging.oil = true;
                oilAnim.SetTrigger("OpenOil");
                nameOfDragObj = trans.gameObject.name;
                isDrag = true;
            }
            else if (nameOfHitObject == "battery_charger")
            {
                AudioManager.Instance.PlayOneShotAudio(TapClip);
                trans = toolBox[3];
                dragabbleObject[3].SetActive(false);
                nameOfDragObj = trans.gameObject.name;
                isDrag = true;
            }
            else if (nameOfHitObject == "panu")
            {
                AudioManager.Instance.PlayOneShotAudio(TapClip);
                trans = toolBox[4];
                dragabbleObject[4].SetActive(false);
                nameOfDragObj = trans.gameObject.name;
                isDrag = true;
            }
            else if (nameOfHitObject == "OilDrag")
            {
                Animation2D.DoAnimate(oilPlugTest, new Vector3(-2.7f, -0.42f, -0.47f), Animation2D.AnimationMode.LocalPosition, false, 0, curve, 1, Vector3.one);
            }
        }

        // Key toggle: switching on needs the key off and the battery popup hidden; any other press
        // on the key switches it off and bounces the battery popup.
        if(nameOfHitObject == "polySurface76")
        {
            if (onOffKey && !batteryPopupActiveOrNot.activeSelf)
            {
                isVibrateEngine = true;
                carKey.eulerAngles = new Vector3(37, 67, 54);
                onOffKey = false;
                // With readyFan set, the fanReady parameter and notReadyEngineClip are used;
                // otherwise fanNotReady and readyEngineClip are used, each with its own vocal
                // clip.
                if (CollisionManaging.readyFan)
                {
                    EngineFan.SetBool("fanReady", true);
                    AudioManager.Instance.UpdateSound(notReadyEngineClip);
                    AudioManager.Instance.stopVocal();
                    AudioManager.Instance.VocalClip(8);
                }
                else
                {
                    EngineFan.SetBool("fanNotReady", true);
                    AudioManager.Instance.UpdateSound(readyEngineClip);
                    AudioManager.Instance.stopVocal();
                    AudioManager.Instance.VocalClip(13);
                }
                foreach (Material go in decreaseAlphaWhenKeyIsOn)
                {
                    Color color = go.color;
                    color.a = 0.5f;
                    go.color = color;
                }
            }
            else
            {
                // Reached when the key is on, or when it is off but the battery popup is showing;
                // both paths stop the engine sound and restore full alpha.
                StartCoroutine(UpDownPosition(batteryPopupActiveOrNot.transform));
                isVibrateEngine = false;

                AudioManager.Instance.StopUpdateSound();
                carKey.eulerAngles = new Vector3(40, 30, 0);
                onOffKey = true;
                EngineFan.SetBool("fanReady", false);
                EngineFan.SetBool("fanNotReady", false);
                foreach (Material go in decreaseAlphaWhenKeyIsOn)
                {
                    Color color = go.color;

                    color.a = 1f;
                    go.color = color;
                }
            }

        }

        if (onOffKey)
        {
            // Popups bounce toolBoxForScaling entries in a different order from toolBox: water 0,
            // oil 1, battery 2, petrol 3, fan 4.
            if (nameOfHitObject == "baterryPopup")
            {
                nameOfHitObject = null;
                StartCoroutine(UpDownPosition(toolBoxForScaling[2]));
                AudioManager.Instance.VocalClip(7);
            }
            else if(nameOfHitObject == "waterPopup")
            {
                nameOfHitObject = null;
                StartCoroutine(UpDownPosition(toolBoxForScaling[0]));
                AudioManager.Instance.VocalClip(12);
            }
            else if (nameOfHitObject == "oilPopup")
            {
                nameOfHitObject = null;
                StartCoroutine(UpDownPosition(toolBoxForScaling[1]));
                AudioManager.Instance.VocalClip(4);
            }
            else if (nameOfHitObject == "petrolPopup")
            {
                nameOfHitObject = null;
                StartCoroutine(UpDownPosition(toolBoxForScaling[3]));
                AudioManager.Instance.VocalClip(16);
            }
            else if (nameOfHitObject == "panuPopup")
            {
                nameOfHitObject = null;
                StartCoroutine(UpDownPosition(toolBoxForScaling[4]));
                AudioManager.Instance.VocalClip(13);
            }
        }
    }

    /// <summary>
    /// Puts the key, fan animator, engine sound and materials back into the off state whenever the
    /// component is disabled, without the popup bounce.
    /// </summary>
    private void OnDisable()
    {
        AudioManager.Instance.StopUpdateSound();
        isVibrateEngine = false;
        carKey.eulerAngles = new Vector3(40, 30, 0);
        onOffKey = true;
        EngineFan.SetBool("fanReady", false);
        EngineFan.SetBool("fanNotReady", false);
        foreach (Material go in decreaseAlphaWhenKeyIsOn)
        {
            Color color = go.color;

            color.a = 1f;
            go.color = color;
        }
    }
    /// <summary>
    /// Bounces a Transform over ten 0.05 s steps (0.5 s) with input off. Five steps raise local y
    /// by 0.1 and z by 0.05 (a total of +0.5 and +0.25), and five lower it by the same amounts, so
    /// it ends where it began. The parameter hides the static trans field.
    /// </summary>
    IEnumerator UpDownPosition(Transform trans)
    {
        InputX.enabled = false;
        for (int i = 0; i < 10; i++)
        {
            
            if(i < 5)
            {
                trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y + 0.1f, trans.localPosition.z + 0.05f);
            }
            else
            {
                trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y - 0.1f, trans.localPosition.z - 0.05f);
            }
            yield return new WaitForSeconds(0.05f);
        }
        InputX.enabled = true;
    }

    /// <summary>
    /// True while the key is off; tools can be picked up and dragged only in this state.
    /// </summary>
    private bool onOffKey = true;

    /// <summary>
    /// Set by the first battery-charge drop since enabling; it stops both the battery pointer and a
    /// repeat of the charge particle.
    /// </summary>
    private bool isBatteryFull = false;
}
