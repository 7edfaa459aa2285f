/*
 * An empty behaviour, so StandInLoop finds nothing on it to call.
 */
using UnityEngine;

public class CameraShakeScript : MonoBehaviour
{
}
