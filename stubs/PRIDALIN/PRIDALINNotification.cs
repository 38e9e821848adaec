// Stand-ins for the maker's device notification and exit-popup services, which can't be had here: they keep
// what the game asks for and tell the host in a log line.
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
    public class PRIDALINAndroidNotification : MonoBehaviour
    {
        public static PRIDALINAndroidNotification Instance;
        public readonly List<string> scheduled = new List<string>();

        void Awake()
        {
            Instance = this;
        }

        public void ScheduleLocalNotification(string title, string message)
        {
            scheduled.Add(title + ": " + message);
            Debug.Log("Notification scheduled: " + title + ": " + message);
        }
    }
}

public static class PRIDALINExitPopupInteraction
{
    public static bool isHomeView;

    public static void HomeViewStarted()
    {
        isHomeView = true;
        Debug.Log("Exit popup: home view started");
    }

    public static void HomeViewEnded()
    {
        isHomeView = false;
        Debug.Log("Exit popup: home view ended");
    }
}
