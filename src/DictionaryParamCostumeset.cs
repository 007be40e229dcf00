/*
 * Serializable list of costume set rows filled by DictionaryDataCostumeset.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamCostumeset {
    [SerializeField] public List<DictionaryCostumeset> list_ = new List<DictionaryCostumeset>();
}
