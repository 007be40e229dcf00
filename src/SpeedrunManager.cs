/*
 * Empty component with no members.
 */
using UnityEngine;

public class SpeedrunManager : MonoBehaviour {
}
