/*
 * Runs a car-service bay from two clickable chains, told apart by their GameObject names
 * "FChain_Png" and "RChain_Png". A click on the front chain brings a random car in. That sequence
 * picks three service demands, reparents the "services" object to the car and pulses the demanded
 * icons. A click on the rear chain checks the car out: it counts the icons left active, drives the
 * car away, flies coins, resets every service flag and restarts the room popup. The two sequences
 * share state through statics, mainly MovementOfCam.Car, currentCar and ind1–ind3, so check-out
 * relies on a finished check-in.
 */
using UnityEngine;
using System;
using System.Collections;
using PRIDALIN;

public class ChainPull : MonoBehaviour
{

    public Transform FrontShutter, RearShutter;

    public Transform EndCoinPos;

    public Material ElectricCarMat, PetrolCarMat;

    public PRIDALINAnimationCurve curv;

    public Transform[] Cars;
    public Transform[] Coins;

    public GameObject UIButton;

    public GameObject PetrolElectricLead, PetrolElectricLeadBase;
    public GameObject PetrolCollider, ElectricCollider;

    public PRIDALINAnimationCurve curve, CoinCurve, uiCurve;



    /// <summary>
    /// service1, service2 and service3 each hold the icons from which RandomIndex demands one; the
    /// random ranges and SetLocalScaleOfAllService need at least 4, 5 and 3 entries respectively.
    /// </summary>
    public GameObject[] service1, service2, service3, serviceDisable, resetAlpha, resetAccesories;

    public GameObject showDust, CoinsParent, openPointing, ClosePointing;
    /// <summary>
    /// Cleared when a chain sequence starts and set again when it ends, so clicks made while a
    /// sequence is still yielding are ignored.
    /// </summary>
    private bool noAction = true;

    /// <summary>
    /// Assigned only at the very end of check-in, after the 7 second welcome wait; check-out
    /// drives, spins and repositions this transform.
    /// </summary>
    public static Transform currentCar = null;



    public GameObject[] serviceOfEngine;

    /// <summary>
    /// Filled in RandomIndex in crossed order: Demand1 comes from service2, Demand2 from service3
    /// and Demand3 from service1.
    /// </summary>
    public static string nameOfServiceDemand1, nameOfServiceDemand2, nameOfServiceDemand3;



    /// <summary>
    /// Lower bound for the random car pick; it rises by one per check-out and wraps to 0 once it
    /// passes 6, so consecutive visits avoid lower-indexed cars until the wrap.
    /// </summary>
    static int lowestCarIndex = 0;
    public static int carRandomNo;

    public GameObject[] offAllColliderOfRoomAfterCheckOut;
    public Transform[] RoomForPopUpAfterBeforeService;


    /// <summary>
    /// Chosen demand index for service1, service2 and service3, used again at check-out to re-show
    /// the demanded icons.
    /// </summary>
    public static int ind1, ind2, ind3;
    public static bool CheckOutCar = false;
    public static bool CheckInCar = true;
    public static bool isPopUpContinuos = true;
    public static bool isServiceCheckForLastPopUp = false;


    void Start()
    {
        // Starts the idle bounce of the chain 1 second after start and repeats it every 2 seconds;
        // springEffect itself decides whether to move.
        InvokeRepeating("springEffect", 1.0F, 2.0F);
    }


    /// <summary>
    /// Unity calls this on release after a press on this object's collider, so either chain starts
    /// its own sequence.
    /// </summary>
    void OnMouseUp()
    {
        StartCoroutine(UpDownShutter());
    }


