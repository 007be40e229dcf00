/*
 * Serializable list of arena rank rows filled by DictionaryDataArenaRank.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DictionaryParamArenaRank {
    [SerializeField] public List<DictionaryArenaRank> list_ = new List<DictionaryArenaRank>();
}
