/*
 * MonoBehaviour whose `Start` and `Update` methods have empty bodies.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
