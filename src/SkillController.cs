/*
 * Unity component with no members beyond those inherited from MonoBehaviour.
 */
using UnityEngine;
using Tutorial;

public class SkillController : MonoBehaviour {

}
