/*
 * Forwards this button's serialized id to its owning plate as the new choice.
 */
using UnityEngine;

public class ConfigPlateButton : MonoBehaviour
{
	[SerializeField]
	int button_id_;
	[SerializeField]
	ConfigPlate own_plate_;

	void Push()
	{
		own_plate_.PushButton(button_id_);
	}
}
