/*
 * Registers the game's scenes by name with Engine and builds each one when loaded, creating
 * objects, clips, materials and textures and assigning them to the scripts' public fields. Root
 * sets up the PRIDALIN object with its service scripts, an AudioManager with nine audio sources
 * and its clips, and the start alert's layout. MainScreen builds the title, settings, play, more
 * and shop objects and points the ads, webservice and back scripts at the same ones.
 * LoadingScreen, SettingButton and ShopMenuButton hold setup several builders repeat; each call
 * makes new objects.
 */
using System.Linq;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using UnityEngine;
using static Example.Make;

namespace Example
{
    // The scenes in build order, each made at run time as its scene file would make it.
    public static partial class Scenes
    {
        public static void Register()
        {
            // Map1 to Map3 share one builder, so they are registered through lambdas that pass the
            // map number.
            Engine.AddScene("PRIDALIN", Root);
            Engine.AddScene("MainScreen", MainScreen);
            Engine.AddScene("CarGarage", CarGarage);
            Engine.AddScene("UI_SCENE_CARRACING", Racing);
            Engine.AddScene("Map1", () => Map(1));
            Engine.AddScene("Map2", () => Map(2));
            Engine.AddScene("Map3", () => Map(3));
        }

        // Scene 0: the PRIDALIN root with the service stand-ins and AudioManager, kept across loads, and the promotion alert.
        static void Root()
        {
            // PRIDALINHandling.MakeChildOfPRIDALIN looks an object up by the name PRIDALIN, so
            // transforms it handles later are parented here instead of under a new root.
            var root = Obj("PRIDALIN", null, 0, 0, 0);
            root.AddComponent<PRIDALINAdmanager>();
            root.AddComponent<PRIDALINPromotion>();
            root.AddComponent<PRIDALINPromotionExtraConfig>();
            root.AddComponent<MoreButtonManager>();
            root.AddComponent<PRIDALINAndroidNotification>();
            root.AddComponent<PRIDALINLocalizationController>();
            root.AddComponent<PRIDALINMultiLanguageMenu>();
            var audio = root.AddComponent<AudioManager>();
            // All nine sources sit on one child object; each AddComponent call adds a separate
            // source, so every field has its own.
            var sources = Obj("AudioSources", root, 0, 0, 0);
            audio.audioSource_BG = sources.AddComponent<AudioSource>();
            audio.audioSource_SFX = sources.AddComponent<AudioSource>();
            audio.audioSource_Vocal = sources.AddComponent<AudioSource>();
            audio.audioSource_Ambience = sources.AddComponent<AudioSource>();
            audio.Other = sources.AddComponent<AudioSource>();
            audio.Car1 = sources.AddComponent<AudioSource>();
            audio.Car2 = sources.AddComponent<AudioSource>();
            audio.Car3 = sources.AddComponent<AudioSource>();
            audio.Car4 = sources.AddComponent<AudioSource>();
            audio.AppriciationVocal = Each(3, i => Clip("Appreciation" + (i + 1), 1.5f));
            // Names run Vocal0 to Vocal21, zero-based, while the appreciation clips run
            // Appreciation1 to Appreciation3.
            audio.VocalSound = Each(22, i => Clip("Vocal" + i, 1.5f));
            audio.CarRunAudio = Clip("CarRun", 2);
            audio.titileClip = Clip("Title", 2);
            audio.buttonClip = Clip("Button");
            audio.particleClip = Clip("Particle");

            // Placed at x 5000, far from the main cameras the other scenes make at x 0; at 60
            // pixels per unit such a camera would put it 300000 pixels off centre.
            var alertObject = Obj("PRIDALINStartAlert", null, 5000, 0, 0);
            var alert = alertObject.AddComponent<PRIDALINStartAlert>();
            alert.ThisCamera = Camera("Camera", alertObject, 0, 0, -10, 5);
            var common = Obj("CommonParent", alertObject, 0, 35, -1.651632f);
            alert.CommonParent = common.transform;
            alert.Title = Text("PRIDALINStartAlert_Title_Text", common, 0, 3, -0.1f);
            alert.Message = Text("PRIDALINStartAlert_Message", common, 0, 1, -0.1f);
            alert.TitleRenderer = Quad("PRIDALINStartAlert_UpperPanel", common, 0, 3, 0.1f, 12, 1.5f).GetComponent<Renderer>();
            alert.MainBGRenderer = Quad("PRIDALINStartAlert_BG", common, 0, 0, 0.2f, 14, 9).GetComponent<Renderer>();
            var buttons = Obj("Btns", common, 0, -2, 0);
            var no = Button("PRIDALINStartAlert_No_Btn", buttons, -2.5f, 0, 0, 4, 1.5f);
            var yes = Button("PRIDALINStartAlert_Yes_Btn", buttons, 2.5f, 0, 0, 4, 1.5f);
            // Yes uses No's material object, so a change through ButtonRenderer's shared material
            // shows on both; reading ButtonRenderer.material instead gives No its own copy.
            yes.GetComponent<Renderer>().sharedMaterial = no.GetComponent<Renderer>().sharedMaterial;
            alert.ButtonRenderer = no.GetComponent<Renderer>();
            alert.No = Text("Label_Text", no, 0, 0, -0.1f);
            // Both labels are named Label_Text, so Player.Find reports only one of them by name.
            alert.Yes = Text("Label_Text", yes, 0, 0, -0.1f);
            alert.MaxMessageSize = 10;
        }

