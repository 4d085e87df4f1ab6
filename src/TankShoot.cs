/*
 * Behaviour with no members, so every message sent to it does nothing.
 */
using UnityEngine;

public class TankShoot : MonoBehaviour
{
}
