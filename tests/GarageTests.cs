/*
 * Drives the garage scene through the Game helpers. Each test starts a fresh game, usually checked
 * in with a seed that fixes the car's service demands, then replays taps, drags and waits. It
 * asserts on scene objects, static script fields, saved PlayerPrefs and the clip and log lines the
 * player writes. Most service tests follow one pattern: open the room or popup, do the job, then
 * expect the popup gone, a done particle playing and 5 to 9 points collected. Later steps in a
 * test rely on the state left by earlier ones, so commands can't be reordered freely.
 */
using System.Linq;
using PRIDALIN;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class GarageTests
    {
        /// <summary>
        /// Reads activeSelf only, so an object under an inactive parent still counts as active
        /// here.
        /// </summary>
        static bool Active(string name) => Find(name).activeSelf;

        [Fact]
        public void CheckInBringsACarAndItsThreeDemands()
        {
            // Seed 3 demands electric, dish and engine. The five extra seconds let the arrival
            // horn and voice clips be written before the chain is tapped.
            var game = Garage(3).Play("wait 5");
            Assert.Contains("clip Horn1", game.Said);
            Assert.Contains("clip Vocal10", game.Said);
            // Tapping the front chain checks the car in, and 13 seconds covers its drive to the
            // stop at x -35.
            game.Play("tap FChain_Png", "wait 13");
            var car = MovementOfCam.Car;
            Assert.StartsWith("Car_", car.name);
            Assert.Equal(new Vector3(-35, 1.9f, 6), car.position);
            // After the drive in, child 3 of the car is expected to have a nonzero z angle.
            Assert.NotEqual(0, car.GetChild(3).eulerAngles.z);
            // The services group is put under the checked-in car, so it moves with the car between
            // rooms.
            Assert.Equal(car, Find("services").transform.parent);
            // Dropping carriage returns lets the check span two lines whatever newline the writer
            // uses. The welcome clip must be followed directly by Vocal2.
            Assert.Contains("clip Welcome\nclip Vocal2", game.Said.Replace("\r", ""));
            Assert.Equal(3, Find("FrontShutter").transform.position.y, 3);
            Assert.True(Active("energyPopup") && Active("dishPopup") && Active("enginePopup"));
            // For seed 3 the electric demand is held in the third demand slot.
            Assert.Equal("energyPopup", ChainPull.nameOfServiceDemand3);
            // An electric car gets only the electric lead collider, and the shared lead object
            // takes the ElectricLead material.
            Assert.True(Active("ElectricLeadCollide") && !Active("PetrolLeadCollide"));
            Assert.Equal("ElectricLead", Find("PetrolElectricLead").GetComponent<Renderer>().sharedMaterial.name);
            // Only Car_4, Car_6 and Car_7 are expected without an active top collider; every other
            // car has it on.
            Assert.Equal(!new[] { "Car_4", "Car_6", "Car_7" }.Contains(car.name), Active("CarTopCollider"));
        }

        [Fact]
        public void RoomButtonsAndPopupsMoveCameraAndCarAndEnableThatRoom()
        {
            // The room move turns input off at once and back on within the two-second move, so
            // taps during it are lost.
            var game = CheckedIn(3).Play("tap TireRoom");
            Assert.False(InputX.enabled);
            game.Play("wait 2");
            Assert.True(InputX.enabled);
            Assert.Equal(Find("Room2").transform.position, Camera.main.transform.position);
            // In the tire room the car sits at x -173.5. The energy popup then moves it to -101.5
            // and swaps which drag scripts are enabled.
            Assert.Equal(-173.5f, MovementOfCam.Car.position.x);
            Assert.True(Script<DragScriptForTire>("TireDrag").enabled && Script<CircularScrollTire>("TireCarousel").enabled);
            Assert.False(Script<DragScriptForPetrolEnergy>("PetrolStation").enabled);
            game.Play("tap energyPopup", "wait 1.1");
            Assert.Equal(-101.5f, MovementOfCam.Car.position.x);
            Assert.True(Script<DragScriptForPetrolEnergy>("PetrolStation").enabled);
            Assert.False(Script<DragScriptForTire>("TireDrag").enabled);
        }

        [Fact]
        public void DraggingTheNozzleToTheCarFillsIt()
        {
            // Seed 5 wants petrol. Holding the nozzle (clach) on the petrol lead collider for four
            // seconds fills the tank to 100%.
            var game = CheckedIn(5).Play("tap petrolPopup", "wait 1.1", "drag clach PetrolLeadCollide", "wait 4");
            Assert.Equal("100%", Text("FuelPercent"));
            Assert.True(Script<ParticleSystem>("PetrolDone").isPlaying);
            // A finished service is expected to add between 5 and 9 points to the collected total.
            Assert.InRange(PointsManager.currentCollectPoints, 5, 9);
            game.Play("release", "wait 1.2");
            Assert.False(Active("petrolPopup"));
            // After release the popup is hidden with its scale set back to 1.2, and the nozzle
            // returns to its rest point.
            Assert.Equal(new Vector3(1.2f, 1.2f, 1), Find("petrolPopup").transform.localScale);
            Assert.Equal(new Vector3(-106, 1, 13), Find("clach").transform.position);
        }

        [Fact]
        public void ScrollTheTiresAndFitOneOnAWheel()
        {
            var game = CheckedIn(7).Play("tap TireRoom", "wait 2.5");
            float x = Find("Tire_1").transform.position.x;
            // The press, move and release swipe the carousel, which must shift the first tire's x.
            game.Play("press TireCarousel", "move 900 90", "release", "wait 0.5");
            Assert.NotEqual(x, Find("Tire_1").transform.position.x);
            // Dropping Tire_3 on the first wheel collider swaps the car's tire mesh to TireMesh3
            // and clears the tire demand.
            game.Play("drag Tire_3 wheel1Collider", "release", "wait 1.5");
            Assert.Equal("TireMesh3", MovementOfCam.Car.GetChild(3).GetChild(1).GetComponent<MeshFilter>().mesh.name);
            Assert.False(Active("tiresServicePopup"));
            Assert.InRange(PointsManager.currentCollectPoints, 5, 9);
            // A tap on the carousel after the job is done leaves input enabled.
            game.Play("tap TireCarousel");
            Assert.True(InputX.enabled);
        }

        [Fact]
        public void ScrollTheAccessoriesAndFitTheDemandedOne()
        {
            var game = CheckedIn(1).Play("tap AccessoryRoom", "wait 2.5");
            float x = Find("Dish").transform.position.x;
            game.Play("press AccessoryCarousel", "move 900 30", "release", "wait 0.5");
            Assert.NotEqual(x, Find("Dish").transform.position.x);
            // Dropping the dish on the car shows the car's own dish (Dish2) and clears its popup.
            game.Play("drag Dish CarCollider", "release", "wait 1.5");
            Assert.True(Active("Dish2"));
            Assert.False(Active("dishPopup"));
            Assert.InRange(PointsManager.currentCollectPoints, 5, 9);
            // Seed 123: fan stock, spoiler 1.
            game = CheckedIn(123).Play("tap AccessoryRoom", "wait 2.5", "drag Fan_Stock Dish", "release", "wait 1.5");
            // Dropped on the dish instead of the car, the fan stock is rejected: its popup stays
            // and no points are collected.
            Assert.True(Active("fanstockPopup"));
            Assert.Equal(0, PointsManager.currentCollectPoints);
            // The accessories particle starts only after both demanded accessories are fitted.
            game.Play("drag Fan_Stock CarCollider", "release", "wait 1.5", "drag Car_Spoiler_1 CarCollider", "release", "wait 0.2");
            Assert.True(Script<ParticleSystem>("AccessoriesDone").isPlaying);
        }

        [Fact]
        public void BrushingTheDustAwayFinishesTheWash()
        {
            var game = CheckedIn(1).Play("tap WashRoom", "wait 2.5");
            // Three strokes on Dust3 fade all three dust layers below zero alpha, not only the one
            // touched.
            for (int i = 0; i < 3; i++) game.Play("drag washingBrush1 Dust3", "release", "wait 0.6");
            foreach (var dust in new[] { "Dust1", "Dust2", "Dust3" }) Assert.True(Find(dust).GetComponent<Renderer>().material.color.a < 0);
            // The extra wait lets the popup close and the done particle start.
            game.Play("wait 1.2");
            Assert.False(Active("carwashPopup"));
            Assert.True(Script<ParticleSystem>("WashDone").isPlaying);
            Assert.InRange(PointsManager.currentCollectPoints, 5, 9);
            // After the wash, the sponge on dust still starts the bubble and water particles.
            game.Play("drag washing_sponge Dust2", "wait 0.2");
            Assert.True(Script<ParticleSystem>("Bubbles").isPlaying && Script<ParticleSystem>("WaterSpoon2").isPlaying);
        }

        [Fact]
        public void EngineViewFillsChargesFixesTheFanAndStartsTheEngine()
        {
            // The engine popup swaps the main camera and UI buttons for the engine camera and its
            // return button.
            var game = CheckedIn(1).Play("tap enginePopup", "wait 1.5");
            Assert.True(Active("EngineCamera") && Active("ReturnToGarage"));
            Assert.False(Active("Main Camera") || Active("UIButton"));
            float y = Find("water_can").transform.position.y;
            // Tapping the water demand lifts the can at once. The 0.6 s that follows lets that
            // move settle before the drag.
            game.Play("tap waterPopup");
            Assert.True(Find("water_can").transform.position.y > y);
            game.Play("wait 0.6", "drag water_can waterTankCollide", "wait 4");
            Assert.Equal("100%", Text("WaterPercent"));
            // Releasing after a full tank runs the cap's open and close states and clears the
            // water popup.
            game.Play("release", "wait 1");
            Assert.Equal("OpenWater,CloseWater ", Script<Animator>("WaterCap").ToString());
            Assert.False(Active("waterPopup"));
            // Points are read here so the battery's share can be measured on its own; it is
            // expected to add 3 to 6.
            int points = PointsManager.currentCollectPoints;
            game.Play("drag battery_charger batteryCollide", "wait 4.5", "release");
            Assert.False(Active("baterryPopup"));
            Assert.InRange(PointsManager.currentCollectPoints - points, 3, 6);
            // Holding the fan part on its collider sets readyFan and runs the fan's rotation
            // state.
            game.Play("drag panu fanCollide", "wait 4.5", "release");
            Assert.True(CollisionManaging.readyFan);
            Assert.Equal("panuRotation ", Script<Animator>("panu1").ToString());
            // With water, battery and fan done, one tap on the engine part brings the fan to its
            // ready state. The second tap and the return go back to the garage with the engine
            // popup cleared.
            game.Play("tap polySurface76");
            Assert.EndsWith(" fanReady", Script<Animator>("Fan").ToString());
            game.Play("tap polySurface76", "wait 0.6", "tap ReturnToGarage", "wait 1.5");
            Assert.True(Active("Main Camera") && Active("UIButton"));
            Assert.False(Active("enginePopup"));
        }

        [Fact]
        public void LastPopupPulsesOnceEveryServiceIsDone()
        {
            // Seed 6 demands petrol, light and spoiler 2, and the first two are done here.
            var game = CheckedIn(6).Play("tap petrolPopup", "wait 1.1", "drag clach PetrolLeadCollide", "wait 4", "release", "wait 1.5",
                "tap lightPopup", "wait 2", "drag Light CarCollider", "release", "wait 1.5");
            Assert.False(Active("petrolPopup") || Active("lightPopup"));
            // Sometime samples every frame. While a service is still open, the release chain must
            // not shrink below half scale at any frame in four seconds.
            Assert.False(Sometime(4, () => Find("RChain_Png").transform.localScale.x < 0.5f));
            game.Play("drag Car_Spoiler_2 CarCollider", "release", "wait 1.5");
            // Once the spoiler clears the last demand, the chain drops below half scale within
            // four seconds.
            Assert.True(Sometime(4, () => Find("RChain_Png").transform.localScale.x < 0.5f));
        }

        [Fact]
        public void CheckOutCountsThePointsAndResetsTheServices()
        {
            // Fitting the dish collects points before the return to the entry room, where the
            // release chain is tapped.
            var game = CheckedIn(1).Play("tap AccessoryRoom", "wait 2.5", "drag Dish CarCollider", "release", "wait 1.5", "tap EntryRoom", "wait 2.5");
            // Read before check-out so the saved total can be checked against it.
            int collected = PointsManager.currentCollectPoints;
            game.Play("tap RChain_Png", "wait 1");
            // Coins show while the check-out runs, and eight seconds covers it.
            Assert.True(Active("Coins"));
            game.Play("wait 8");
            // The saved and shown points are expected to be 15 more than the points collected
            // during the visit.
            Assert.Equal(15 + collected, PlayerPrefs.GetInt("points"));
            Assert.Equal((15 + collected).ToString(), Text("PointsText"));
            // Unity's == reports a destroyed object as null, which a plain null assertion would
            // not see.
            Assert.True(MovementOfCam.Car == null);
            Assert.False(Active("carwashPopup") || Active("enginePopup") || Active("Dust"));
            // At some frame within three seconds, the entry room button's scale drops below 2.
            Assert.True(Sometime(3, () => Find("EntryRoom").transform.localScale.x < 2));
        }

        [Fact]
        public void ShopSellsATireForPointsAndNoCloses()
        {
            // In a fresh game the first tire costs 5, and the purchase menu shows that price.
            var game = Garage().Play("tap ShopRoom", "wait 3.5", "tap stickr4");
            Assert.True(Active("PurchaseMenu"));
            Assert.Equal("5", Text("PurchaseMenuText"));
            // Buying spends 5 of the 15 points, leaving 10. It doubles the tire price to 10,
            // unlocks one tire and saves the carousel limit as maxPoint.
            game.Play("tap yesPurchase");
            Assert.False(Active("PurchaseMenu"));
            Assert.Equal(10, PlayerPrefs.GetInt("points"));
            Assert.Equal(10, PlayerPrefs.GetInt("tirePrice"));
            Assert.Equal("10", Text("TireText"));
            Assert.Equal(1, PlayerPrefs.GetInt("noOfActiveTire"));
            Assert.Equal(CircularScrollTire.maxPoint, PlayerPrefs.GetFloat("maxValTire"));
            // No closes the menu without spending.
            game.Play("tap stickr3", "tap noPurchase");
            Assert.False(Active("PurchaseMenu"));
            Assert.Equal(10, PlayerPrefs.GetInt("points"));
            // After a race and the return to the garage, each of three taps must open the menu,
            // and No must close it again.
            game = Raced().Play("tap BackToGarage", "wait 2", "tap ShopRoom", "wait 3.5");
            for (int i = 0; i < 3; i++)
            {
                game.Play("tap stickr4");
                Assert.True(Active("PurchaseMenu"));
                game.Play("tap noPurchase");
                Assert.False(Active("PurchaseMenu"));
            }
        }

        [Fact]
        public void LeavingTheGarage()
        {
            // Each Game starts anew, so every way out is checked from its own fresh garage.
            Garage().Play("tap BackToMainScreen", "wait 1.5");
            Assert.Equal("MainScreen", Application.loadedLevelName);
            // Going back to the main screen starts the exit popup's home view.
            Assert.True(PRIDALINExitPopupInteraction.isHomeView);
            Garage().Play("tap MoveToRacing", "wait 1.5");
            Assert.Equal("UI_SCENE_CARRACING", Application.loadedLevelName);
            // The first Escape only closes the open purchase menu and stays in the garage; the
            // second one goes to the main screen.
            var game = Garage().Play("tap ShopRoom", "wait 3.5", "tap stickr4", "key Escape");
            Assert.False(Active("PurchaseMenu"));
            Assert.Equal("CarGarage", Application.loadedLevelName);
            game.Play("key Escape");
            Assert.Equal("MainScreen", Application.loadedLevelName);
        }
    }
}
