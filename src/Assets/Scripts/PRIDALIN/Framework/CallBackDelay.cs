using System;
using System.Collections;
using UnityEngine;

// Calls back after some game time; made when first needed and kept across scene loads.
public class CallBackDelay : MonoBehaviour
{
    static CallBackDelay instance;

    public static CallBackDelay Instance
    {
        get
        {
            if (!instance)
            {
                var go = new GameObject("CallBackDelay");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<CallBackDelay>();
            }
            return instance;
        }
    }

    public void WaitAndCall(float seconds, Action callback)
    {
        StartCoroutine(Wait(seconds, callback));
    }

    IEnumerator Wait(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
