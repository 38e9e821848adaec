// Stand-in for the maker's cross-promotion service (PRIDALIN.Promotion), which can't be had here: it serves
// one plain test alert and a blank More-button texture. It keeps the PRIDALIN root object it lives on across
// scene loads and, once set up in scene 0, loads the next scene in build order, as the maker's splash would.
using System;
using System.Collections;
using UnityEngine;

namespace PRIDALIN.Promotion
{
    public class PRIDALINPromotion : MonoBehaviour
    {
        public static PRIDALINPromotion Instance;
        public Action onLoadedMoreButtonTextures;
        public Texture2D moreButtonTexture;
        public bool IsPromotionalInputDisabled = true;

        readonly AlertData testAlert = new AlertData
        {
            gameName = "Test Alert",
            backGroundMessage = "A plain test alert of the promotion stand-in.",
            buttonYesText = "Yes",
            buttonNoText = "No",
            url = "http://localhost/promotion",
            headerColor = new Color(0, 0, 1),
            headerTextColor = Color.white,
            buttonColor = new Color(0, 0.5f, 1),
            buttonTextColor = Color.white,
            backGroundColor = Color.white,
            backGroundTextColor = new Color(0, 0, 0)
        };
        Camera alertCamera;
        Renderer moreBtnRenderer;
        bool loaded;
        bool alertShown;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            moreButtonTexture = new Texture2D(1, 1) { name = "MoreButton" };
        }

        IEnumerator Start()
        {
            Application.LoadLevel(Application.loadedLevel + 1);
            yield return new WaitForSeconds(1);
            loaded = true;
            if (moreBtnRenderer) MoreButtonManager.instance.SetMoreButton(moreBtnRenderer);
            onLoadedMoreButtonTextures?.Invoke();
        }

        public void AtGameStart()
        {
            if (alertShown) return;
            alertShown = true;
            PRIDALINStartAlert.Instance.Show(testAlert);
        }

        public void SetMoreBtnRenderer(Renderer renderer)
        {
            moreBtnRenderer = renderer;
        }

        public bool CanShowMoreBtn()
        {
            return loaded;
        }

        public void EnablePromotionalInteraction(Camera camera)
        {
            alertCamera = camera;
            IsPromotionalInputDisabled = false;
        }

        public void DisablePromotionInteraction()
        {
            IsPromotionalInputDisabled = true;
        }

        // While promotional interaction is on, a tap on the alert's Yes or No button through its camera answers it.
        void Update()
        {
            if (IsPromotionalInputDisabled || !Input.GetMouseButtonDown(0) || !alertCamera) return;
            if (!Physics.Raycast(alertCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) return;
            if (hit.collider.name == "PRIDALINStartAlert_Yes_Btn") PRIDALINStartAlert.Instance.Action();
            else if (hit.collider.name == "PRIDALINStartAlert_No_Btn") PRIDALINStartAlert.Instance.Close();
        }
    }

    public class AlertData
    {
        public string gameName, backGroundMessage, buttonYesText, buttonNoText, url;
        public Color headerColor, headerTextColor, buttonColor, buttonTextColor, backGroundColor, backGroundTextColor;
    }

    public class PRIDALINPromotionElement
    {
    }

    public class PRIDALINPromotionExtraConfig : MonoBehaviour
    {
        public static PRIDALINPromotionExtraConfig Instance;
        public AudioClip buttonClip;
        public float volume;

        void Awake()
        {
            Instance = this;
        }

        public void SetConfig(AudioClip clip, float clipVolume)
        {
            buttonClip = clip;
            volume = clipVolume;
        }
    }

    public class MoreButtonManager : MonoBehaviour
    {
        public static MoreButtonManager instance;

        void Awake()
        {
            instance = this;
        }

        public void SetMoreButton(Renderer renderer)
        {
            renderer.sharedMaterial.mainTexture = PRIDALINPromotion.Instance.moreButtonTexture;
        }
    }
}
