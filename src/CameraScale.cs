/*
 * Holds only an empty Start, so it has no runtime effect.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    void Start()
    {
    }
}
