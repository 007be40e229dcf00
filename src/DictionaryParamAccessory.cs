/*
 * Serializable list of accessory entries that DictionaryDataAccessory clears and refills.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamAccessory {
    [SerializeField] public List<DictionaryAccessory> list_ = new List<DictionaryAccessory>();
}
