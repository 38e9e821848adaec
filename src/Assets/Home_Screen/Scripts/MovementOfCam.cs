/*
 * Drives the garage home screen. A click is raycast from cam. A hit on one of the first six
 * RoomsSelect objects glides the main camera and Car to the matching RoomsPosition, spins the
 * wheels, enables only that room's service scripts and plays a room vocal. A hit on "EngineOption"
 * fades in fadeMaterial and swaps to the engine camera. The static speed and currentRoom carry the
 * move distance between calls, so CalculateSpeed must run before the animations and WheelRotation,
 * which read speed. isMoved stays false while the wheel coroutine runs, so room clicks are ignored
 * until it ends, and a repeating timer plays horn and vocal prompts while the camera sits at x =
 * -35 with no Car.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
using System.Collections.Generic;

public class MovementOfCam : MonoBehaviour
{
    public Camera cam;
    public GameObject cameraForEngine;
    public PRIDALINAnimationCurve curve;
    public DragScriptForMainCamera accessoriesSricpt1;
    public TireChangeScript tireScript1;
    public DragScriptForTire tireScript2;
    public DragScriptForPetrolEnergy petrolEnergyScript;
    public CarWashing carwashScript1;
    public CarWashCompletion carwashScript2;
    public CircularScroll accessoriesCircularScript;
    public CircularScrollTire tireCircularScript;
    public PurchaseManager purchaseScript;
    public GameObject CarRacingViewButton;
    public GameObject setActiveFalseMainScreenButton;
    public GameObject purchaseMenu;
    public GameObject mainCamera;
    public Material fadeMaterial;
    /// <summary>
    /// Shared duration and wheel-step multiplier, set by CalculateSpeed from the room distance; it
    /// is always 0, 1, 2 or 3.
    /// </summary>
    public static int speed;
    /// <summary>
    /// Index of the room the camera is at or moving to; it starts at 0 and is changed only by
    /// CalculateSpeed here.
    /// </summary>
    public static int currentRoom;
    /// <summary>
    /// carX and roomX are written in Update just after the animations start and are only compared
    /// in WheelRotation to pick the spin direction.
    /// </summary>
    private float carX;
    private float roomX;
    /// <summary>
    /// Cleared for the whole of WheelRotation; Update acts on a room click only while it is true.
    /// </summary>
    private bool isMoved = true;
    private RaycastHit hit;
    private Ray ray;
    public static int RoomNo;
    /// <summary>
    /// RoomsSelect and RoomsPosition are parallel arrays: room i is recognised by the name of
    /// RoomsSelect[i], and the camera and Car move to RoomsPosition[i]. Update reads indices 0 to 5
    /// only.
    /// </summary>
    public Transform[] RoomsSelect = new Transform[7];
    public Transform[] RoomsPosition = new Transform[7];
    public GameObject ambulanceLight;
    public AudioClip ButtonClip, CarShot, carHorn1, carHorn2, AmbulanceSoundClip;
    /// <summary>
    /// Last clicked object; ScalingOfButton pulses this transform, so it must be set before that
    /// coroutine starts.
    /// </summary>
    private Transform trans;
    /// <summary>
    /// Static and null here; Update reads its position and children, so it must be non-null before
    /// a room is clicked. HornAndWaiting prompts only while it is null.
    /// </summary>
    public static Transform Car = null;
    /// <summary>
    /// During a burst of EngineOption clicks the button pulse starts only once, until the delayed
    /// camera swap sets this back to true.
    /// </summary>
    private bool isEngine = true;
    /// <summary>
    /// Flipped on each move to room 5; it picks which horn clip HornAndWaiting plays.
    /// </summary>
    private bool isHorn = true;


    void Start()
    {
        // Overwrites the inspector value, so mainCamera is whatever Camera.main is at startup; the
        // engine view later deactivates this object.
        mainCamera = Camera.main.gameObject;
        // All service scripts start disabled; ManagingRoomInputX later enables only those for the
        // chosen room.
        accessoriesSricpt1.enabled = false;
        tireScript1.enabled = false;
        tireScript2.enabled = false;
        petrolEnergyScript.enabled = false;
        carwashScript1.enabled = false;
        carwashScript2.enabled = false;
        tireCircularScript.enabled = false;
        accessoriesCircularScript.enabled = false;
        purchaseScript.enabled = false;
        // HornAndWaiting runs at once and then every 5 seconds for the life of this component.
        InvokeRepeating("HornAndWaiting", 0, 5);

    }
    // Update is called once per frame
    void Update()
    {
        if(InputX.GetMouseButtonDown(0) == true)
        { 
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            Debug.DrawRay(cam.transform.position, Vector3.forward, Color.green);

            // Only colliders within 100 units count.
            if(Physics.Raycast(ray, out hit, 100))
            {
                // When the hit is not room i, the else branch tests for EngineOption, so an engine
                // click is handled on the first non-matching index and the break stops it from
                // repeating.
                for (int i = 0; i < 6; i++)
                {
                    if (hit.collider.gameObject.name == RoomsSelect[i].gameObject.name)
                    {
                        trans = hit.collider.gameObject.transform;
                        // While a wheel coroutine runs, a room click only updates trans.
                        if (isMoved)
                        {
                            // Must come first: it sets speed, which the delay, both animations and
                            // the wheel loop use, and moves currentRoom to i.
                            CalculateSpeed(i);
                            // Input is blocked here and handed back by the WaitAndCall callback,
                            // which gets the same speed value passed as the last argument to both
                            // DoAnimate calls.
                            InputX.enabled = false;
                            CallBackDelay.Instance.WaitAndCall(speed, delegate ()
                            {
                                InputX.enabled = true;

                            });
                            ManagingRoomInputX(i);
                            Animation2D.DoAnimate(Camera.main.transform, RoomsPosition[i].position, Animation2D.AnimationMode.Position, false, 0, curve, speed);
                            // Car moves only along x, keeping its own y and z.
                            Animation2D.DoAnimate(Car, new Vector3(RoomsPosition[i].position.x, Car.position.y, Car.position.z), Animation2D.AnimationMode.Position, false, 0, curve, speed);
                            // Read right after the animation starts, so it holds the start x;
                            // WheelRotation compares it with roomX to choose the spin direction.
                            carX = Car.position.x;
                            print(Car.name);
                            roomX = RoomsPosition[i].position.x;
                            StartCoroutine(WheelRotation(i));
                        }
                    }
                    else if (hit.collider.gameObject.name == "EngineOption")
                    {
                        // Input stays blocked until the callback below swaps cameras.
                        InputX.enabled = false;
                        trans = hit.collider.gameObject.transform;
                        // Raises fadeMaterial alpha from 0 to 1 over ten 0.1-second steps,
                        // matching the 1 passed to WaitAndCall.
                        StartCoroutine(fadeMat());
                        if (isEngine)
                        {
                            isEngine = false;
                            StartCoroutine(ScalingOfButton());
                        }
                        // Switches to the engine camera and hides the main-screen buttons;
                        // ReturnEngineToCarView reverses each of these steps.
                        CallBackDelay.Instance.WaitAndCall(1f, delegate () {
                            InputX.enabled = true;
                            isEngine = true;
                            CarRacingViewButton.SetActive(false);
                            cameraForEngine.SetActive(true);
                            setActiveFalseMainScreenButton.SetActive(false);
                            mainCamera.SetActive(false);
                            AudioManager.Instance.VocalClip(0);
                        });
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Speed is the absolute room distance, compressed so long moves take little longer: distances
    /// 0 to 2 are kept, 3 and 4 become 2, and 5 becomes 3. Example: from room 0 to room 5 the
    /// distance is 5, so speed is 3; from room 4 to room 1 it is 3, so speed is 2.
    /// </summary>
    private void CalculateSpeed(int i)
    {
        if (currentRoom < i)
        {
            speed = i - currentRoom;
        }
        else
        {
            speed = currentRoom - i;
        }
        if (speed == 4 || speed == 3)
        {
            speed = 2;
        }
        else if (speed == 5)
        {
            speed = 3;
        }
        currentRoom = i;
    }
    /// <summary>
    /// Spins the wheels toward the move, then plays the vocal for the room reached and sets isMoved
    /// back to true.
    /// </summary>
    IEnumerator WheelRotation(int room)
    {
        if (isMoved)
        {            
            isMoved = false;
            // Moving right turns children 3 and 4 by -25 degrees per step and moving left by +25;
            // with equal x neither branch runs.
            if (carX < roomX)
            {               
                // The ambulance clip plays only while ambulanceLight is active, and it is stopped
                // once the spin ends.
                if (ambulanceLight.activeSelf == true)
                {
                    AudioManager.Instance.UpdateSound(AmbulanceSoundClip);
                }
                StartCoroutine(ScalingOfButton());
                // 36 steps per unit of speed: speed 2 gives 72 steps, or 1800 degrees.
                // WaitForSeconds(0.002f) resumes no sooner than the next frame, so the step rate
                // follows the frame rate.
                for (int i = 0; i < 36 * speed; i++)
                {
                    Car.GetChild(3).Rotate(0, 0, -25);
                    Car.GetChild(4).Rotate(0, 0, -25);
                    yield return new WaitForSeconds(0.002f);
                }
                AudioManager.Instance.StopUpdateSound();
            }
            else if (carX > roomX)
            {
                if(ambulanceLight.activeSelf == true)
                {
                    AudioManager.Instance.UpdateSound(AmbulanceSoundClip);
                }
                StartCoroutine(ScalingOfButton());
                for (int i = 0; i < 36 * speed; i++)
                {
                    Car.GetChild(3).Rotate(0, 0, 25);
                    Car.GetChild(4).Rotate(0, 0, 25);
                  
                    yield return new WaitForSeconds(0.002f);
                }
                AudioManager.Instance.StopUpdateSound();

            }
        }
        // Room vocals: room 4 plays clip 1, room 3 clip 3 and room 2 clip 6. Room 1 plays clip 16,
        // or clip 17 when ChainPull.nameOfServiceDemand1 is "energyPopup". Rooms 0 and 5 play
        // none.
        AudioManager.Instance.stopVocal();
        if (room == 4)
        {
            AudioManager.Instance.VocalClip(1);
        }
        else if (room == 3)
        {
            AudioManager.Instance.VocalClip(3);
        }
        else if (room == 1)
        {
            if (ChainPull.nameOfServiceDemand1 != "energyPopup")
            {
                AudioManager.Instance.VocalClip(16);
            }
            else
            {
                AudioManager.Instance.VocalClip(17);
            }
        }
        else if (room == 2)
        {
            AudioManager.Instance.VocalClip(6);
        }
        // Set after the vocal, so a new room click is accepted only once this coroutine finishes.
        isMoved = true;
    }
    /// <summary>
    /// Enables the service scripts for room i and disables the rest: 1 enables petrol energy, 2 the
    /// tire scripts and tire scroll, 3 the accessories drag and scroll, 4 both car-wash scripts, 5
    /// the purchase manager, and 0 none. An i outside 0 to 5 only closes the purchase menu.
    /// </summary>
    private void ManagingRoomInputX(int i)
    {
        // Closes the purchase menu on every move, including a move to room 5.
        purchaseMenu.SetActive(false);
        if (i == 0)
        {
            // Plays the button sound here only when no Car is set.
            if (Car == null)
            {
                AudioManager.Instance.PlayOneShotAudio(ButtonClip);
            }
            accessoriesSricpt1.enabled = false;
            tireScript1.enabled = false;
            tireScript2.enabled = false;
            petrolEnergyScript.enabled = false;
            carwashScript1.enabled = false;
            carwashScript2.enabled = false;
            tireCircularScript.enabled = false;
            accessoriesCircularScript.enabled = false;
            purchaseScript.enabled = false;
            ChainPull.isPopUpContinuos = false;
        }
        else if (i == 1)
        {
            accessoriesSricpt1.enabled = false;
            tireScript1.enabled = false;
            tireScript2.enabled = false;
            petrolEnergyScript.enabled = true;
            carwashScript1.enabled = false;
            carwashScript2.enabled = false;
            tireCircularScript.enabled = false;
            accessoriesCircularScript.enabled = false;
            purchaseScript.enabled = false;
            // Rooms 1 to 4 set this flag and room 5 clears it; room 0 leaves it as it is and
            // clears ChainPull.isPopUpContinuos instead.
            LastPopupOnServiceIsComp.isPopUpCountinues = true;
        }
        else if (i == 2)
        {
            accessoriesSricpt1.enabled = false;
            tireScript1.enabled = true;
            tireScript2.enabled = true;
            petrolEnergyScript.enabled = false;
            carwashScript1.enabled = false;
            carwashScript2.enabled = false;
            tireCircularScript.enabled = true;
            accessoriesCircularScript.enabled = false;
            purchaseScript.enabled = false;
            LastPopupOnServiceIsComp.isPopUpCountinues = true;
        }
        else if (i == 3)
        {
            accessoriesSricpt1.enabled = true;
            tireScript1.enabled = false;
            tireScript2.enabled = false;
            petrolEnergyScript.enabled = false;
            carwashScript1.enabled = false;
            carwashScript2.enabled = false;
            tireCircularScript.enabled = false;
            accessoriesCircularScript.enabled = true;
            purchaseScript.enabled = false;
            LastPopupOnServiceIsComp.isPopUpCountinues = true;
        }
        else if (i == 4)
        {
            accessoriesSricpt1.enabled = false;
            tireScript1.enabled = false;
            tireScript2.enabled = false;
            petrolEnergyScript.enabled = false;
            carwashScript1.enabled = true;
            carwashScript2.enabled = true;
            tireCircularScript.enabled = false;
            accessoriesCircularScript.enabled = false;
            purchaseScript.enabled = false;
            LastPopupOnServiceIsComp.isPopUpCountinues = true;
        }
        else if (i == 5)
        {
            accessoriesSricpt1.enabled = false;
            tireScript1.enabled = false;
            tireScript2.enabled = false;
            petrolEnergyScript.enabled = false;
            carwashScript1.enabled = false;
            carwashScript2.enabled = false;
            tireCircularScript.enabled = false;
            accessoriesCircularScript.enabled = false;
            purchaseScript.enabled = true;
            LastPopupOnServiceIsComp.isPopUpCountinues = false;
            // Toggles which horn HornAndWaiting plays next.
            if (isHorn)
            {
                isHorn = false;
            }
            else { isHorn = true; }
        }
    }
    /// <summary>
    /// Plays two clips and pulses trans: it is shown at 0.5 of its size for 0.05 s, then at 0.5 ×
    /// 2.5 = 1.25 for 0.1 s, then at the saved scale.
    /// </summary>
    IEnumerator ScalingOfButton()
    {
        AudioManager.Instance.PlayOneShotAudio(ButtonClip);
        AudioManager.Instance.PlayOneShotAudio(CarShot);
        Vector3 tempScale = trans.localScale;
        trans.localScale = trans.localScale * 0.5f;
        yield return new WaitForSeconds(.05f);
        trans.localScale = trans.localScale * 2.5f;
        yield return new WaitForSeconds(.1f);
        trans.localScale = tempScale;

    }

    /// <summary>
    /// Prompts only when the main camera x is exactly -35 and Car is null. The horn is carHorn1 or
    /// carHorn2 depending on isHorn, and vocal clip 10 is requested through WaitAndCall with 2.
    /// </summary>
    void HornAndWaiting()
    {
        if (mainCamera.transform.position.x == -35 && Car == null)
        {
            if (isHorn)
            {
                AudioManager.Instance.PlayOneShotAudio(carHorn1);
            }
            else
            {
                AudioManager.Instance.PlayOneShotAudio(carHorn2);
            }
        CallBackDelay.Instance.WaitAndCall(2, delegate ()
        {
            AudioManager.Instance.VocalClip(10);
        });
        }
    }

    /// <summary>
    /// Sets alpha to 0, then adds 0.1 ten times, 0.1 s apart, keeping the material's colour
    /// channels.
    /// </summary>
    IEnumerator fadeMat()
    {

        Color c = fadeMaterial.color;
        c.a = 0f;
        for (int i = 0; i < 10; i++)
        {
            c.a += .1f;
            fadeMaterial.color = c;
            yield return new WaitForSeconds(.1f); 
        }

    }

}
