/*
 * Sells tire and accessory upgrades for saved points. Clicking "stickr4" or "stickr3" records
 * which item is chosen and pops up the menu with its price. "yesPurchase" then buys it if fewer
 * than five are owned: it deducts the price, doubles it, widens the matching circular scroll range
 * and saves everything to PlayerPrefs. Every frame, each purchase cube's collider is enabled only
 * while points cover its price, and OnEnable reloads prices, points and the tire index when saved
 * data exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class PurchaseManager : MonoBehaviour
{
    public GameObject purchaseMenu;
    public TextMesh tireText,accessoriesText,purchaseMenuText,pointsText;
    public GameObject purchaseTireCube, purchaseAccessoriesCube;
    public CircularScrollTire CircularTireScript;
    /// <summary>
    /// Starting price of each item; each purchase doubles it, giving 5, 10, 20, 40, 80.
    /// </summary>
    private int tirePrice = 5;
    private int accessoriesPrice = 5;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Static, so PointsManager can set it after a count-up; OnEnable reloads it from PlayerPrefs.
    /// </summary>
    public static int points;

    /// <summary>
    /// Indexed by the tire material index; a tire purchase reads index + 1, so entries up to index
    /// 5 are needed.
    /// </summary>
    public Material[] newTireMate;
    /// <summary>
    /// Holds "tire", "accessories" or null; it is set when the menu opens and read by
    /// "yesPurchase".
    /// </summary>
    private string nameOfPurchase;
    /// <summary>
    /// Tire material index, from 0 to 5, advanced by each tire purchase.
    /// </summary>
    int index;
    public GameObject purchaseTireQuad;
    public GameObject purchaseTireBox;
    public AudioClip ButtonClip;
    void OnEnable()
    {
        // On the first enable only the price keys are written; the fields keep their default of 5,
        // and points and texts are not loaded here.
        if (!PlayerPrefs.HasKey("tirePrice"))
        {
            PlayerPrefs.SetInt("tirePrice", 5);
            PlayerPrefs.SetInt("accessoriesPrice", 5);
            
        }
        else
        {
            tirePrice = PlayerPrefs.GetInt("tirePrice");
            accessoriesPrice = PlayerPrefs.GetInt("accessoriesPrice");
            points = PlayerPrefs.GetInt("points");
            pointsText.text = "" + points;
            tireText.text = "" + tirePrice;
            accessoriesText.text = "" + accessoriesPrice;
            // Maps the saved tire count to index: 1 to 4 map to themselves and anything above 4
            // maps to 5; a count of 0 leaves index unchanged.
            if(PlayerPrefs.GetInt("noOfActiveTire") == 1)
            {
                
                index = 1;
            }else if(PlayerPrefs.GetInt("noOfActiveTire") == 2)
           {
                index = 2;
           }
            else if (PlayerPrefs.GetInt("noOfActiveTire") == 3)
            {
                index = 3;
            }
            else if (PlayerPrefs.GetInt("noOfActiveTire") == 4)
            {
                index = 4;
            }
            else if (PlayerPrefs.GetInt("noOfActiveTire") > 4)
            {
                index = 5;
            }
            purchaseTireBox.GetComponent<Renderer>().material = newTireMate[index];
            // Once all five tires are bought, the tire cube is hidden.
            if(index>4)
            {
                purchaseTireCube.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (InputX.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {  
               // The hit object's name picks the action; any other name does nothing.
               switch (hit.collider.gameObject.name)
                {
                    case "stickr4":
                        nameOfPurchase = "tire";
                        purchaseMenuText.text = "" + tirePrice;
                        StartCoroutine(popupPurchaseMenu());
                        purchaseMenu.SetActive(true);
                        break;
                    case "stickr3":
                        purchaseMenu.SetActive(true);
                        purchaseMenuText.text = "" + accessoriesPrice;
                        StartCoroutine(popupPurchaseMenu());
                        nameOfPurchase = "accessories";
                        break;
                    case "yesPurchase":
                        AudioManager.Instance.PlayOneShotAudio(ButtonClip);
                        AudioManager.Instance.PlayAppriciationVocal();
                        // The button sound and appreciation vocal play on every confirm, even when
                        // nothing is bought.
                        if (nameOfPurchase == "accessories")
                        {

                            int noOfActive = PlayerPrefs.GetInt("noOfActiveAccessories");
                            // At most five of each item can be bought. At the limit the count is
                            // saved unchanged and the menu closes without a charge.
                            if (noOfActive < 5)
                            {
                                noOfActive++;
                                // Example: 20 points at a price of 5 leave 15 points, and the
                                // price becomes 10.
                                points -= accessoriesPrice;
                                PointsManager.totalPoints = points;
                                pointsText.text = "" + points;
                                PlayerPrefs.SetInt("points", points);
                                accessoriesPrice = accessoriesPrice * 2;
                                accessoriesText.text = "" + accessoriesPrice;
                                PlayerPrefs.SetInt("accessoriesPrice", accessoriesPrice);
                                // Subtracting -1 raises maxPoint by 1 while minPoint drops by 1,
                                // widening the accessories scroll range by 2 per purchase; both
                                // values are saved.
                                CircularScroll.maxPoint -= -1;
                                CircularScroll.minPoint--;
                                PlayerPrefs.SetFloat("maxValAccessories", CircularScroll.maxPoint);
                                PlayerPrefs.SetFloat("minValAccessories", CircularScroll.minPoint);
                            }
                            PlayerPrefs.SetInt("noOfActiveAccessories", noOfActive);
                            purchaseMenu.SetActive(false);
                            nameOfPurchase = null;
                        }
                        else if (nameOfPurchase == "tire")
                        {
                            int noOfActive = PlayerPrefs.GetInt("noOfActiveTire");                         
                            if (noOfActive < 5)
                            {
                                noOfActive++;                                

                                // The quad takes the current material and the box the next one,
                                // then index moves on. Example: with index 2, the quad shows
                                // newTireMate[2], the box shows newTireMate[3], and index becomes
                                // 3.
                                purchaseTireQuad.GetComponent<Renderer>().material = newTireMate[index];
                                purchaseTireBox.GetComponent<Renderer>().material = newTireMate[index + 1];
                                index++;                            
                                points -= tirePrice;
                                PointsManager.totalPoints = points;
                                pointsText.text = "" + points;
                                PlayerPrefs.SetInt("points", points);
                                tirePrice = tirePrice * 2;
                                tireText.text = "" + tirePrice;
                                PlayerPrefs.SetInt("tirePrice", tirePrice);
                                // The tire scroll range widens by 1.5 on each side per purchase.
                                CircularScrollTire.maxPoint -= -1.5f;
                                CircularScrollTire.minPoint -= 1.5f;
                                PlayerPrefs.SetFloat("maxValTire", CircularScrollTire.maxPoint);
                                PlayerPrefs.SetFloat("minValTire", CircularScrollTire.minPoint);                                
                                // Enabled briefly, then disabled again by the WaitAndCall callback
                                // given 0.07.
                                CircularTireScript.enabled = true;
                                
                                
                                CallBackDelay.Instance.WaitAndCall(0.07f, delegate ()
                                {
                                    CircularTireScript.enabled = false;
                                    
                                });
                            }
                            // Saved even when unchanged, so the count never goes past 5.
                            PlayerPrefs.SetInt("noOfActiveTire", noOfActive);
                            nameOfPurchase = null;
                            
                            purchaseMenu.SetActive(false);
                        }
                        break;
                    case "noPurchase":
                        purchaseMenu.SetActive(false);
                        AudioManager.Instance.PlayOneShotAudio(ButtonClip);
                        break;
                }
            }
        }

        // Runs every frame. Example: 12 points against a tire price of 10 keep the tire collider
        // on; after buying, 2 points against a price of 20 turn it off.
        if (accessoriesPrice > points)
        {
            purchaseAccessoriesCube.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            purchaseAccessoriesCube.GetComponent<BoxCollider>().enabled = true;
        }

        if (tirePrice > points)
        {
            purchaseTireCube.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            purchaseTireCube.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Grows the menu over 8 frames, widening x by 0.4 and y by 0.2 per frame up to +2.8 and +1.4,
    /// then snaps it back to the scale it had when the coroutine started.
    /// </summary>
    IEnumerator popupPurchaseMenu()
    {
        Vector3 posMenu = purchaseMenu.transform.localScale;
        for(int i=0;i<8;i++)
        {
            purchaseMenu.transform.localScale = new Vector3(posMenu.x + (.4f * i), posMenu.y + (.2f * i), posMenu.z);
            yield return new WaitForEndOfFrame();
        }
        purchaseMenu.transform.localScale = new Vector3(posMenu.x, posMenu.y, posMenu.z);
    }
}
