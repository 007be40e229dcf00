/*
 * Serializable list of back entries filled by DictionaryDataBack's Awake or SetParam.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamBack {
    [SerializeField] public List<DictionaryBack> list_ = new List<DictionaryBack>();
}
