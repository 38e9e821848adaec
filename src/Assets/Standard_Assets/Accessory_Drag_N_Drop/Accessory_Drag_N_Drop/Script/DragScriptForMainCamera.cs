/*
 * Drags car accessories (horn, two spoilers, fan stock, two lights and a dish) onto a car and
 * scores them against the service the car is asking for. Update starts a drag from a raycast press
 * and moves the held Transform every frame. On release it calls CheckForDemandActive before
 * clearing the hit name that method relies on, then either sends the piece back down or parents it
 * under the car. A drop counts only if ColliderNameScript reports contact with CarCollider, which
 * is active only when the car sits at one exact x position. A match with ChainPull's two demand
 * names awards random points, at most once per isPoints flag, and two awards play the
 * task-complete particle.
 */
using PRIDALIN;
using System.Collections;
using UnityEngine;

public class DragScriptForMainCamera : MonoBehaviour
{
    /// <summary>
    /// Accessory being dragged; it is static and is not cleared on release, so it still refers to
    /// the last piece.
    /// </summary>
    static public Transform trans = null;
    private Ray ray;
    private RaycastHit hit;
    public Transform[] accessoriesArr;
    private Vector3 movePos;

    public Transform accessoriesDuplicate;

    public Camera Cam;
    public PRIDALINAnimationCurve curve;
    /// <summary>
    /// Name of the pressed collider; it is static and is cleared on release after
    /// CheckForDemandActive has used it.
    /// </summary>
    static public string nameOfHitObject;
    public static bool isDrag = false;

    public Transform AccessoriesRuntimeParent;

    public Transform Dish1, s_Light1, _Light1, carSpoiler1, carSpoiler2;

    public GameObject Dish2, s_Light2, _Light2, carSpoiler12, carSpoiler22;

    public ParticleSystem particleForTaskComp;

    public GameObject[] setActiveFalseAccessories;

    public AudioClip TapClip;

    public GameObject CarCollider;

    /// <summary>
    /// Count of scored demands; it is reset to 0 as soon as it reaches 2.
    /// </summary>
    public static int isComplete = 0;

    public ParticleSystem accessoriesParticle, carSpoilerParticle, fanStockParticle, carHornParticle;

