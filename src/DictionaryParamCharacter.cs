/*
 * Serializable list of character stat entries filled by DictionaryDataCharacter.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamCharacter {
    [SerializeField] public List<DictionaryCharacter> list_ = new List<DictionaryCharacter>();
}
