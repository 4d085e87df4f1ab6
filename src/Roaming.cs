/*
 * Empty behaviour on the soldier; tests expect it disabled after death.
 */
using UnityEngine;

public class Roaming : MonoBehaviour
{
}
