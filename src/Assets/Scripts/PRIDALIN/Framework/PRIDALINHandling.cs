using UnityEngine;

namespace PRIDALIN
{
    public static class PRIDALINHandling
    {
        // Puts the transform under the one PRIDALIN root object, kept across scene loads.
        public static void MakeChildOfPRIDALIN(Transform child)
        {
            var root = GameObject.Find("PRIDALIN");
            if (root == null)
            {
                root = new GameObject("PRIDALIN");
                Object.DontDestroyOnLoad(root);
            }
            child.parent = root.transform;
        }
    }
}
