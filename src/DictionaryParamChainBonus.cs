/*
 * Serializable list of chain bonus definitions, which SetParam copies while sharing the entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamChainBonus {
    [SerializeField] public List<DictionaryChainBonus> list_ = new List<DictionaryChainBonus>();
}