        static void MainScreen()
        {
            var music = Clip("Music", 30);
            var button = Clip("ButtonTap");
            Camera("Main Camera", null, 0, 0, -10, 0, "MainCamera").gameObject.AddComponent<BGSound>().BGAudioClip = music;

            var fade = Quad("Fade", null, 0, 0, -1, 22, 12);
            // EnableFade gets the quad's own material; the 22 by 12 quad at z -1 is nearer the
            // camera at z -10 than the title and buttons at z 0.
            fade.AddComponent<EnableFade>().fadeMaterial = fade.GetComponent<Renderer>().sharedMaterial;

            var title = Button("Title", null, 0, 2.5f, 0, 10, 3);
            var tapOnTitle = title.AddComponent<TapOnTitle>();
            tapOnTitle.TitleClip = Clip("TitleTap");
            // The title tap script gets the same music clip as BGSound on the camera.
            tapOnTitle.BGAudioClip = music;
            title.AddComponent<OnEnableTitleSound>();

            var managerObject = Obj("AdsUIManager", null, 0, 0, 0);
            var ads = managerObject.AddComponent<AdsUIManager>();
            var webservice = managerObject.AddComponent<WebserviceDemo>();
            var back = managerObject.AddComponent<AndroidScriptMAIN>();
            managerObject.AddComponent<InputEnabble>();

            var setting = Button("Setting", null, 8.5f, 4.3f, 0, 1.2f, 1.2f);
            setting.AddComponent<Reposition>();
            var settings = setting.AddComponent<UI_MAINSCREEN>();
            settings.curve = Linear();
            settings.ButtonClip = button;
            // The language, shop and sound buttons start at the same spot inside Setting with
            // their colliders off.
            var language = SettingButton("MultiLanguage", "LocalizationButton", setting, ads, button);
            var shop = SettingButton("shopMenu", "ShopButton", setting, ads, button);
            var sound = Button("Sound", setting, 0, 0.17f, 0.1f);
            sound.GetComponent<BoxCollider>().enabled = false;
            var soundOnOff = sound.AddComponent<SoundOnOff>();
            soundOnOff.ButtonClip = button;
            soundOnOff.SoundOn = Mat("SoundOn");
            soundOnOff.SoundOff = Mat("SoundOff");
            // The chained assignments give UI_MAINSCREEN and AndroidScriptMAIN the same three
            // transforms.
            settings.multiLangBtn = back.multiLangBtn = language.transform;
            settings.shopBtn = back.shopBtn = shop.transform;
            settings.SoundBtn = back.SoundBtn = sound.transform;
            // A second Linear curve, separate from the one on settings.
            back.curve = Linear();

            // The loading screen is made inactive; the play button gets its script below.
            var loadScenes = LoadingScreen();

            var play = Button("PlayButton", null, 0, -2.5f, 0, 3, 2);
            var playButton = play.AddComponent<PlayButtonPlayScreen>();
            playButton.ButtonParticle = Particle("PlayParticle", play);
            playButton.PlayButtonClip = Clip("Play");
            playButton.loadScene = loadScenes;

            var more = Button("MoreButton", null, -8.5f, -4.3f, 0, 1.5f, 1.5f);
            // The more button carries a tag as well as its name and gets MoreBtnEvent beside its
            // CommanUIScript.
            more.tag = "MoreButton";
            var moreScript = more.AddComponent<CommanUIScript>();
            moreScript.uiScript = ads;
            moreScript.ButtonClip = button;
            more.AddComponent<MoreBtnEvent>();

            // The shop menu is built inactive at z -2, its background half a unit behind its
            // buttons.
            var shopMenu = Off(Obj("ShopMenu", null, 0, 0, -2));
            Quad("ShopMenuBackground", shopMenu, 0, 0, 0.5f, 12, 7);
            // Remove Ads at x -2.5, Restore at 2.5 and Close in the top-right corner at (5, 3);
            // only Remove Ads is kept for the ads script.
            var removeAds = ShopMenuButton("RemoveAds", "RemoveAdsButton", shopMenu, -2.5f, 0, ads, button);
            ShopMenuButton("Restore", "RestoreButton", shopMenu, 2.5f, 0, ads, button);
            ShopMenuButton("Close", "CloseButton", shopMenu, 5, 3, ads, button);

            ads.shopMenu = shopMenu;
            ads.PurchsedTextmesh = Text("PurchasedText", shopMenu, 0, 2, 0).gameObject;
            ads.PriceTextmesh = Text("PriceText", shopMenu, 0, -2, 0).gameObject;
            ads.RemoveAdsBtn = removeAds;
            // The ads and webservice scripts share the more button and its renderer.
            ads.moreBtnRenderr = webservice.moreBtnRenderr = more.GetComponent<Renderer>();
            ads.MoreBtn = webservice.MoreBtn = more;
            ads.TitleGo = title;
            // Ten title textures, Title_Arabic to Title_Spanish, in this alphabetical order.
            ads.TitleArray = new[] { "Arabic", "Chinese", "Dutch", "English", "French", "German", "Japanese", "Korean", "Russian", "Spanish" }
                .Select(name => Texture("Title_" + name)).ToArray();
            ads.removeAdsAlpha = Mat("RemoveAdsAlpha");
            ads.button_sound = button;
        }

