/*
 * Publishes the tag of an overlapping trigger through a static string. Any exit clears it to null,
 * even if another overlap remains.
 */
using UnityEngine;

public class ColliderNameScript : MonoBehaviour
{
    public static string nameOfTagCollider = null;      
   void OnTriggerStay(Collider col)
   {       
       nameOfTagCollider = col.tag;
   }

    void OnTriggerExit(Collider col) {       
        nameOfTagCollider = null;       
    }
}
