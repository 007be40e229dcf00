using UnityEngine;
using Tutorial;
using SkillEffectDataTable;

public class SkillController : MonoBehaviour {

}
