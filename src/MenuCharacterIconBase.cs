/*
 * Empty subclass of MenuIconBase that MenuCharacterIcon derives from.
 */
using UnityEngine;

public class MenuCharacterIconBase : MenuIconBase {

}