        // The loading screen that _LoadScenes shows while the next scene loads.
        static _LoadScenes LoadingScreen()
        {
            // Each call makes a new inactive Loading object; its 22 by 12 image covers the same
            // area as the fade quad.
            var loading = Off(Obj("Loading", null, 0, 0, -3));
            var loadScenes = loading.AddComponent<_LoadScenes>();
            loadScenes.LoadingImage = Quad("LoadingImage", loading, 0, 0, 0, 22, 12).transform;
            return loadScenes;
        }

        static GameObject SettingButton(string name, string tag, GameObject setting, AdsUIManager ads, AudioClip clip)
        {
            // Placed at (0, 0.17, 0.1) inside Setting, the spot every setting button shares, and
            // its collider is switched off.
            var go = Button(name, setting, 0, 0.17f, 0.1f);
            go.tag = tag;
            go.GetComponent<BoxCollider>().enabled = false;
            var script = go.AddComponent<CommanUIScript>();
            script.uiScript = ads;
            script.ButtonClip = clip;
            return go;
        }

        static GameObject ShopMenuButton(string name, string tag, GameObject menu, float x, float y, AdsUIManager ads, AudioClip clip)
        {
            // Shop buttons are 3 by 1.5 and keep their colliders, unlike the setting buttons.
            var go = Button(name, menu, x, y, 0, 3, 1.5f);
            go.tag = tag;
            var script = go.AddComponent<CommanUIScript>();
            script.uiScript = ads;
            script.ButtonClip = clip;
            return go;
        }
    }
}
