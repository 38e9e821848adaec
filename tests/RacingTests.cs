/*
 * Covers the map choice and the maps. Each map button loads its scene, and a car image toggles its
 * car and the size of the play button. The countdown enables the driving scripts, and the back
 * paths return to the map choice or the garage.
 */
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class RacingTests
    {
        [Fact]
        public void MapButtonsLoadTheirMapAndBackGoesToTheGarage()
        {
            // Each map is reached from a fresh garage, so its scene name is checked on its own.
            for (int number = 1; number <= 3; number++)
            {
                Map(number);
                Assert.Equal("Map" + number, Application.loadedLevelName);
            }
            Garage().Play("tap MoveToRacing", "wait 1.5", "tap BackToGarage", "wait 1");
            Assert.Equal("CarGarage", Application.loadedLevelName);
            // Escape on the map choice returns to the garage, as the back button does.
            Garage().Play("tap MoveToRacing", "wait 1.5", "key Escape");
            Assert.Equal("CarGarage", Application.loadedLevelName);
        }

        [Fact]
        public void TappingACarShowsItAndGrowsThePlayButton()
        {
            // Tapping a car image shows its car, hides the image and grows Play past 1.9; a second
            // tap reverses all of these.
            var game = Map(1).Play("tap Car_1_Image", "wait 1");
            Assert.True(Find("Car1").activeSelf);
            Assert.False(Find("Car_1_Image").GetComponent<Renderer>().enabled);
            Assert.True(Find("PlayButton").transform.localScale.x > 1.9f);
            game.Play("tap Car_1_Image", "wait 1");
            Assert.False(Find("Car1").activeSelf);
            Assert.True(Find("PlayButton").transform.localScale.x < 0.1f);
            // After a race the fixed step is longer than a frame: each tap still selects its car, once.
            Raced().Play("tap Map1ImgForUI", "wait 1.5", "tap Car_1_Image", "tap Car_2_Image", "tap Car_3_Image");
            Assert.True(Find("Car1").activeSelf && Find("Car2").activeSelf && Find("Car3").activeSelf);
        }

        [Fact]
        public void PlayCountsDownThenHoldingTheButtonDrivesTheCar()
        {
            // At 0.6 s into the countdown the text reads 3. By 3.5 s the count is done and both
            // driving scripts are on.
            var game = Map(1).Play("tap Car_1_Image", "wait 1", "tap PlayButton", "wait 0.6");
            Assert.Equal("3", Text("CountText"));
            game.Play("wait 2.9");
            Assert.True(RankingCar.isTextCountingAndPrint);
            Assert.True(Script<RankingCar>("CarDriving").enabled && Script<CarDriving>("CarDriving").enabled);
            var start = Find("Car1").transform.position;
            // Holding the car's button for two seconds moves it more than one unit and plays the
            // run clip.
            game.Play("touch Car1Button 2");
            Assert.True((Find("Car1").transform.position - start).magnitude > 1);
            Assert.Contains("clip CarRun", game.Said);
        }

        [Fact]
        public void BackFromAMapGoesToTheMapChoice()
        {
            Map(1).Play("tap BackToMap", "wait 1");
            Assert.Equal("UI_SCENE_CARRACING", Application.loadedLevelName);
            // Escape on a map returns to the map choice, not to the garage.
            Map(2).Play("key Escape");
            Assert.Equal("UI_SCENE_CARRACING", Application.loadedLevelName);
        }
    }
}