    public GameObject purchaseMenu;
    public PurchaseManager purchaseManagerScript;
    public Transform NONE;
    IEnumerator UpDownShutter()
    {
        // The purchase menu is hidden on every click, even one that the noAction guard then
        // ignores.
        purchaseMenu.SetActive(false);
        if (noAction)
        {
            noAction = false;
            if (this.gameObject.name == "FChain_Png")
            {
                OnCollider();
                CheckInCar = true;

                for (int i = 0; i < offAllColliderOfRoomAfterCheckOut.Length; i++)
                {
                    offAllColliderOfRoomAfterCheckOut[i].GetComponent<BoxCollider>().enabled = true;
                }

                openPointing.GetComponent<Renderer>().enabled = false;
                ClosePointing.GetComponent<Renderer>().enabled = true;

                // A new car is only brought in while the bay holds the placeholder car
                // InstanceCar.Instance.None.
                if (MovementOfCam.Car == InstanceCar.Instance.None)
                {
                    // The integer Range excludes its upper bound; with lowestCarIndex at 3 the
                    // pick is 3, 4, 5 or 6, so Cars needs at least 7 entries.
                    carRandomNo = UnityEngine.Random.Range(lowestCarIndex, 7);

                    // The UI button moves to local y 7 for the sequence and returns to y 4.35
                    // after it.
                    PRIDALIN.Animation2D.DoAnimate(UIButton.transform, new Vector3(0.3f, 7f, 1.78f), PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, uiCurve, 1f, Vector3.one);

                    MovementOfCam.Car = Cars[carRandomNo];
                    RandomIndex();
                    GameObject services = GameObject.Find("services");
                    // Parenting the services object to the car makes it travel with the car;
                    // check-out only resets its local position.
                    services.transform.parent = MovementOfCam.Car;
                    AudioManager.Instance.PlayOneShotAudio(shutterClip);
                    // 50 steps of 0.2 raise the shutter 10 units; the matching loop later lowers
                    // it by the same amount, back to where it started. Each step waits at least
                    // one frame.
                    for (int i = 0; i < 50; i++)
                    {
                        FrontShutter.Translate(0, 0.2f, 0);
                        yield return new WaitForSeconds(.005f);
                    }
                    PRIDALIN.Animation2D.DoAnimate(MovementOfCam.Car, new Vector3(-35f, 1.9f, 6f), PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curve, 2F, Vector3.one);
                    AudioManager.Instance.PlayOneShotAudio(CarEnterClip);
                    // Children 3 and 4 of each car are spun 30 degrees per step, 900 degrees in
                    // total while the car drives in.
                    for (int i = 0; i < 30; i++)
                    {
                        MovementOfCam.Car.GetChild(3).Rotate(0, 0, 30);
                        MovementOfCam.Car.GetChild(4).Rotate(0, 0, 30);
                        yield return new WaitForSeconds(.05f);
                    }

                    yield return new WaitForSeconds(1);
                    
                    AudioManager.Instance.stopVocal();
                    AudioManager.Instance.PlayOneShotAudio(shutterClip);
                    for (int i = 0; i < 50; i++)
                    {
                        FrontShutter.Translate(0, -0.2f, 0);
                        yield return new WaitForSeconds(.005f);

                    }
                    AudioManager.Instance.PlayVocalAudio(welcomeClipVocal);
                    // The welcome vocal plays for this wait before the button comes back and
                    // currentCar is set.
                    yield return new WaitForSeconds(7);

                    PRIDALIN.Animation2D.DoAnimate(UIButton.transform, new Vector3(0.3f, 4.35f, 1.78f), PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, uiCurve, 1f, Vector3.one);

                    currentCar = Cars[carRandomNo];
                }
            }
            // Check-out runs only when a car is present; this test comes after the front branch,
            // so on the front chain it sees the car that branch just set.
            if (this.gameObject.name == "RChain_Png" && MovementOfCam.Car != InstanceCar.Instance.None)
            {
                OffCollider();
                // Counted before the car leaves; the wrap back to 0 happens after both branches.
                lowestCarIndex++;
                LastPopupOnServiceIsComp.isPopUpCountinues = false;
                for (int i = 0; i < offAllColliderOfRoomAfterCheckOut.Length; i++)
                {
                    offAllColliderOfRoomAfterCheckOut[i].GetComponent<BoxCollider>().enabled = false;
                }
                // The purchase manager stays disabled for the whole check-out and is re-enabled
                // just before the room popup starts.
                purchaseManagerScript.enabled = false;





                PRIDALIN.Animation2D.DoAnimate(UIButton.transform, new Vector3(0.3f, 7f, 1.78f), PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, uiCurve, 1f, Vector3.one);
                openPointing.GetComponent<Renderer>().enabled = true;
                ClosePointing.GetComponent<Renderer>().enabled = false;
                PRIDALIN.Animation2D.DoAnimate(currentCar, new Vector3(-400f, 2f, 6f), PRIDALIN.Animation2D.AnimationMode.Position, false, 5f, curve, 1, Vector3.one);
                AudioManager.Instance.PlayOneShotAudio(shutterClip);





                // Counts the service icons still active in all three arrays. It must run before
                // AttheEndOfService, which reactivates the demanded icons. For example, two active
                // icons select vocal clip 5 and three select clip 20.
                int carGoWithouservice = 0;

                for (int i = 0; i < service1.Length; i++)
                {
                    if (service1[i].activeSelf)
                    {
                        carGoWithouservice++;
                    }
                }
                for (int i = 0; i < service2.Length; i++)
                {
                    if (service2[i].activeSelf)
                    {
                        carGoWithouservice++;
                    }
                }

                for (int i = 0; i < service3.Length; i++)
                {
                    if (service3[i].activeSelf)
                    {
                        carGoWithouservice++;
                    }
                }
                AttheEndOfService();
                if (carGoWithouservice == 0 || carGoWithouservice == 1 || carGoWithouservice == 2)
                {
                    AudioManager.Instance.VocalClip(5);
                }
                else
                {
                    AudioManager.Instance.VocalClip(20);
                }
                for (int i = 0; i < 50; i++)
                {
                    RearShutter.Translate(0, 0.2f, 0);
                    yield return new WaitForSeconds(.005f);
                }

                // animateCoins runs synchronously up to its first yield, so it reads
                // currentCollectPoints now, before resetActiveService zeroes it at the end of this
                // branch.
                PointsManager.isOneTime = true;
                StartCoroutine(animateCoins());

                
                yield return new WaitForSeconds(3);

                AudioManager.Instance.PlayOneShotAudio(CarEnterClip);
                yield return new WaitForSeconds(2f);
                AudioManager.Instance.VocalClip(15);
                AudioManager.Instance.PlayOneShotAudio(shutterClip);
                // The rear shutter drops 10 units while the car's wheels spin 1500 degrees in
                // total.
                for (int i = 0; i < 50; i++)
                {
                    currentCar.GetChild(3).Rotate(0, 0, 30);
                    currentCar.GetChild(4).Rotate(0, 0, 30);
                    RearShutter.Translate(0, -0.2f, 0);
                    yield return new WaitForSeconds(.005f);
                }

                // Marks the bay empty again, which lets the front chain accept a car and lets
                // springEffect resume.
                MovementOfCam.Car = InstanceCar.Instance.None;

                GameObject services = GameObject.Find("services");
                // The services object is still parented to the departed car, so this local
                // position places it relative to that car until the next check-in reparents it.
                services.transform.localPosition = new Vector3(-10.52f, -2.76f, -1.1f);

                currentCar.localPosition = new Vector3(17, -6.1f, -21.6f);

                PRIDALIN.Animation2D.DoAnimate(UIButton.transform, new Vector3(0.3f, 4.35f, 1.78f), PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, uiCurve, 1f, Vector3.one);







                // Enables the loop in PopUpRoom before that coroutine starts; it pulses the first
                // room entry until another script clears the flag.
                isPopUpContinuos = true;
                purchaseManagerScript.enabled = true;
                StartCoroutine(PopUpRoom(RoomForPopUpAfterBeforeService[0]));
                resetActiveService();
                // CheckOutCar is set only here; CheckInCar is set to true on each front click.
                CheckOutCar = true;
            }
            // Restored after either branch, or after a click that matched neither, so the next
            // click is accepted.
            noAction = true;

            if (lowestCarIndex > 6)
            {
                lowestCarIndex = 0;
            }
        }
    }
    


