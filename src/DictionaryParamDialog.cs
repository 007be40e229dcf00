/*
 * Serializable list of battle dialog entries filled by DictionaryDataDialog.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamDialog {
    [SerializeField] public List<DictionaryDialog> list_ = new List<DictionaryDialog>();
}
