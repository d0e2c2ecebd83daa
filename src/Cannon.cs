/*
 * Empty behaviour; its only state is the inherited enabled flag.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
}
