/*
 * Serializable list of chain bonus packages, each holding its own bonus parameters.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamChainBonusPackage {
    [SerializeField] public List<DictionaryChainBonusPackage> list_ = new List<DictionaryChainBonusPackage>();
}
