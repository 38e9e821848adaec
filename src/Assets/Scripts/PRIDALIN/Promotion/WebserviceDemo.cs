/*
 * Shows the More button only when the promotion manager allows it, both when this object is
 * enabled and each time the manager reports its More button textures loaded. Start returns to
 * scene 0 if the manager is missing; otherwise it passes the manager the button's renderer.
 */
using UnityEngine;
using PRIDALIN.Promotion;
using PRIDALIN.Ads;

public class WebserviceDemo : MonoBehaviour {


    public Renderer moreBtnRenderr;
    public GameObject MoreBtn;

    void Start() {


        if (!PRIDALINPromotion.Instance) {

            Application.LoadLevel(0);
            return;

        }
        PRIDALINPromotion.Instance.SetMoreBtnRenderer(moreBtnRenderr);

    }
    void OnEnable() {

        MoreBtn.SetActive(false);

        if (PRIDALINPromotion.Instance) {

            ShowMoreBtn();

            // The handler is subscribed here and removed in OnDisable, so it never fires while
            // this object is disabled.
            PRIDALINPromotion.Instance.onLoadedMoreButtonTextures += ShowMoreBtn;

        }

    }
    void OnDisable() {

        if (PRIDALINPromotion.Instance) {

            PRIDALINPromotion.Instance.onLoadedMoreButtonTextures -= ShowMoreBtn;

        }
    }
    void ShowMoreBtn() {

        if (PRIDALINPromotion.Instance.CanShowMoreBtn()) {
            MoreBtn.SetActive(true);
        }

    }
}
