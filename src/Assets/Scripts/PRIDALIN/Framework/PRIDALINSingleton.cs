using UnityEngine;

namespace PRIDALIN
{
    // The base of the maker's single-instance components; each keeps its own Instance.
    public class PRIDALINSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
    }
}
