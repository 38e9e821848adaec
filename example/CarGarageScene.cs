/*
 * Builds the garage scene in code with the Make helpers, then fills the fields of the garage's
 * behaviour scripts with the objects, materials, clips and particles it made. CarGarage runs top
 * to bottom: cameras and room buttons first, then each room's objects, then the engine view, and
 * last the scripts that span rooms (MovementOfCam, ServiceHandler, EnableObject, ChainPull and the
 * managers), because these take references built earlier. Many objects are shared: one linear
 * curve, the tap and click clips, the popup arrays and the points text each go to several scripts.
 * Car builds one car with a fixed child order that other code indexes into.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using static Example.Make;

namespace Example
{
    public static partial class Scenes
    {
        // The garage: six rooms along x (entry, fuel, tires, accessories, wash, shop), the engine view at x 29,
        // and the room buttons in front of their own camera at x 1000.
        static void CarGarage()
        {
            // Clip lengths default to 0.5 when no second argument is given; the ambulance clip
            // gets 2. These five values are made once and shared by many scripts below.
            var click = Clip("Click");
            var tap = Clip("Tap");
            var carShot = Clip("CarShot");
            var ambulanceSound = Clip("Ambulance", 2);
            // One curve instance goes to every script field that takes a plain curve; only
            // ChainPull.curv gets a different one, the spring curve built further down.
            var curve = Linear();

            // Cameras and the room buttons
            float[] roomX = { -35, -101.5f, -173.5f, -238.6f, -304, -370 };
            // The main camera starts at the entry room's x (-35), at the same y 2 and z -10 as
            // every room marker built below, so each marker is a spot the view can stand on.
            var mainCamera = Camera("Main Camera", null, roomX[0], 2, -10, 0, "MainCamera");
            // Both scene cameras carry the MainCamera tag; the engine camera sits at x 29 over the
            // engine parts and is switched off with its GameObject at the end of the method.
            var engineCamera = Camera("EngineCamera", null, 29, 5.5f, -10, 0, "MainCamera");
            // Depth 1 against 0 for the other two makes Unity draw the UI camera after them; x
            // 1000 keeps the buttons out of the other cameras' view.
            var uiCamera = Camera("UICamera", null, 1000, 0, -10, 1);
            // Each builds the six markers in index order, so rooms[i] matches roomX[i] and
            // roomNames[i].
            var rooms = Each(6, i => Obj("Room" + i, null, roomX[i], 2, -10).transform);
            var ui = Obj("UI", null, 1000, 0, 0);
            // Buttons under this parent use local positions, so a button's world x is 1000 + 0.3 +
            // its own x; room button 0 ends at 991.8.
            var uiButton = Obj("UIButton", ui, 0.3f, 4.35f, 1.78f);
            string[] roomNames = { "EntryRoom", "PetrolRoom", "TireRoom", "AccessoryRoom", "WashRoom", "ShopRoom" };
            // Buttons step 3 units from -8.5: -8.5, -5.5, -2.5, 0.5, 3.5, 6.5 for indices 0 to 5;
            // the engine option at 9.5 continues the same step.
            var roomButtons = Each(6, i => Button(roomNames[i], uiButton, -8.5f + 3 * i, 0, -1, 2.5f, 1.3f));
            var engineOption = Button("EngineOption", uiButton, 9.5f, 0, -1, 1.3f, 1.3f);
            // Skip(1).Take(4) picks indices 1 to 4 (fuel, tires, accessories, wash), leaving out
            // the entry and shop buttons, then Append adds the engine option, five buttons in all.
            var serviceRooms = roomButtons.Skip(1).Take(4).Append(engineOption).ToArray();
            // With these colliders off, only the entry and shop buttons can be hit at start; the
            // same five buttons go to ChainPull as offAllColliderOfRoomAfterCheckOut.
            foreach (var room in serviceRooms) room.GetComponent<BoxCollider>().enabled = false;
            var backButton = Button("BackToMainScreen", ui, -9.5f, -5, 0, 1.5f, 1.5f);
            var racingButton = Button("MoveToRacing", ui, 9.5f, -5, 0, 1.5f, 1.5f);
            // The points text starts at "15", and the same TextMesh goes to PurchaseManager and
            // PointsManager.
            var pointsText = Text("PointsText", ui, -9, 3, 0, "15");

            // This one loading screen value is shared by AndroidScript, BackToMainScreen and
            // MoveToRacingScene at the end.
            var loadScenes = LoadingScreen();

            // Entry: shutters, chains, the cars parked out of sight, and the service popups that follow the checked-in car
            var frontShutter = Quad("FrontShutter", null, -26, 3, 7, 4, 8);
            var rearShutter = Quad("RearShutter", null, -44, 3, 7, 4, 8);
            var frontChain = Button("FChain_Png", null, -27, 3, 4, 0.8f, 3);
            var rearChain = Button("RChain_Png", null, -43, 3, 4, 0.8f, 3);
            var openPointing = Quad("OpenPointing", null, -27, 5.5f, 3, 1, 1);
            var closePointing = Quad("ClosePointing", null, -43, 5.5f, 3, 1, 1);
            // Only the renderer is hidden, so the close pointer stays active with its
            // OpenShuterPointing component.
            closePointing.GetComponent<Renderer>().enabled = false;
            openPointing.AddComponent<OpenShuterPointing>();
            closePointing.AddComponent<OpenShuterPointing>();
            var carsParent = Obj("Cars", null, 0, 0, 0);
            // All seven cars come from Car at the same local position under the Cars parent;
            // ChainPull gets the whole array.
            var cars = Each(7, i => Car("Car_" + (i + 1), carsParent));
            // The sums give (6.48, -8.86, -22.7), the car position from Car (17, -6.1, -21.6)
            // shifted by (-10.52, -2.76, -1.1).
            var services = Obj("services", null, 17 - 10.52f, -6.1f - 2.76f, -21.6f - 1.1f);
            // ToArray runs each Select once; without it every later enumeration of the query would
            // build a new set of popups. The popups start inactive and stand in three columns at x
            // 8, 10.5 and 13 under services.
            var service1 = new[] { "energyPopup", "carwashPopup", "tiresServicePopup", "petrolPopup" }.Select(name => Off(Button(name, services, 8, 5.5f, 0))).ToArray();
            var service2 = new[] { "fanstockPopup", "dishPopup", "lightPopup", "slightPopup", "carhornPopup" }.Select(name => Off(Button(name, services, 10.5f, 5.5f, 0))).ToArray();
            var service3 = new[] { "carspoiler1", "carspoiler2", "enginePopup" }.Select(name => Off(Button(name, services, 13, 5.5f, 0))).ToArray();
            // Order is service1, then service2, then service3, so allServices[0] is energyPopup
            // and allServices[11] is enginePopup; popupScales and LastPopupOnServiceIsComp depend
            // on this order.
            var allServices = service1.Concat(service2).Concat(service3).ToArray();
            // Twelve scales, one per popup by index: allServices[2], tiresServicePopup, gets 1.77.
            // A popup added without a matching scale makes the loop below throw
            // IndexOutOfRangeException.
            float[] popupScales = { 1, 1.6f, 1.77f, 1.2f, 2, 1.42f, 1.18f, 1.5f, 2, 2, 2, 2 };
            for (int i = 0; i < allServices.Length; i++) allServices[i].transform.localScale = Vector3.one * popupScales[i];
            var ambulanceLight = Off(Obj("AmbulanceLight", null, 0, 0, 0));
            // Coins and the end position are children of the main camera, so they move with it
            // from room to room; all ten coins start at the same local point.
            var coins = Off(Obj("Coins", mainCamera.gameObject, 0, 0, 0));
            var coinList = Each(10, i => Quad("Coin" + (i + 1), coins, 2.5f, -1.5f, -3, 0.5f, 0.5f).transform);
            var endCoinPos = Obj("EndCoinPos", mainCamera.gameObject, -9, 5, 5).transform;

            // Fuel room
            var petrolMaterial = Mat("PetrolLead");
            var electricMaterial = Mat("ElectricLead");
            var lead = Quad("PetrolElectricLead", null, -98, 2.5f, 11.5f, 1, 1);
            var leadBase = Quad("PetrolElectricLeadBase", null, -98, 2.5f, 11.6f, 1.5f, 1.5f);
            // The chained assignment gives both renderers the same material instance.
            lead.GetComponent<Renderer>().sharedMaterial = leadBase.GetComponent<Renderer>().sharedMaterial = petrolMaterial;
            // The petrol and electric colliders fill the same box, and only the petrol one starts
            // active.
            var petrolCollider = Box("PetrolLeadCollide", null, -98, 2.5f, 12, 5, 5, 6);
            var electricCollider = Off(Box("ElectricLeadCollide", null, -98, 2.5f, 12, 5, 5, 6));
            // The progress object starts inactive at the fuel room's x; the petrol and electric
            // components share it, its percent text and the fill clip of length 3.
            var fuelProgress = Off(Obj("FuelProgress", null, -101.5f, 6.5f, 5));
            var fuelPercent = Text("FuelPercent", fuelProgress, 0, 0, 0);
            var fillClip = Clip("Fill", 3);
            var nozzle = Tool("clach", null, -106, 1, 13);
            var petrol = nozzle.AddComponent<ColliderForPetrol>();
            petrol.ProgessBarForEnergyAndPetrol = fuelProgress;
            // service1[3] is petrolPopup; the electric component below gets service1[0],
            // energyPopup.
            petrol.petrolPopUp = service1[3];
            petrol.TextForPetrolAndEnergy = fuelPercent;
            petrol.particlePetrolEnergyTaskComp = Particle("PetrolDone", nozzle);
            petrol.PetrolFillClip = fillClip;
            var pin = Tool("electricPin", null, -109, 1, 13);
            var electric = pin.AddComponent<ColliderForElectric>();
            electric.ProgessBarForEnergyAndPetrol = fuelProgress;
            electric.energyPopUp = service1[0];
            electric.TextForPetrolAndEnergy = fuelPercent;
            electric.completeEnergyTask = Particle("ElectricDone", pin);
            electric.PetrolFillClip = fillClip;
            // The station sits at the fuel room's x and receives both tools, the lead that rotates
            // on pickup and the pipe and wire quads.
            var station = Obj("PetrolStation", null, -101.5f, 0, 0).AddComponent<DragScriptForPetrolEnergy>();
            station.curve = curve;
            station.petrolPickup = nozzle.transform;
            station.electricPickup = pin.transform;
            station.LeadBaseRotateWhenPickUp = lead.transform;
            station.Cam = mainCamera;
            // Each real quad has an inactive twin at the same place, plus an inactive short
            // up-piece two units higher.
            station.realPipe = Quad("RealPipe", null, -106, 3, 14, 0.3f, 4);
            station.fakePipe = Off(Quad("FakePipe", null, -106, 3, 14, 0.3f, 4));
            station.realWire = Quad("RealWire", null, -109, 3, 14, 0.3f, 4);
            station.faleWire = Off(Quad("FakeWire", null, -109, 3, 14, 0.3f, 4));
            station.UpPipe = Off(Quad("UpPipe", null, -106, 5, 14, 0.3f, 1));
            station.UpWire = Off(Quad("UpWire", null, -109, 5, 14, 0.3f, 1));
            station.TapClip = tap;

            // Tire room
            var tireCarousel = Box("TireCarousel", null, -168, -2.5f, 5, 22, 0.5f, 1);
            var scrollTire = tireCarousel.AddComponent<CircularScrollTire>();
            // Ten carousel tires at local x 2 - 3i, from 2 down to -25; indices 0 to 4 start
            // active and 5 to 9 inactive, and each has its rim 0.1 in front of its rubber.
            scrollTire.PoolObjects = Each(10, i =>
            {
                var item = Button("Tire_" + (i + 1), tireCarousel, 2 - 3 * i, 0.5f, 3.77f);
                Quad("Rim", item, 0, 0, -0.1f, 0.6f, 0.6f);
                Quad("Rubber", item, 0, 0, 0, 1, 1);
                return (i < 5 ? item : Off(item)).transform;
            });
            // The holder is at (0, -7, 10), so each drag tire at local (roomX[2], -7, -5) lands at
            // (-173.5, -14, 5); all ten start stacked there.
            var dragTires = Obj("DragTires", null, 0, -7, 10);
            var dragTire = Obj("TireDrag", null, 0, 0, 0).AddComponent<DragScriptForTire>();
            dragTire.tiresArr = Each(10, i =>
            {
                var tire = Tool("Tire" + (i + 1), dragTires, roomX[2], -7, -5);
                tire.AddComponent<CollisionScript>();
                return tire.transform;
            });
            dragTire.Cam = mainCamera;
            dragTire.curve = curve;
            dragTire.TapClip = tap;
            dragTire.TireDownClip = Clip("TireDown");
            // The two wheel colliders flank the tire room marker 4 units apart, the same spacing
            // as a car's front and rear wheels.
            Box("wheel1Collider", null, roomX[2] - 2, 0.5f, 5, 1.5f, 1.5f, 4);
            Box("wheel2Collider", null, roomX[2] + 2, 0.5f, 5, 1.5f, 1.5f, 4);
            var tireChange = Obj("TireChange", null, 0, 0, 0).AddComponent<TireChangeScript>();
            // Ten meshes named TireMesh1 to TireMesh10; the cars' own tires start with TireMesh0
            // from Car.
            tireChange.tiresMat = Each(10, i => new Mesh { name = "TireMesh" + (i + 1) });
            tireChange.paricleTire1 = Particle("TireDone1", tireChange.gameObject);
            tireChange.particleTire2 = Particle("TireDone2", tireChange.gameObject);
            // service1[2] is tiresServicePopup.
            tireChange.tirePopUpForActiveFalse = service1[2];
            tireChange.TireTapClip = Clip("TireFit");

            // Accessory room: the carousel, the dragged copies, the car's collider and the parts shown on the car
            var accessoryCarousel = Box("AccessoryCarousel", null, -238.5f, -3.5f, 0, 16, 0.5f, 1);
            var scroll = accessoryCarousel.AddComponent<CircularScroll>();
            string[] accessoryNames = { "Car_Horn", "Car_Spoiler_2", "Car_Spoiler_1", "Fan_Stock", "S_light", "Light", "Dish" };
            // Each row is the local (x, y, z) of the accessory with the same index in
            // accessoryNames; Car_Horn goes to (7, 0.92, 18.24).
            float[,] accessoryPlaces = { { 7, 0.92f, 18.24f }, { 3, 0.45f, 17.08f }, { 5, 0.7f, 17.78f }, { -5, 1.3f, 17.7f }, { 1, 1.7f, 18.75f }, { -3, 0.3f, 17.8f }, { -1, 0.82f, 18 } };
            // Twelve pool slots: indices 0 to 6 are the named accessories as buttons, and 7 to 11
            // are quads with hidden renderers and no collider at x -7 - 2(i - 7), so slot 9 lands
            // at x -11.
            scroll.PoolObjects = Each(12, i =>
            {
                if (i < 7) return Button(accessoryNames[i], accessoryCarousel, accessoryPlaces[i, 0], accessoryPlaces[i, 1], accessoryPlaces[i, 2]).transform;
                var extra = Quad("Accessory" + (i + 1), accessoryCarousel, -7 - 2 * (i - 7), 1, 18, 1, 1);
                extra.GetComponent<Renderer>().enabled = false;
                return extra.transform;
            });
            var duplicates = Obj("AccessoriesDuplicate", null, 0, 0, 0);
            var runtimeAccessories = Obj("AccessoriesRuntime", null, 0, 0, 0);
            // The car collider starts inactive at the accessory room's x; it, its top child and
            // every mounted part share the CarCollider tag.
            var carCollider = Off(Box("CarCollider", null, roomX[3], 2.5f, 12, 8, 5, 6));
            carCollider.tag = "CarCollider";
            var carTop = Box("CarTopCollider", carCollider, 0, 2, 0, 4, 1, 6);
            carTop.tag = "CarCollider";
            // A mounted part is an inactive button under the car collider at local z -4, carrying
            // the same tag.
            GameObject Mounted(string name, float x, float y)
            {
                var part = Off(Button(name, carCollider, x, y, -4));
                part.tag = "CarCollider";
                return part;
            }
            var accessories = Obj("AccessoryDrag", null, 0, 0, 0).AddComponent<DragScriptForMainCamera>();
            // Seven drag copies in accessoryNames order, stacked below the accessory room with
            // colliders disabled, each with a ColliderNameScript.
            accessories.accessoriesArr = Each(7, i =>
            {
                var copy = Tool(accessoryNames[i] + "_Drag", duplicates, roomX[3], -8, 12);
                copy.GetComponent<BoxCollider>().enabled = false;
                copy.AddComponent<ColliderNameScript>();
                return copy.transform;
            });
            accessories.accessoriesDuplicate = duplicates.transform;
            accessories.Cam = mainCamera;
            accessories.curve = curve;
            accessories.AccessoriesRuntimeParent = runtimeAccessories.transform;
            // By that order index 1 is Car_Spoiler_2 and index 2 is Car_Spoiler_1; indices 0
            // (horn) and 3 (fan) get no named field.
            accessories.carSpoiler2 = accessories.accessoriesArr[1];
            accessories.carSpoiler1 = accessories.accessoriesArr[2];
            accessories.s_Light1 = accessories.accessoriesArr[4];
            accessories._Light1 = accessories.accessoriesArr[5];
            accessories.Dish1 = accessories.accessoriesArr[6];
            // Both lights and the dish mount at (0, 1), both spoilers at (-3.5, 0.5); the same
            // five objects go to ChainPull as resetAccesories.
            accessories.s_Light2 = Mounted("S_light2", 0, 1);
            accessories._Light2 = Mounted("Light2", 0, 1);
            accessories.Dish2 = Mounted("Dish2", 0, 1);
            accessories.carSpoiler12 = Mounted("Car_Spoiler_12", -3.5f, 0.5f);
            accessories.carSpoiler22 = Mounted("Car_Spoiler_22", -3.5f, 0.5f);
            accessories.particleForTaskComp = Particle("AccessoriesDone", accessories.gameObject);
            // Seven popups: all five of service2 and the two spoiler popups of service3;
            // enginePopup is left out here and goes to EnableObject instead.
            accessories.setActiveFalseAccessories = new[] { service2[0], service2[1], service2[2], service2[3], service2[4], service3[0], service3[1] };
            accessories.TapClip = tap;
            accessories.CarCollider = carCollider;
            accessories.accessoriesParticle = Particle("AccessoryFitted", accessories.gameObject);
            accessories.carSpoilerParticle = Particle("SpoilerFitted", accessories.gameObject);
            accessories.fanStockParticle = Particle("FanStockFitted", accessories.gameObject);
            accessories.carHornParticle = Particle("HornFitted", accessories.gameObject);
            // FlashBeforeNewCar shares the duplicate and runtime parents with the accessory
            // script, plus the car collider's top child.
            var flash = Obj("FlashBeforeNewCar", null, 0, 0, 0).AddComponent<FlashBeforeNewCar>();
            flash.AccesoriesDuplicate = duplicates.transform;
            flash.RuntimeAccesories = runtimeAccessories.transform;
            flash.ColliderOfCarTop = carTop;

            // Wash room: the dust layers show when the car needs a wash
            var dust = Off(Obj("Dust", null, 0, 0, 0));
            var dustLayers = Each(3, i =>
            {
                var layer = Button("Dust" + (i + 1), dust, -310 + 6 * i, 2, 13, 2, 3);
                layer.AddComponent<AlphaDecrease>().waterSpoon = Particle("WaterSpoon" + (i + 1), layer);
                return layer;
            });
            // The wash collider spans 16 units across the wash room and also carries the bubble
            // component, whose soap clip is reused as washing.soapClip.
            var washCarCollider = Box("WashCarCollider", null, roomX[4], 2.5f, 12.5f, 16, 4, 2);
            var bubbles = washCarCollider.AddComponent<ParticlePlayOfWashing>();
            bubbles.bubbleOfWashingParticle = Particle("Bubbles", washCarCollider);
            bubbles.SoapWashingClip = Clip("Soap", 2);
            var wash = Obj("CarWash", null, 0, 0, 0);
            var washing = wash.AddComponent<CarWashing>();
            // The first brush and the sponge are tools with a Rigidbody, while the second brush is
            // a quad with no collider.
            washing.brush1 = Tool("washingBrush1", null, -314, 2, 13).transform;
            washing.brush2 = Quad("washingBrush2", null, -294, 2, 2, 1, 1).transform;
            washing.sponge = Tool("washing_sponge", null, -296, 5, 12.5f).transform;
            washing.curve = curve;
            washing.particleForBrush1 = Particle("BrushFoam1", wash);
            washing.particleForBrush2 = Particle("BrushFoam2", wash);
            washing.carCollider = washCarCollider;
            // These are the transforms of the two foam particles made just above, not separate
            // objects.
            washing.rotationParticle1 = washing.particleForBrush1.transform;
            washing.rotationParticle2 = washing.particleForBrush2.transform;
            washing.TapClip = tap;
            washing.washingClip = Clip("Brushing", 2);
            washing.soapClip = bubbles.SoapWashingClip;
            var washDone = wash.AddComponent<CarWashCompletion>();
            // The same three dust layers go to ChainPull as resetAlpha.
            washDone.dustPngCompletion = dustLayers;
            washDone.completeWashParticle = Particle("WashDone", wash);
            // service1[1] is carwashPopup.
            washDone.setActiveFalseCarwash = service1[1];

            // Shop room
            var purchaseMenu = Off(Obj("PurchaseMenu", null, roomX[5], 2, 3));
            Quad("PurchaseMenuBackground", purchaseMenu, 0, 0, 0.5f, 8, 5);
            Button("yesPurchase", purchaseMenu, -1.5f, -1.5f, 0, 2, 1);
            Button("noPurchase", purchaseMenu, 1.5f, -1.5f, 0, 2, 1);
            var shop = Obj("Shop", null, roomX[5], 0, 0).AddComponent<PurchaseManager>();
            shop.purchaseMenu = purchaseMenu;
            // Tire items are laid out at the shop's x - 3 and accessory items at x + 3; both price
            // texts start at "5".
            shop.tireText = Text("TireText", null, roomX[5] - 3, -0.5f, 4, "5");
            shop.accessoriesText = Text("AccessoriesText", null, roomX[5] + 3, -0.5f, 4, "5");
            shop.purchaseMenuText = Text("PurchaseMenuText", purchaseMenu, 0, 1, -0.1f);
            shop.pointsText = pointsText;
            shop.purchaseTireCube = Button("stickr4", null, roomX[5] - 3, 2, 5, 3, 3);
            shop.purchaseAccessoriesCube = Button("stickr3", null, roomX[5] + 3, 2, 5, 3, 3);
            shop.CircularTireScript = scrollTire;
            // Six materials named TireMaterial0 to TireMaterial5.
            shop.newTireMate = Each(6, i => Mat("TireMaterial" + i));
            shop.purchaseTireQuad = Quad("PurchaseTireQuad", null, roomX[5] - 3, 2, 6, 2, 2);
            shop.purchaseTireBox = Quad("PurchaseTireBox", null, roomX[5] - 3, 2, 6.5f, 2.5f, 2.5f);
            shop.ButtonClip = click;

            // Engine view
            var engineServices = new[] { "baterryPopup", "panuPopup", "waterPopup", "oilPopup", "petrolPopup" }.Select((name, i) => Off(Button(name, null, 21 + 3 * i, 10.5f, 0))).ToArray();
            // The return button starts inactive and is handed to EnableObject.
            var returnButton = Off(Button("ReturnToGarage", null, 37.5f, 10.5f, 0));
            // ReturnEngineToCarView and MovementOfCam share this material.
            var fadeMaterial = Mat("Fade");
            var returnToCar = returnButton.AddComponent<ReturnEngineToCarView>();
            returnToCar.camForEngine = engineCamera.gameObject;
            returnToCar.mainCamera = mainCamera.gameObject;
            returnToCar.CarRacingViewButton = racingButton;
            returnToCar.SetActiveTrueMainScreenButton = backButton;
            returnToCar.ButtonClip = click;
            returnToCar.fadeMaterial = fadeMaterial;
            string[] toolNames = { "water_can", "petrol", "oil_can", "battery_charger", "panu" };
            // Icons and the tools below share x 21 + 3.5i (21, 24.5, 28, 31.5, 35), icons at y 1
            // and tools at y -3; each tool's name is its icon's name plus "1".
            var toolIcons = Each(5, i => Button(toolNames[i], null, 21 + 3.5f * i, 1, 0.5f));
            var engineTools = Obj("EngineTools", null, 0, 0, 0);
            var tools = Each(5, i => Tool(toolNames[i] + "1", engineTools, 21 + 3.5f * i, -3, 0));
            // The tank colliders share x with the caps built later: water 22, fuel 25.5, oil 35;
            // the fan collider at 27.75 and battery at 30.56 match their pointing quads.
            Box("waterTankCollide", null, 22, 6.5f, 0.5f, 2.5f, 3, 2);
            Box("fuelTankCollide", null, 25.5f, 6.5f, 0.5f, 2.5f, 3, 2);
            Box("oilTankCollide", null, 35, 6.5f, 0.5f, 2.5f, 3, 2);
            Box("batteryCollide", null, 30.56f, 3.5f, 0.5f, 2.5f, 3, 2);
            Box("fanCollide", null, 27.75f, 3.5f, 0.5f, 2.5f, 3, 2);
            // Index order 0 petrol, 1 water, 2 oil is the order the CollisionScript fields read
            // them below.
            var pour = new[] { "PetrolPour", "WaterPour", "OilPour" }.Select(name => Particle(name, engineTools)).ToArray();
            // Four bars at the same point (29, 9, 0); each percent text takes its bar's name with
            // Progress replaced by Percent, such as BatteryPercent, and sits on that bar.
            var progress = new[] { "Battery", "Water", "Oil", "Petrol" }.Select(name => Obj(name + "Progress", null, 29, 9, 0)).ToArray();
            var percents = progress.Select(bar => Text(bar.name.Replace("Progress", "Percent"), bar, 0, 0, 0)).ToArray();
            // Index order matters for the tuples below: 0 to 3 are the done particles for battery,
            // oil, water and petrol, and 4 to 6 the full particles for oil, water and petrol.
            var done = new[] { "BatteryDone", "OilDone", "WaterDone", "PetrolDone", "OilFull", "WaterFull", "PetrolFull" }.Select(name => Particle(name, engineTools)).ToArray();
            var filler = Clip("Filler", 2);
            var charge = Clip("Charge", 2);
            // Every tool gets a CollisionScript with the three pour particles; all but panu1 also
            // get a fill component, so four tools share the same bars, texts, particles and
            // popups.
            foreach (var tool in tools)
            {
                var collision = tool.AddComponent<CollisionScript>();
                collision.petrolParticle = pour[0];
                collision.waterParticle = pour[1];
                collision.oilParticle = pour[2];
                // The skip is by name, so renaming the panu tool would give it a fill component
                // too.
                if (tool.name == "panu1") continue;
                var fill = tool.AddComponent<CollisionAndProgressForEngine>();
                (fill.batteryProgress, fill.waterProgress, fill.oilProgress, fill.petrolProgress) = (progress[0], progress[1], progress[2], progress[3]);
                (fill.percentOfBatteryText, fill.percentOfWaterText, fill.percentOfOilText, fill.percentOfPetrolText) = (percents[0], percents[1], percents[2], percents[3]);
                fill.curve = curve;
                (fill.particleForTaskComplete, fill.oilCompleteParticle, fill.waterCompleteParticle, fill.petrolCompleteParticle) = (done[0], done[1], done[2], done[3]);
                (fill.oilTaskCompParticle, fill.waterTaskCompParticlce, fill.petrolTaskCompParticle) = (done[4], done[5], done[6]);
                fill.serviceOfEngine = engineServices;
                fill.fillerClip = filler;
                fill.batteryClip = charge;
            }
            // Local helper that adds an Animator and returns it, used for the caps, fan, key and
            // tools.
            Animator Animated(GameObject go) => go.AddComponent<Animator>();
            // Each cap sits at its tank's x, 1.8 above the tank collider's centre.
            var fuelCap = Animated(Quad("FuelCap", null, 25.5f, 8.3f, 0.4f, 1, 0.3f));
            var waterCap = Animated(Quad("WaterCap", null, 22, 8.3f, 0.4f, 1, 0.3f));
            var oilCap = Animated(Quad("OilCap", null, 35, 8.3f, 0.4f, 1, 0.3f));
            var fan = Animated(Quad("Fan", null, 27.75f, 6, 1, 2, 2));
            // The key is a button whose Animator and transform both go to DragScript.
            var key = Button("polySurface76", null, 38, 4, 0.5f);
            var dipstick = Obj("EngineParts", null, 33, 6, 0.5f);
            var panuPointing = Off(Quad("PanuPointing", null, 27.75f, 5.5f, 0, 0.5f, 0.5f));
            var batteryPointing = Off(Quad("BatteryPointing", null, 30.56f, 5.5f, 0, 0.5f, 0.5f));
            var engineCover = Quad("EngineCover", null, 29, 5.5f, 2, 14, 8);
            // The engine camera's GameObject hosts DragScript, CollisionManaging and EnableObject,
            // so deactivating it at the end takes all three down with the camera.
            var engine = engineCamera.gameObject;
            var drag = engine.AddComponent<DragScript>();
            drag.Cam = engineCamera;
            drag.curve = curve;
            drag.toolBox = tools.Select(tool => tool.transform).ToArray();
            // The scaling icons follow a different order from toolBox: water, oil, battery,
            // petrol, panu, against toolBox's water, petrol, oil, battery, panu.
            drag.toolBoxForScaling = new[] { toolIcons[0], toolIcons[2], toolIcons[3], toolIcons[1], toolIcons[4] }.Select(icon => icon.transform).ToArray();
            drag.fuelAnim = fuelCap;
            drag.waterAnim = waterCap;
            drag.oilAnim = oilCap;
            drag.EngineFan = fan;
            drag.keyPressAnim = Animated(key);
            drag.carKey = key.transform;
            drag.carEngineForvibrate = Quad("Engine", null, 29, 5.75f, 1.5f, 6, 4).transform;
            // Quad made this material for the cover alone, and it is the only entry in the array.
            drag.decreaseAlphaWhenKeyIsOn = new[] { engineCover.GetComponent<Renderer>().sharedMaterial };
            drag.panuPointing = panuPointing;
            drag.batteryPointing = batteryPointing;
            drag.batteryCompParticle = Particle("BatteryCharged", engine);
            drag.panuParticle = Particle("FanFixed", engine);
            drag.dragabbleObject = toolIcons;
            // The dipstick child at local (-2.28, -0.75, -0.48) under the parts at (33, 6, 0.5)
            // ends at (30.72, 5.25, 0.02).
            drag.oilPlugTest = Obj("OilDipstick", dipstick, -2.28f, -0.75f, -0.48f).transform;
            // This button is created but kept in no variable or field.
            Button("OilDrag", null, 38.5f, 7.5f, 0.5f);
            drag.TapClip = tap;
            drag.notReadyEngineClip = Clip("EngineNotReady", 2);
            drag.readyEngineClip = Clip("EngineReady", 2);
            drag.batteryPopupActiveOrNot = engineServices[0];
            var collisions = engine.AddComponent<CollisionManaging>();
            collisions.fuelAnim = fuelCap;
            collisions.waterAnim = waterCap;
            collisions.oilAnim = oilCap;
            // Animators go on the petrol, water, oil and panu tools (indices 1, 0, 2, 4); the
            // battery charger, index 3, gets none.
            collisions.fuelAnimRot = Animated(tools[1]);
            collisions.waterAnimRot = Animated(tools[0]);
            collisions.oilAnimRot = Animated(tools[2]);
            collisions.panuAnim = Animated(tools[4]);
            // The same FanFixed particle as drag.panuParticle.
            collisions.panuTaskCompParticle = drag.panuParticle;
            collisions.panuPointing = panuPointing;
            collisions.batteryPopup = engineServices[0];
            collisions.panuServicePopupInEngine = engineServices[1];
            collisions.panuWreachClip = Clip("Wrench", 1.5f);

            // The scripts that join the rooms
            var movement = Obj("MovementOfCam", null, 0, 0, 0).AddComponent<MovementOfCam>();
            var handler = Obj("ServiceHandler", null, 0, 0, 0).AddComponent<ServiceHandler>();
            // MovementOfCam's cam is the UI camera, not the main one.
            movement.cam = uiCamera;
            // MovementOfCam gets the engine camera's GameObject, whereas
            // ServiceHandler.cameraForEngine below gets the Camera component.
            movement.cameraForEngine = engine;
            movement.curve = curve;
            movement.accessoriesSricpt1 = handler.accessoriesSricpt1 = accessories;
            movement.tireScript1 = handler.tireScript1 = tireChange;
            movement.tireScript2 = handler.tireScript2 = dragTire;
            movement.petrolEnergyScript = handler.petrolEnergyScript = station;
            movement.carwashScript1 = handler.carwashScript1 = washing;
            movement.carwashScript2 = handler.carwashScript2 = washDone;
            movement.accessoriesCircularScript = handler.accessoriesCircularScript = scroll;
            movement.tireCircularScript = handler.tireCircularScript = scrollTire;
            movement.purchaseScript = shop;
            movement.CarRacingViewButton = handler.carRacingButton = racingButton;
            movement.setActiveFalseMainScreenButton = handler.setActiveFalseMainScreenButton = backButton;
            movement.purchaseMenu = purchaseMenu;
            movement.fadeMaterial = fadeMaterial;
            // Buttons and room markers were both built for indices 0 to 5, so RoomsSelect[i] and
            // RoomsPosition[i] belong to the same room.
            movement.RoomsSelect = roomButtons.Select(room => room.transform).ToArray();
            movement.RoomsPosition = handler.roomsPosition = rooms;
            movement.ambulanceLight = handler.ambulanceLight = ambulanceLight;
            movement.ButtonClip = handler.ButtonClip = click;
            movement.CarShot = handler.CarShot = carShot;
            // The horn clips go only to MovementOfCam.
            movement.carHorn1 = Clip("Horn1", 1);
            movement.carHorn2 = Clip("Horn2", 1);
            movement.AmbulanceSoundClip = handler.AmbulanceSoundClip = ambulanceSound;
            handler.curve = curve;
            handler.cameraForEngine = engineCamera;
            handler.cameraForUI = uiCamera;

            var enableObject = engine.AddComponent<EnableObject>();
            // EnableObject takes the two carousel GameObjects, not their scroll components.
            enableObject.accessoriesScrollScript = accessoryCarousel;
            enableObject.tireScrollScript = tireCarousel;
            enableObject.returnToGarage = returnButton;
            enableObject.UIParentOfButton = uiButton;
            enableObject.cameraMovementScript = movement;
            enableObject.serviceHandlerScript = handler;
            enableObject.serviceOfEngine = engineServices;
            enableObject.servicePopupForEngine = service3[2];
            // This comes after every component is added, so the engine view is built whole but
            // starts off.
            engine.SetActive(false);

            var shutterClip = Clip("Shutter", 1);
            var carEnter = Clip("CarEnter", 2);
            var welcome = Clip("Welcome", 2);
            var coinClip = Clip("Coins", 1);
            // Three points rising from 0 to 1 at the midpoint and back to 0; only ChainPull.curv
            // gets it, while every other curve field gets the linear one.
            var springCurve = new PRIDALINAnimationCurve(new Vector2(0, 0), new Vector2(0.5f, 1), new Vector2(1, 0));
            // Both chains get identical ChainPull settings and share every reference.
            foreach (var chainObject in new[] { frontChain, rearChain })
            {
                var chain = chainObject.AddComponent<ChainPull>();
                chain.FrontShutter = frontShutter.transform;
                chain.RearShutter = rearShutter.transform;
                chain.EndCoinPos = endCoinPos;
                chain.ElectricCarMat = electricMaterial;
                chain.PetrolCarMat = petrolMaterial;
                chain.curv = springCurve;
                chain.Cars = cars;
                chain.Coins = coinList;
                chain.UIButton = uiButton;
                chain.PetrolElectricLead = lead;
                chain.PetrolElectricLeadBase = leadBase;
                chain.PetrolCollider = petrolCollider;
                chain.ElectricCollider = electricCollider;
                chain.curve = curve;
                chain.CoinCurve = curve;
                chain.uiCurve = curve;
                chain.service1 = service1;
                chain.service2 = service2;
                chain.service3 = service3;
                // All twelve popups plus the dust parent, thirteen objects.
                chain.serviceDisable = allServices.Append(dust).ToArray();
                chain.resetAlpha = dustLayers;
                chain.resetAccesories = new[] { accessories.s_Light2, accessories._Light2, accessories.Dish2, accessories.carSpoiler12, accessories.carSpoiler22 };
                chain.showDust = dust;
                chain.CoinsParent = coins;
                chain.openPointing = openPointing;
                chain.ClosePointing = closePointing;
                chain.serviceOfEngine = engineServices;
                chain.offAllColliderOfRoomAfterCheckOut = serviceRooms;
                // A one-element array holding only the entry room button.
                chain.RoomForPopUpAfterBeforeService = new[] { roomButtons[0].transform };
                chain.purchaseMenu = purchaseMenu;
                chain.purchaseManagerScript = shop;
                chain.shutterClip = shutterClip;
                chain.CarEnterClip = carEnter;
                chain.welcomeClipVocal = welcome;
                chain.CoinCollectClip = coinClip;
            }

            // One object carries the garage-wide managers.
            var managers = Obj("GarageManagers", null, 0, 0, 0);
            managers.AddComponent<InstanceCar>();
            managers.AddComponent<InputEnabble>();
            managers.AddComponent<PointsManager>().PointsText = pointsText;
            var lastPopup = managers.AddComponent<LastPopupOnServiceIsComp>();
            lastPopup.AllServices = allServices;
            // LastPopupOnServiceIsComp gets the rear chain's transform as lastPopUp.
            lastPopup.lastPopUp = rearChain.transform;
            lastPopup.almostDoneVocal = Clip("AlmostDone", 1.5f);
            var android = managers.AddComponent<AndroidScript>();
            android.loadScene = loadScenes;
            android.purchaseMenu = purchaseMenu;
            // Both scene buttons share the loading screen and the click clip.
            var back = backButton.AddComponent<BackToMainScreen>();
            back.loadScene = loadScenes;
            back.ButtonClip = click;
            var racing = racingButton.AddComponent<MoveToRacingScene>();
            racing.loadScene = loadScenes;
            racing.ButtonClip = click;
        }

        // A car: body parts, then its two wheels as children 3 and 4, each with its tire mesh as child 1.
        static Transform Car(string name, GameObject parent)
        {
            // Every car starts at local (17, -6.1, -21.6); the services parent in CarGarage is
            // placed relative to this point.
            var car = Obj(name, parent, 17, -6.1f, -21.6f);
            // Body, Roof and Lights are created first, so they are children 0, 1 and 2 and the
            // wheels land at 3 and 4.
            Quad("Body", car, 0, 0, 0, 7, 2.5f);
            Quad("Roof", car, 0, 1.8f, 0, 4, 1.2f);
            Quad("Lights", car, 3.4f, 0.2f, -0.1f, 0.3f, 0.5f);
            foreach (var wheelName in new[] { "FrontWheel", "RearWheel" })
            {
                // Front wheel 2 units left of centre, rear wheel 2 right, both 1.4 below.
                var wheel = Obj(wheelName, car, wheelName == "FrontWheel" ? -2 : 2, -1.4f, -0.2f);
                Quad("Rim", wheel, 0, 0, -0.1f, 0.6f, 0.6f);
                // Rim is created first, so the tire is child 1; each tire gets a new mesh named
                // TireMesh0.
                Obj("Tire", wheel, 0, 0, 0).AddComponent<MeshFilter>().mesh = new Mesh { name = "TireMesh0" };
            }
            return car.transform;
        }
    }
}
