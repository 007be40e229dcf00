/*
 * Serializable list of ability entries filled by the DictionaryDataAbility loaders.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamAbility {
    [SerializeField] public List<DictionaryAbility> list_ = new List<DictionaryAbility>();
}
