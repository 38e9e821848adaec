/*
 * Keeps the point total in PlayerPrefs "points". Once each time isOneTime is true, it counts
 * currentCollectPoints onto the displayed text, one point every 0.1 seconds. It then saves the
 * total, copies it to PurchaseManager.points and blocks InputX until the WaitAndCall callback
 * given 1 re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class PointsManager : MonoBehaviour
{
    public static int totalPoints = 15;
    public static int currentCollectPoints;
    public TextMesh PointsText;
    public static bool isOneTime = true;
    void Start()
    {
        // On the first run the key is seeded with 15 and the text is not set here.
        if(!PlayerPrefs.HasKey("points"))
        {
            PlayerPrefs.SetInt("points", 15);
        }
        else
        {
            totalPoints = PlayerPrefs.GetInt("points");
            PointsText.text = "" + totalPoints;
        }
    }

    void FixedUpdate()
    {
        // isOneTime is static, so the count-up starts once and runs again only after something
        // sets it back to true.
        if (isOneTime)
        {
            isOneTime = false;
            StartCoroutine(increasePoint());
        }
    }
    IEnumerator increasePoint()
    {
        totalPoints = PlayerPrefs.GetInt("points");
        // Amounts above 20 are replaced by Random.Range(20, 27), an integer from 20 to 26.
        // Example: with 15 saved and 5 collected, the text shows 16 through 20 over half a second
        // and 20 is saved.
        if (currentCollectPoints > 20)
        {
            currentCollectPoints = Random.Range(20, 27);
        }
        for (int i = 1; i <= currentCollectPoints; i++)
        {
            PointsText.text = "" + (totalPoints = totalPoints + 1);
            yield return new WaitForSeconds(0.1f);
        }
        PlayerPrefs.SetInt("points", totalPoints);
        PurchaseManager.points = totalPoints;
        InputX.enabled = false; 
        CallBackDelay.Instance.WaitAndCall(1, delegate ()
        {
            InputX.enabled = true; 
        });
    }

}
