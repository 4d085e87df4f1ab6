/*
 * Empty behaviour; the vehicle carries two, both expected off after death.
 */
using UnityEngine;

public class EnemyCarShoot : MonoBehaviour
{
}