    /// <summary>
    /// Picks the three demands for a new car and prepares the props that go with them. It then
    /// disables the demanded icons' colliders so they cannot be clicked during servicePopupEffect,
    /// which re-enables them.
    /// </summary>
    public void RandomIndex()
    {
        ind1 = UnityEngine.Random.Range(0, 4);
        ind2 = UnityEngine.Random.Range(0, 5);
        ind3 = UnityEngine.Random.Range(0, 3);
        service1[0].transform.localScale = Vector3.one;
        service1[3].transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        // ind1 selects the prop setup: 1 shows dust, 0 switches the lead to the electric material
        // and collider, and 3 switches it to petrol. For 2 the lead keeps the petrol default that
        // resetActiveService leaves.
        if (ind1 == 1)
        {
            showDust.SetActive(true);
        }
        
        else if (ind1 == 0)
        {
            PetrolElectricLead.GetComponent<Renderer>().material = ElectricCarMat;
            PetrolElectricLeadBase.GetComponent<Renderer>().material = ElectricCarMat;
            PetrolCollider.SetActive(false);
            ElectricCollider.SetActive(true);
        }
        else if (ind1 == 3)
        {
            PetrolCollider.SetActive(true);
            ElectricCollider.SetActive(false);
            PetrolElectricLead.GetComponent<Renderer>().material = PetrolCarMat;
            PetrolElectricLeadBase.GetComponent<Renderer>().material = PetrolCarMat;
        }
        if (ind3 == 2)
        {
            // The three draws may repeat, so one to three engine parts out of the first four are
            // activated.
            serviceOfEngine[UnityEngine.Random.Range(0, 4)].SetActive(true);
            serviceOfEngine[UnityEngine.Random.Range(0, 4)].SetActive(true);
            serviceOfEngine[UnityEngine.Random.Range(0, 4)].SetActive(true);
        }


        nameOfServiceDemand1 = service2[ind2].name;
        nameOfServiceDemand2 = service3[ind3].name;
        nameOfServiceDemand3 = service1[ind1].name;

        service1[ind1].GetComponent<BoxCollider>().enabled = false;
        service2[ind2].GetComponent<BoxCollider>().enabled = false;
        service3[ind3].GetComponent<BoxCollider>().enabled = false;

        StartCoroutine(servicePopupEffect());
    }

