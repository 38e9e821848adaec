using UnityEngine;

// Enabled by PlayButton when a race starts.
public class RankingCar : MonoBehaviour
{
    public static bool isTextCountingAndPrint;
}
