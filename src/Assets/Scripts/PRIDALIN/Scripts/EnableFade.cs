/*
 * Each time the object is enabled, fades fadeMaterial's alpha from 1 to 0 in ten steps of 0.1, one
 * every tenth of a second.
 */
using UnityEngine;
using System.Collections;

public class EnableFade : MonoBehaviour
{

    public Material fadeMaterial;

    void OnEnable()
    {
        StartCoroutine (fadeMat());
    }
    IEnumerator fadeMat()
    {
       
        Color c = fadeMaterial.color;
        c.a = 1.0f;
        for (int i = 0; i < 10; i++)
        {
            c.a -= 0.1f;
            fadeMaterial.color = c;
            yield return new WaitForSeconds(0.1f);
        }
        
    }
}