    /// <summary>
    /// Returns the bay to its defaults after check-out: it hides the service objects, accessories
    /// and engine parts and re-arms the point and fill flags. It zeroes the collected points and
    /// restores the petrol lead with both fill levels at 22.
    /// </summary>
    public void resetActiveService()
    {
        foreach (var gameobj in serviceDisable)
        {
            gameobj.SetActive(false);
        }
        foreach (var gameobj in resetAccesories)
        {
            gameobj.SetActive(false);
        }

        foreach (var gameobj in resetAlpha)
        {
            Color alpha = gameobj.GetComponent<Renderer>().material.color;
            alpha.a = 1.5f;
            gameobj.GetComponent<Renderer>().material.color = alpha;
        }
        foreach (var gameobj in serviceOfEngine)
        {
            gameobj.SetActive(false);
        }


        // These statics belong to the individual service scripts; setting them here re-arms each
        // service for the next car.
        CarWashCompletion.completeCarWash = false;
        CarWashCompletion.isWashed = true;
        CollisionAndProgressForEngine.resetAllProgressBar();
        //reset points
        TireChangeScript.isPoints = true;
        ColliderForElectric.isPoints = true;
        ColliderForPetrol.isPoints = true;
        DragScriptForMainCamera.isPoints1 = true;
        DragScriptForMainCamera.isPoints2 = true;
        ColliderForPetrol.isFilledUp = true;
        ColliderForElectric.isFilledUp = true;
        CollisionAndProgressForEngine.isFilledUpOil = true;
        CollisionAndProgressForEngine.isFilledUpPetrol = true;
        CollisionAndProgressForEngine.isFilledUpWater = true;
        PointsManager.currentCollectPoints = 0;
        PetrolCollider.SetActive(true);
        ElectricCollider.SetActive(false);
        PetrolElectricLead.GetComponent<Renderer>().material = PetrolCarMat;
        PetrolElectricLeadBase.GetComponent<Renderer>().material = PetrolCarMat;
        ColliderForPetrol.fillUpPercent = 22;
        ColliderForElectric.fillUpPercent = 22;
    }

    /// <summary>
    /// Bounces the chain up one unit along curv, but only while the bay is empty; both branches
    /// animate the same way.
    /// </summary>
    void springEffect()
    {
        if (MovementOfCam.Car == InstanceCar.Instance.None && this.gameObject.name == "FChain_Png")
        {
            PRIDALIN.Animation2D.DoAnimate(transform, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curv, 1f, Vector3.one);
        }
        else if (MovementOfCam.Car == InstanceCar.Instance.None && this.gameObject.name == "RChain_Png")
        {
            PRIDALIN.Animation2D.DoAnimate(transform, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, curv, 1f, Vector3.one);
        }
    }

