/*
 * Checks the main screen a fresh game reaches through the root scene: start-up order, the
 * promotion alert, the settings buttons, sound, shop, language and the Play button. Tests read the
 * player's output lines and inspect objects by name. Mark and SaidSince limit a check to what was
 * written after a given step.
 */
using System.Linq;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MainScreenTests
    {
        /// <summary>
        /// The chosen language is read through the title's texture name.
        /// </summary>
        static Texture TitleTexture => Find("Title").GetComponent<Renderer>().sharedMaterial.mainTexture;

        [Fact]
        public void StartUpLoadsTheRootThenTheMainScreen()
        {
            var game = new Game().Play("wait 1.5");
            // Scene 0 loads the root scene, which hands on to the main screen before the music
            // clip plays.
            Assert.StartsWith("scene PRIDALIN\nscene MainScreen\nclip Music\n", game.Said.Replace("\r", ""));
            Assert.Equal("Title_English", TitleTexture.name);
            // Ads and the banner start on, and a local notification with the app's title is
            // scheduled.
            Assert.True(PRIDALINAdmanager.Instance.adsOn && PRIDALINAdmanager.Instance.bannerOn);
            Assert.Contains("3D Car Garage For Kids: Lets, 3D Car Garage For Kids", PRIDALINAndroidNotification.Instance.scheduled);
            Assert.Contains("clip Title", game.Said);
            // By 1.5 seconds the fade overlay is almost fully clear and input is on.
            Assert.True(Find("Fade").GetComponent<Renderer>().sharedMaterial.color.a < 0.01f);
            Assert.True(InputX.enabled);
            // The settings button's x follows the 1280 by 720 aspect. 8.5 × 1280 / 720 = 15.111,
            // and divided by 1.5 that gives about 10.074, checked to three decimals.
            Assert.Equal(8.5f * 1280 / 720 / 1.5f, Find("Setting").transform.position.x, 3);
        }

        [Fact]
        public void MainScreenWithoutThePromotionGoesToSceneZeroFirst()
        {
            // Started on scene 1, the game loads scene 0 first and then comes back to the main
            // screen. Trimming drops any carriage return.
            var game = new Game(scene: 1).Play("wait 0.5");
            Assert.Equal(new[] { "scene MainScreen", "scene PRIDALIN", "scene MainScreen" }, game.Said.Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith("scene ")));
        }

        [Fact]
        public void PromotionAlertNoClosesItAndYesOpensItsUrl()
        {
            var game = new Game().Play("wait 1.5");
            Assert.Equal("Test Alert", Text("PRIDALINStartAlert_Title_Text"));
            Assert.Equal("No", PRIDALINStartAlert.Instance.No.text);
            // Output length before the tap, so that only later lines are searched.
            int mark = game.Mark;
            game.Play("tap PRIDALINStartAlert_No_Btn", "wait 1.2");
            Assert.False(Find("PRIDALINStartAlert").activeSelf);
            Assert.Contains("log Ads: on", game.SaidSince(mark));
            // Answering No opens no url at all.
            Assert.DoesNotContain("url ", game.Said);

            // Yes is tapped once before the wait and once after it. The url line must be written
            // and the alert closed.
            game = new Game().Play("tap PRIDALINStartAlert_Yes_Btn", "wait 1.5", "tap PRIDALINStartAlert_Yes_Btn", "wait 1.2");
            Assert.Contains("url http://localhost/promotion", game.Said);
            Assert.False(Find("PRIDALINStartAlert").activeSelf);
        }

        [Fact]
        public void MoreButtonShowsOnceThePromotionHasItsTexture()
        {
            // The constructor runs only 0.1 s, too early for the button. One more second shows it
            // with its texture.
            new Game();
            Assert.False(Find("MoreButton").activeSelf);
            Engine.Run(1);
            Assert.True(Find("MoreButton").activeSelf);
            Assert.Equal("MoreButton", Find("MoreButton").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
        }

        [Fact]
        public void TappingTheTitlePopsItAndPlaysTheTitleClip()
        {
            var game = new Game().Play("wait 3");
            int mark = game.Mark;
            game.Play("tap Title");
            // A tap sets the title's scale to 8 at once, and it grows back to 10 within 0.3 s.
            Assert.Equal(8, Find("Title").transform.localScale.x, 3);
            Assert.Contains("clip Title", game.SaidSince(mark));
            game.Play("wait 0.3");
            Assert.Equal(10, Find("Title").transform.localScale.x, 3);
        }

        [Fact]
        public void SettingsDropTheButtonsDownAndFoldThemBack()
        {
            new Game().Play("wait 1", "tap Setting", "wait 1");
            // Opened settings drop the three buttons in steps of 1.5 and enable their colliders.
            foreach (var (name, y) in new[] { ("MultiLanguage", -1.5f), ("shopMenu", -3f), ("Sound", -4.5f) })
            {
                Assert.Equal(y, Find(name).transform.localPosition.y, 3);
                Assert.True(Find(name).GetComponent<BoxCollider>().enabled);
            }
            // A second tap folds them back to y 0.17 with the colliders off.
            new Game().Play("wait 1", "tap Setting", "wait 1", "tap Setting", "wait 1");
            Assert.Equal(0.17f, Find("shopMenu").transform.localPosition.y, 3);
            Assert.False(Find("Sound").GetComponent<BoxCollider>().enabled);
        }

        [Fact]
        public void SoundButtonTogglesTheVolumeAndKeepsIt()
        {
            var game = new Game().Play("wait 1", "tap Setting", "wait 1", "tap Sound");
            // Muting saves 1 under "sound" and unmuting saves 0, and the button's material names
            // the current state.
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal("SoundOff", Find("Sound").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal(1, PlayerPrefs.GetInt("sound"));
            game.Play("tap Sound");
            Assert.Equal(1, AudioListener.volume);
            Assert.Equal("SoundOn", Find("Sound").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        }

        [Fact]
        public void ShopMenuOpensAndItsButtonsCallTheirMethods()
        {
            var game = new Game().Play("wait 1.5", "tap Setting", "wait 1", "tap shopMenu");
            Assert.True(Find("ShopMenu").activeSelf);
            game.Play("tap RemoveAds", "tap Restore", "tap Close");
            // Each button writes its log line, with a tap clip between them, in this order; Close
            // also hides the menu.
            Assert.Contains("log rem\nclip ButtonTap\nlog restore\nclip ButtonTap\nlog Close", game.Said.Replace("\r", ""));
            Assert.False(Find("ShopMenu").activeSelf);
            int mark = game.Mark;
            game.Play("tap MoreButton");
            Assert.Contains("clip ButtonTap", game.SaidSince(mark));
        }

        [Fact]
        public void ChoosingALanguagePutsItsTitleOn()
        {
            // Opening the language list shows French.
            new Game().Play("wait 1", "tap Setting", "wait 1", "tap MultiLanguage");
            Assert.True(Find("French").activeInHierarchy);
            // Choosing French sets the selected language, swaps the title texture and hides the
            // list.
            new Game().Play("wait 1", "tap Setting", "wait 1", "tap MultiLanguage", "tap French");
            Assert.Equal(SystemLanguage.French, PRIDALINLocalizationController.GetSelectedLanguage);
            Assert.Equal("Title_French", TitleTexture.name);
            Assert.False(Find("French").activeInHierarchy);
        }

        [Fact]
        public void PlayGoesToTheGarage()
        {
            var game = new Game().Play("tap PlayButton");
            // Play starts its particle and clip at once. Half a second later the home view ends,
            // an interstitial is logged and the garage loads, in that order.
            Assert.True(Script<ParticleSystem>("PlayParticle").isPlaying);
            Assert.Contains("clip Play", game.Said);
            game.Play("wait 0.5");
            Assert.Contains("log Exit popup: home view ended\nlog Ads: interstitial\nscene CarGarage", game.Said.Replace("\r", ""));
        }

        [Fact]
        public void BackKeyStartsTheExitPopupHomeView()
        {
            // Escape on the main screen starts the exit popup's home view.
            new Game().Play("key Escape");
            Assert.True(PRIDALINExitPopupInteraction.isHomeView);
        }
    }
}