    void Update()
    {
        // A new press is ignored while a drag is in progress.
        if (InputX.GetMouseButtonDown(0) && !isDrag)
        {
            ray = Cam.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hit, 50))
            {
                nameOfHitObject = hit.collider.gameObject.name;
                // The car-contact name is cleared before and after the press is handled, so a
                // contact reported earlier can't carry into this drag.
                ColliderNameScript.nameOfTagCollider = null;
                CheckForDrag();
                ColliderNameScript.nameOfTagCollider = null;
            }
        }
        else if (InputX.GetMouseButtonUp(0) && isDrag)
        {
            // The collider goes off first. CheckForDemandActive must run before nameOfHitObject is
            // cleared, because it branches on that name.
            trans.GetComponent<BoxCollider>().enabled = false;
            CheckForDemandActive();
            nameOfHitObject = null;
            isDrag = false;
            if (trans != null)
            {
                InputX.enabled = false;
                // Miss: the piece sinks to local y -5 and, after 0.5 s, gets back input, its
                // collider and its shelf parent. Hit: it is parented under
                // AccessoriesRuntimeParent with its collider left off.
                if (ColliderNameScript.nameOfTagCollider != "CarCollider")
                {
                    Animation2D.DoAnimate(trans, new Vector3(trans.localPosition.x, -5, trans.localPosition.z), Animation2D.AnimationMode.LocalPosition, false, 0, curve, 0.5f, Vector3.one);
                    CallBackDelay.Instance.WaitAndCall(0.5f, () => { InputX.enabled = true; trans.GetComponent<BoxCollider>().enabled = true; trans.parent = accessoriesDuplicate; });
                }
                
                else
                {
                    CallBackDelay.Instance.WaitAndCall(0.5f, () => { InputX.enabled = true; });
                    AudioManager.Instance.PlayAppriciationVocal();
                    trans.parent = AccessoriesRuntimeParent;
                    trans.GetComponent<BoxCollider>().enabled = false;
                }
                ColliderNameScript.nameOfTagCollider = null;

            }
        }
        if (isDrag)
        {
            // Projects the pointer 20 units in front of the camera, then fixes world z at 12 and
            // raises y by 2. Because the car-contact name is cleared every frame, the release sees
            // only a contact reported since the previous frame.
            movePos = InputX.mousePosition;
            movePos.z = 20;
            movePos = Cam.ScreenToWorldPoint(movePos);
            movePos.z = 12f;
            ColliderNameScript.nameOfTagCollider = null;
            movePos.y += 2;
            trans.position = movePos;
        }

        // CarCollider is enabled only while the car's x is exactly -238.6; at any other position,
        // however close, it is off and no drop can score.
        if(MovementOfCam.Car.position.x == -238.6f)
        {
            CarCollider.SetActive(true);
        }
        else
        {
            CarCollider.SetActive(false);
        }

    }

    /// <summary>
    /// One-shot scoring flags: isPoints1 covers the lights, dish, horn and fan stock (demand 1),
    /// and isPoints2 covers the spoilers (demand 2); nothing here sets them back to true.
    /// </summary>
    static public bool isPoints1 = true, isPoints2 = true;

    /// <summary>
    /// Maps a pressed name to an accessoriesArr entry: 0 horn, 1 spoiler 2, 2 spoiler 1, 3 fan
    /// stock, 4 s light, 5 light, 6 dish. Names with a trailing 2 first hide the GameObject field
    /// of that name, then drag the same entry as the plain name. The BoxCollider is turned on so
    /// the held piece can report contact with the car.
    /// </summary>
    void CheckForDrag()
    {
        if (nameOfHitObject == "S_light2")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            s_Light2.SetActive(false);
            trans = accessoriesArr[4];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Light2")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            _Light2.SetActive(false);
            trans = accessoriesArr[5];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Dish2")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            Dish2.SetActive(false);
            trans = accessoriesArr[6];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Car_Spoiler_22")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            carSpoiler22.SetActive(false);
            trans = accessoriesArr[1]; //car spoilere
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Car_Spoiler_12")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            carSpoiler12.SetActive(false);
            trans = accessoriesArr[2]; //car spoilere
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Car_Horn")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[0];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Car_Spoiler_2")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[1]; //car spoilere
            trans.GetComponent<BoxCollider>().enabled = true;

            isDrag = true;
        }
        else if (nameOfHitObject == "Car_Spoiler_1")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[2]; //car spoilere
            trans.GetComponent<BoxCollider>().enabled = true;

            isDrag = true;
        }
        else if (nameOfHitObject == "Fan_Stock")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[3];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "S_light")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[4];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Light")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[5];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
        else if (nameOfHitObject == "Dish")
        {
            AudioManager.Instance.PlayOneShotAudio(TapClip);
            trans = accessoriesArr[6];
            trans.GetComponent<BoxCollider>().enabled = true;
            isDrag = true;
        }
    }

    /// <summary>
    /// Runs on release while trans still holds the dropped piece. The lights and the dish share one
    /// mount: dropping one shows its second-set object, hides the other two and parks all three at
    /// fixed world x values (y -2, z 6.74); the spoilers share a second mount in the same way. Each
    /// block then compares with ChainPull's demand name and, on a match, plays effects, shrinks the
    /// matching marker and scores if its flag allows.
    /// </summary>
    private void CheckForDemandActive()
    {
        
        if (ColliderNameScript.nameOfTagCollider == "CarCollider")
        {
            if (nameOfHitObject == "S_light" || nameOfHitObject == "S_light2")
            {
                //shifting s light to original pos started
                s_Light2.SetActive(true);
                _Light2.SetActive(false);
                Dish2.SetActive(false);
                //shifting s light to original pos end
                isDrag = false;
                // Example for the S light: the held light goes to x 126.8, Dish1 to 120 and
                // _Light1 to 135.8.
                trans.position = new Vector3(126.8f, -2f, 6.74f);
                Dish1.position = new Vector3(120, -2f, 6.74f);
                _Light1.position = new Vector3(135.8f, -2f, 6.74f);
                if (ChainPull.nameOfServiceDemand1 == "slightPopup")
                {
                    AudioManager.Instance.PlayParticleSound();
                    accessoriesParticle.Play();
                    // setActiveFalseAccessories order: 0 fan stock, 1 dish, 2 light, 3 s light, 4
                    // horn, 5 spoiler 1, 6 spoiler 2.
                    StartCoroutine(HideServiceEffect(setActiveFalseAccessories[3]));
                    if (isPoints1)
                    {
                        isComplete++;
                        isPoints1 = false;
                        // The int overload of Random.Range excludes its upper bound, so each award
                        // adds 5 to 9 points.
                        PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                    }
                }

            }
        }
        if (ColliderNameScript.nameOfTagCollider == "CarCollider" )
        {
            if(nameOfHitObject == "Light" || nameOfHitObject == "Light2")
            {
                s_Light2.SetActive(false);
                _Light2.SetActive(true);
                Dish2.SetActive(false);   
                isDrag = false;
                Dish1.position = new Vector3(126.8f, -2f, 6.74f);
                s_Light1.position = new Vector3(120.8f, -2f, 6.74f);
                trans.position = new Vector3(135.8f, -2f, 6.74f);
                if (ChainPull.nameOfServiceDemand1 == "lightPopup")
                {
                    AudioManager.Instance.PlayParticleSound();
                    accessoriesParticle.Play();
                    StartCoroutine(HideServiceEffect(setActiveFalseAccessories[2]));
                    if (isPoints1)
                    {
                        isComplete++;
                        isPoints1 = false;
                        PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                    }
                }
            }
        }
        if (ColliderNameScript.nameOfTagCollider == "CarCollider")
        {
            if(nameOfHitObject == "Dish" || nameOfHitObject == "Dish2")
            {
                // Unlike the light cases, the dish plays its sound and particle on every car drop,
                // whether or not it was demanded.
                AudioManager.Instance.PlayParticleSound();
                accessoriesParticle.Play();
                s_Light2.SetActive(false);
                _Light2.SetActive(false);
                Dish2.SetActive(true);
                isDrag = false;
                _Light1.position = new Vector3(126.8f, -2f, 6.74f);
                s_Light1.position = new Vector3(120.8f, -2f, 6.74f);
                trans.position = new Vector3(135.8f, -2f, 6.74f);
                if (ChainPull.nameOfServiceDemand1 == "dishPopup")
                {
                    StartCoroutine(HideServiceEffect(setActiveFalseAccessories[1]));
                    if (isPoints1)
                    {
                        isComplete++;
                        isPoints1 = false;
                        PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                    }
                }
            }
        }
        if (ColliderNameScript.nameOfTagCollider == "CarCollider")
        {
            if (nameOfHitObject == "Car_Spoiler_1" || nameOfHitObject == "Car_Spoiler_12" )
            {
                carSpoiler12.SetActive(true);
                carSpoiler22.SetActive(false);
                // Spoiler 1 goes to x 150.8 and spoiler 2 is moved to 160; the spoiler 2 case
                // below uses 170 and 175 instead.
                trans.position = new Vector3(150.8f, -2f, 6.74f);
                carSpoiler2.position = new Vector3(160, -2f, 6.74f);
                if (ChainPull.nameOfServiceDemand2 == "carspoiler1")
                {
                    AudioManager.Instance.PlayParticleSound();
                    carSpoilerParticle.Play();
                    StartCoroutine(HideServiceEffect(setActiveFalseAccessories[5]));
                    if (isPoints2)
                    {
                        isPoints2 = false;
                        isComplete++;
                        PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                    }
                }
            }
        }
        if (ColliderNameScript.nameOfTagCollider == "CarCollider")
        {
            if (nameOfHitObject == "Car_Spoiler_2" || nameOfHitObject == "Car_Spoiler_22")
            {
                trans.position = new Vector3(170f, -2f, 6.74f) ;
                carSpoiler12.SetActive(false);
                carSpoiler22.SetActive(true);
                carSpoiler1.position = new Vector3(175, -2f, 6.74f);
                if (ChainPull.nameOfServiceDemand2 == "carspoiler2")
                {
                    AudioManager.Instance.PlayParticleSound();
                    carSpoilerParticle.Play();
                    StartCoroutine(HideServiceEffect(setActiveFalseAccessories[6]));
                    if (isPoints2)
                    {
                        isPoints2 = false;
                        isComplete++;
                        PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                    }
                }
            }

        }
        // The horn and fan stock check the demand in the outer condition and change no mounted
        // object, so an undemanded drop does nothing here.
        if (ColliderNameScript.nameOfTagCollider == "CarCollider" && ChainPull.nameOfServiceDemand1 == "carhornPopup")
        {
            if (nameOfHitObject == "Car_Horn")
            {
                AudioManager.Instance.PlayParticleSound();
                carHornParticle.Play();
                StartCoroutine(HideServiceEffect(setActiveFalseAccessories[4]));
                if (isPoints1)
                {
                    isPoints1 = false;
                    isComplete++;
                    PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                }
            }
        }
        if (ColliderNameScript.nameOfTagCollider == "CarCollider" && ChainPull.nameOfServiceDemand1 == "fanstockPopup")
        {
            if (nameOfHitObject == "Fan_Stock")
            {
                AudioManager.Instance.PlayParticleSound();
                fanStockParticle.Play();
                StartCoroutine(HideServiceEffect(setActiveFalseAccessories[0]));
                if (isPoints1)
                {
                    isPoints1 = false;
                    isComplete++;
                    PointsManager.currentCollectPoints += UnityEngine.Random.Range(5, 10);
                }
            }
        }
        // Two awards fire the completion particle, for example a demanded light (isComplete 1)
        // followed by a demanded spoiler (2); the counter then returns to 0.
        if (isComplete == 2)
        {
            isComplete = 0;
            particleForTaskComp.Play();
        }
    }
   
    /// <summary>
    /// Shrinks an object to 70% of its scale ten times, 0.1 s apart, which leaves about 0.7^10 ≈
    /// 2.8% of its size after roughly 1.1 s. It then hides the object and restores the saved scale,
    /// so it reappears at full size when activated again.
    /// </summary>
    IEnumerator HideServiceEffect(GameObject go)
    {
        Vector3 scaleTemp = go.transform.localScale;
        for (int i=0;i<10;i++)
        {
            go.transform.localScale = go.transform.localScale * 0.7f;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.1f);
        go.SetActive(false);
        go.transform.localScale = scaleTemp;
    }
}
