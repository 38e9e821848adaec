/*
 * Checks rules that the garage and racing jobs rely on: how Animation2D runs and replaces tweens,
 * and that the sound setting survives scene changes. It also covers dropped taps and keys while
 * input is off, CallBackDelay counting game time across a load and the shop's pricing. The
 * remaining tests cover fuel and battery limits, the engine's start condition, crashing and
 * coasting cars, drop fallbacks and single check-in. Some tests build objects or call scripts
 * directly instead of tapping.
 */
using System.Collections.Generic;
using PRIDALIN;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    // The rules the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void Animation2DEndsExactlyOnItsCurveAndANewOneReplacesTheRunningOne()
        {
            // Only the reset and the first scene are needed, since the test builds its own object.
            new Game();
            var moving = new GameObject("Moving").transform;
            moving.position = new Vector3(17, -6.1f, -21.6f);
            // A two-second move with a default curve and no delay. Halfway through it is not at
            // the target, and at 2.1 s it sits exactly on it.
            Animation2D.DoAnimate(moving, new Vector3(-238.6f, 1.9f, 6), Animation2D.AnimationMode.Position, false, 0, new PRIDALINAnimationCurve(), 2, Vector3.one);
            Engine.Run(1);
            Assert.NotEqual(-238.6f, moving.position.x);
            Engine.Run(1.1f);
            Assert.Equal(new Vector3(-238.6f, 1.9f, 6), moving.position);

            // This curve rises from 0 to 1 at its middle and falls back to 0.
            var spring = new PRIDALINAnimationCurve(new Vector2(0, 0), new Vector2(0.5f, 1), new Vector2(1, 0));
            // After the 0.5 s delay the one-second move peaks at curve value 1. So at t = 1 s, y
            // is near the target 11.9 (above 11), and at 1.6 s the curve is back at 0 with the
            // object exactly at its start.
            Animation2D.DoAnimate(moving, new Vector3(0, 11.9f, 6), Animation2D.AnimationMode.Position, false, 0.5f, spring, 1);
            Engine.Run(1);
            Assert.True(moving.position.y > 11);
            Engine.Run(0.6f);
            Assert.Equal(new Vector3(-238.6f, 1.9f, 6), moving.position);

            // The second position move replaces the first, and the scale move runs beside it, so x
            // ends at -5 and scale at 2.
            Animation2D.DoAnimate(moving, new Vector3(5, 0, 0), Animation2D.AnimationMode.Position, false, 0, null, 1);
            Animation2D.DoAnimate(moving, new Vector3(2, 2, 1), Animation2D.AnimationMode.LocalScale, false, 0, null, 1);
            Animation2D.DoAnimate(moving, new Vector3(-5, 0, 0), Animation2D.AnimationMode.Position, false, 0, null, 1);
            Engine.Run(1.1f);
            Assert.Equal(-5, moving.position.x);
            Assert.Equal(2, moving.localScale.x);
        }

        [Fact]
        public void TheSoundSettingHoldsWhenTheMainScreenComesBack()
        {
            // Sound is muted on the main screen before the trip to the garage and back.
            new Game().Play("wait 1.5", "tap PRIDALINStartAlert_No_Btn", "wait 1", "tap Setting", "wait 1", "tap Sound",
                "tap PlayButton", "wait 2", "tap BackToMainScreen", "wait 1.5");
            Assert.Equal("MainScreen", Application.loadedLevelName);
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal("SoundOff", Find("Sound").GetComponent<Renderer>().sharedMaterial.name);
        }

        [Fact]
        public void TapsAndKeysAreIgnoredWhileInputIsOff()
        {
            // During the tire room move, the wash popup tap and Escape are both dropped: the
            // camera ends at the tire room's x -173.5 and the scene stays.
            var game = CheckedIn(1).Play("tap TireRoom", "tap carwashPopup", "key Escape", "wait 2.5");
            Assert.Equal(-173.5f, Camera.main.transform.position.x);
            Assert.Equal("CarGarage", Application.loadedLevelName);
            // With input back on, the same tap moves the camera to the wash room at x -304.
            game.Play("tap carwashPopup", "wait 2.5");
            Assert.Equal(-304, Camera.main.transform.position.x);
        }

        [Fact]
        public void CallBackDelayCallsBackAfterItsGameTimeEvenAcrossASceneLoad()
        {
            new Game();
            bool called = false;
            // The one-second delay still counts after the load. The callback has not run at 0.95 s
            // and has run by 1.05 s.
            CallBackDelay.Instance.WaitAndCall(1, () => called = true);
            Application.LoadLevel("UI_SCENE_CARRACING");
            Engine.Run(0.95f);
            Assert.False(called);
            Engine.Run(0.1f);
            Assert.True(called);
        }

        [Fact]
        public void PurchasesDoubleThePriceAndLockTheCubesWhosePriceIsAboveThePoints()
        {
            // Starting from 15 points at price 5, the first buy leaves 10 points and price 10. The
            // second leaves 0 points, price 20 and two tires active.
            var game = Garage().Play("tap ShopRoom", "wait 3.5", "tap stickr4", "tap yesPurchase", "tap stickr4", "tap yesPurchase");
            Assert.Equal(0, PlayerPrefs.GetInt("points"));
            Assert.Equal(20, PlayerPrefs.GetInt("tirePrice"));
            Assert.Equal(2, PlayerPrefs.GetInt("noOfActiveTire"));
            // With 0 points, both cubes priced above that lose their colliders, so a tap opens no
            // menu.
            Assert.False(Find("stickr4").GetComponent<BoxCollider>().enabled);
            Assert.False(Find("stickr3").GetComponent<BoxCollider>().enabled);
            game.Play("tap stickr3");
            Assert.False(Find("PurchaseMenu").activeSelf);
        }

        [Fact]
        public void FuelStopsAt100AndOnlyTheCarsOwnLeadFillsIt()
        {
            // Seed 3 gives an electric car, so the petrol nozzle on the electric lead shows no
            // progress.
            var game = CheckedIn(3).Play("tap energyPopup", "wait 1.1", "drag clach ElectricLeadCollide", "wait 2");
            Assert.False(Find("FuelProgress").activeSelf);
            // The car's own pin fills to 100 and stays there through the six seconds.
            game.Play("release", "wait 1", "drag electricPin ElectricLeadCollide", "wait 6");
            Assert.Equal("100%", Text("FuelPercent"));
            Assert.Equal(100, ColliderForElectric.fillUpPercent);
            game.Play("release", "wait 1.2");
            // The energy popup is set back to scale one, where the petrol popup got 1.2.
            Assert.Equal(Vector3.one, Find("energyPopup").transform.localScale);
        }

        [Fact]
        public void BatteryBarsGrowAndWrapWhileTheChargerStaysOn()
        {
            CheckedIn(1).Play("tap enginePopup", "wait 1.5", "drag battery_charger batteryCollide");
            var bars = new HashSet<string>();
            // Each frame records the shown bars, and the wrap is seen when batteryPercent drops
            // under 3 again.
            bool wrapped = Sometime(3.4f, () =>
            {
                bars.Add(Text("BatteryPercent"));
                return CollisionAndProgressForEngine.batteryPercent < 3;
            });
            Assert.True(wrapped);
            // Superset requires each of the three bar strings to have been shown at some frame.
            Assert.Superset(new HashSet<string> { "|||", "||||||", "||||||||" }, bars);
        }

        [Fact]
        public void TheEngineWontStartWhileTheBatteryNeedsCharging()
        {
            // Tapping the engine with the battery uncharged leaves the fan's animator string as a
            // single space.
            CheckedIn(1).Play("tap enginePopup", "wait 1.5", "tap polySurface76");
            Assert.Equal(" ", Script<Animator>("Fan").ToString());
        }

        [Fact]
        public void ARacingCarCrashesPastSpeedOneThenDrivesAgain()
        {
            // On Map3, holding for 4.5 s causes no crash. One more second plays the blast and sets
            // the crash flag, which is clear again after 3.5 s.
            var game = Map(3).Play("tap Car_1_Image", "wait 1", "tap PlayButton", "wait 3.5", "touch Car1Button 4.5");
            Assert.DoesNotContain("clip Blast", game.Said);
            game.Play("touch Car1Button 1");
            Assert.Contains("clip Blast", game.Said);
            Assert.True(CarDriving2.isCrashCar1);
            game.Play("wait 3.5");
            Assert.False(CarDriving2.isCrashCar1);
            // Left while crashing on Map2, the car drives when the map comes back.
            game = Map(2).Play("tap Car_1_Image", "wait 1", "tap PlayButton", "wait 3.5", "touch Car1Button 5.3");
            Assert.True(CarDriving1.isCrashCar1);
            // Leaving by Escape during the crash and coming back must not leave the car stuck.
            game.Play("key Escape", "wait 2", "tap Map2ImgForUI", "wait 2.54", "tap Car_1_Image", "wait 1", "tap PlayButton", "wait 3.5");
            var start = Find("Car1").transform.position;
            game.Play("touch Car1Button 3");
            Assert.NotEqual(start, Find("Car1").transform.position);
        }

        [Fact]
        public void LettingGoSlowsTheCarDownToAStop()
        {
            // Two seconds of holding builds speed. After release the car keeps rolling, then stops
            // within 1.5 s.
            var game = Map(2).Play("tap Car_2_Image", "wait 1", "tap PlayButton", "wait 3.5", "touch Car2Button 2");
            var car = Find("Car2").transform;
            var released = car.position;
            game.Play("wait 1.5");
            var stopped = car.position;
            game.Play("wait 1");
            Assert.NotEqual(released, stopped);
            Assert.Equal(stopped, car.position);
        }

        [Fact]
        public void ATireOrAccessoryDroppedOffItsPlaceFallsBack()
        {
            // Dropped on another tire, Tire_3 falls back to local y -7, and the car keeps
            // TireMesh0 with its demand still open.
            var game = CheckedIn(7).Play("tap TireRoom", "wait 2.5", "drag Tire_3 Tire_1", "release", "wait 0.6");
            Assert.Equal(-7, Find("Tire3").transform.localPosition.y, 3);
            Assert.Equal("TireMesh0", MovementOfCam.Car.GetChild(3).GetChild(1).GetComponent<MeshFilter>().mesh.name);
            Assert.True(Find("tiresServicePopup").activeSelf);

            // Dropped off the car, the horn's drag copy falls to local y -5 under
            // AccessoriesDuplicate. Dropped on the car, it moves under AccessoriesRuntime at y
            // 4.5.
            game = CheckedIn(1).Play("tap AccessoryRoom", "wait 2.5", "drag Car_Horn Dish", "release", "wait 0.6");
            var horn = Find("Car_Horn_Drag").transform;
            Assert.Equal(-5, horn.localPosition.y, 3);
            Assert.Equal("AccessoriesDuplicate", horn.parent.name);
            game.Play("drag Car_Horn CarCollider", "release", "wait 0.6");
            Assert.Equal("AccessoriesRuntime", horn.parent.name);
            Assert.Equal(4.5f, horn.position.y, 3);
        }

        [Fact]
        public void NoSecondCarChecksInWhileOneIsIn()
        {
            // A second chain tap while a car is in keeps the same car at its stop x -35.
            var game = CheckedIn(1);
            var car = MovementOfCam.Car;
            game.Play("tap FChain_Png", "wait 5");
            Assert.True(MovementOfCam.Car == car);
            Assert.Equal(-35, car.position.x);
        }
    }
}
