/*
 * Runs the main menu's shop, language and ad buttons and picks the title texture for the selected
 * language. If the promotion manager does not exist yet, Start loads scene 0. Otherwise it sets
 * the button sound, sets the title, tells the promotion manager the game has started, turns on ads
 * and the banner, hands over the More button renderer and schedules a local notification. TitleFun
 * runs again on every languageChanged event while the object is enabled, and CommanUIScript calls
 * the button handlers based on each button's tag.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Promotion;

public class AdsUIManager : MonoBehaviour {

    public GameObject shopMenu;
    public GameObject PurchsedTextmesh;
    public GameObject PriceTextmesh;
    public GameObject RemoveAdsBtn;
    public Renderer moreBtnRenderr;
    public GameObject MoreBtn;

    public GameObject TitleGo;
    /// <summary>
    /// TitleFun indexes this array by language, so it needs at least ten textures; index 3 is also
    /// used for any language not listed.
    /// </summary>
    public Texture2D[] TitleArray;
    string SysLang;
    public Material removeAdsAlpha;

    public AudioClip button_sound;

    void Start()
    {
        // After scene 0 is loaded and Start returns, none of the setup below runs in this scene.
        if (!PRIDALINPromotion.Instance)
        {

            Application.LoadLevel(0);
            return;

        }
        PRIDALINPromotionExtraConfig.Instance.SetConfig(button_sound, 1f);
        TitleFun();

        PRIDALINPromotion.Instance.AtGameStart();

        PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowAds(true);
        PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowBannerAd();
        MoreButtonManager.instance.SetMoreButton(moreBtnRenderr);
        PRIDALINAndroidNotification.Instance.ScheduleLocalNotification(PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable("3D Car Garage For Kids"), PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable("Lets, 3D Car Garage For Kids"));

    }
    void Update()
    {

    }
    void OnEnable()
    {
        // Subscribed on enable and removed in OnDisable, so a disabled menu never gets a new title
        // texture.
        PRIDALINLocalizationController.Instance.languageChanged += TitleFun;
    }
    public void PurchaseSuccess(string id)
    {

    }
  
    
    void TitleFun()
    {
        // Matches the selected language's string form; an unlisted value such as "Italian" falls
        // through to TitleArray[3], the same texture as English.
        SysLang = PRIDALIN.PRIDALINLocalizationController.GetSelectedLanguage.ToString();
        switch (SysLang)
        {
            case "Arabic":
                // Setting the texture on the shared material changes every object that uses this
                // material, not only TitleGo.
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[0];
                break;
            case "Chinese":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[1];
                break;
            case "Dutch":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[2];
                break;
            case "English":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[3];
                break;
            case "French":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[4];
                break;
            case "German":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[5];
                break;
            case "Japanese":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[6];
                break;
            case "Korean":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[7];
                break;
            case "Russian":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[8];
                break;
            case "Spanish":
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[9];
                break;
            default:
                TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture = TitleArray[3];
                break;
        }
    }

    public void ShopButtonPress()
    {
        shopMenu.SetActive(true);
    }

    public void LocalizationButtonPress()
    {
        print("ser");
        PRIDALINMultiLanguageMenu.Instance.Show();
    }

    public void RemoveAdsPress()
    {
        print("rem");

    }
    public void RestoreButtonPress()
    {
        print("restore");
    }

    public void ShopCloseButtonPress()
    {
        print("Close");
        shopMenu.SetActive(false);
    }
    public void ShowMoreAppPress()
    {
    }

    void OnDisable()
    {
       
        
        PRIDALINLocalizationController.Instance.languageChanged -= TitleFun;

    }
}
