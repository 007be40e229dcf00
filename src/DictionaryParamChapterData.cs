/*
 * Serializable list of chapter records built by DictionaryDataChapter from story data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamChapterData{
    [SerializeField] public List<DictionaryChapterData> list_ = new List<DictionaryChapterData>();
}
