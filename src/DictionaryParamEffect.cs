/*
 * Serializable list of DictionaryEffect entries, created empty so callers can add to it at once.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamEffect {
    [SerializeField] public List<DictionaryEffect> list_ = new List<DictionaryEffect>();
}
