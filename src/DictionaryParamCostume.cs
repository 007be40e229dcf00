/*
 * Serializable list of costume entries filled by DictionaryDataCostume.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamCostume {
    [SerializeField] public List<DictionaryCostume> list_ = new List<DictionaryCostume>();
}