    public AudioClip shutterClip, CarEnterClip, welcomeClipVocal, CoinCollectClip;
    /// <summary>
    /// Plays only when points were earned. Ten coins start 0.15 seconds apart and each flies to
    /// EndCoinPos in 0.8 seconds, so Coins and CoinsParent need at least 10 entries.
    /// </summary>
    IEnumerator animateCoins()
    {
        if (PointsManager.currentCollectPoints > 0)
        {
            CoinsParent.SetActive(true);
            AudioManager.Instance.PlayOneShotAudio(CoinCollectClip);
           
            for (int i = 0; i < 10; i++)
            {
                PRIDALIN.Animation2D.DoAnimate(Coins[i], EndCoinPos.position, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, CoinCurve, 0.8f, Vector3.one);
                yield return new WaitForSeconds(.15f);
            }
            yield return new WaitForSeconds(1f);
            // Puts every coin back at its start position before the parent is hidden, ready for
            // the next check-out.
            for (int i = 0; i < 10; i++)
            {
                CoinsParent.transform.GetChild(i).localPosition = new Vector3(2.5f,-1.5f,-3f);
            }
            CoinsParent.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 8 seconds, which is about as long as check-in still runs after RandomIndex, then plays
    /// clip 2 and pulses each demanded icon in turn. Only after all three are shown does it
    /// re-enable their colliders and raise isServiceCheckForLastPopUp.
    /// </summary>
    IEnumerator servicePopupEffect()
    {
        yield return new WaitForSeconds(8f);

        AudioManager.Instance.VocalClip(2);
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 10; i++)
        {
            service1[ind1].SetActive(true);
            Vector3 pos = service1[ind1].transform.localScale;
            // Five steps of +0.1 and five of -0.1 return the icon to its start scale, for example
            // 1.2 to 1.7 and back to 1.2.
            if (i < 5)
            {
                service1[ind1].transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
            }
            else
            {
                service1[ind1].transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);
            }
            yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 10; i++)
        {
            service2[ind2].SetActive(true);
            Vector3 pos = service2[ind2].transform.localScale;
            if (i < 5)
            {
                service2[ind2].transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
            }
            else
            {
                service2[ind2].transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);
            }
            yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 10; i++)
        {
            service3[ind3].SetActive(true);
            Vector3 pos = service3[ind3].transform.localScale;
            if (i < 5)
            {
                service3[ind3].transform.localScale = new Vector3(pos.x + 0.1f, pos.y + 0.1f, pos.z);
            }
            else
            {
                service3[ind3].transform.localScale = new Vector3(pos.x - 0.1f, pos.y - 0.1f, pos.z);
            }
            yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(0.5f);
        service1[ind1].GetComponent<BoxCollider>().enabled = true;
        service2[ind2].GetComponent<BoxCollider>().enabled = true;
        service3[ind3].GetComponent<BoxCollider>().enabled = true;

        isServiceCheckForLastPopUp = true;
    }





    /// <summary>
    /// Each cycle shrinks the room to 0.5 times its size for 0.1 seconds, grows it to 1.25 times
    /// (0.5 × 2.5) for 0.2 seconds and restores the saved scale. The collider is off during the
    /// pulse and the loop repeats every 2 seconds while isPopUpContinuos holds.
    /// </summary>
    IEnumerator PopUpRoom(Transform trans)
    {
        while (isPopUpContinuos)
        {
            trans.gameObject.GetComponent<BoxCollider>().enabled = false;
            Vector3 tempScale = trans.localScale;
            trans.localScale = trans.localScale * 0.5f;
            yield return new WaitForSeconds(.1f);
            trans.localScale = trans.localScale * 2.5f;
            yield return new WaitForSeconds(.2f);
            trans.localScale = tempScale;
            trans.gameObject.GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForSeconds(2f);

        }
    }




    /// <summary>
    /// Disables every service icon collider at check-out; OnCollider re-enables them all when the
    /// front chain is clicked.
    /// </summary>
    void OffCollider()
    {

        for (int i = 0; i < service1.Length; i++)
        {
            service1[i].GetComponent<BoxCollider>().enabled = false;
        }
        for (int i = 0; i < service2.Length; i++)
        {
            service2[i].GetComponent<BoxCollider>().enabled = false;
        }
        for (int i = 0; i < service3.Length; i++)
        {
            service3[i].GetComponent<BoxCollider>().enabled = false;
        }
    }
    void OnCollider()
    {
        for (int i = 0; i < service1.Length; i++)
        {
            service1[i].GetComponent<BoxCollider>().enabled = true;
        }
        for (int i = 0; i < service2.Length; i++)
        {
            service2[i].GetComponent<BoxCollider>().enabled = true;
        }
        for (int i = 0; i < service3.Length; i++)
        {
            service3[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Restores each icon's base scale, then re-shows the three demanded icons after the active
    /// count was taken.
    /// </summary>
    void AttheEndOfService()
    {
        SetLocalScaleOfAllService();
        service1[ind1].SetActive(true);
        service2[ind2].SetActive(true);
        service3[ind3].SetActive(true);
    }

    /// <summary>
    /// Per-icon base scales; servicePopupEffect relies on returning to these values after each
    /// pulse.
    /// </summary>
    void SetLocalScaleOfAllService()
    {
        service1[0].transform.localScale = Vector3.one;
        service1[1].transform.localScale = Vector3.one * 1.6f;
        service1[2].transform.localScale = Vector3.one * 1.77f;
        service1[3].transform.localScale = Vector3.one * 1.2f;
        service2[0].transform.localScale = Vector3.one * 2f;
        service2[1].transform.localScale = Vector3.one * 1.42f;
        service2[2].transform.localScale = Vector3.one * 1.18f;
        service2[3].transform.localScale = Vector3.one * 1.5f;
        service2[4].transform.localScale = Vector3.one * 2f;
        service3[0].transform.localScale = Vector3.one * 2f;
        service3[1].transform.localScale = Vector3.one * 2f;
        service3[2].transform.localScale = Vector3.one * 2f;
    }
}
