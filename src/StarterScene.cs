/*
 * Empty MonoBehaviour: it declares no fields or methods and does nothing at runtime.
 */
using UnityEngine;


public class StarterScene : MonoBehaviour
{
    

    
    
}
