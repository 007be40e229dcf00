/*
 * Serializable list of awakening cost wrappers filled by DictionaryDataAwakeCost.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamAwakeCost {
    [SerializeField] public List<DictionaryAwakeCost> list_ = new List<DictionaryAwakeCost>();
}
