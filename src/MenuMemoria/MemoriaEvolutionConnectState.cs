using UnityEngine;
using WebClient.API.memoria;
using WebClient.Struct;
using static MemoriaInformationMain;
using static UnitCache;

namespace MenuMemoria {
}
