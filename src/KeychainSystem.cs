/*
 * Holds no state and has no behaviour beyond a parameterless constructor.
 */
using UnityEngine;

public class KeychainSystem {
	public KeychainSystem()
	{
	}
}
