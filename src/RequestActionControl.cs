using System.Collections.Generic;

/// <summary>
/// The battle talk requests: a character asked for an action (DialogController.RequestActionID)
/// carries the request for kResidualTurn turns; each turn counts every request down and drops
/// the expired ones.
/// </summary>
public class RequestActionControl
{
	/// <summary>
	/// Turns a request stays.
	/// </summary>
	public const int kResidualTurn = 3;

	/// <summary>
	/// Gives character the request id (again with full turns when it has it).
	/// </summary>
	public void SetRequestAction(CharacterControl character, int id)
	{
		if (character == null || id == (int)DialogController.RequestActionID.kNON) return;
		CharacterControl.RequestAction request = character.request_action.Find(r => r.request_action_id == id);
		if (request == null)
		{
			request = new CharacterControl.RequestAction();
			request.request_action_id = id;
			character.request_action.Add(request);
		}
		request.residual_turn = kResidualTurn;
	}

	public void AllSetRequestAction(List<CharacterControl> character_list, int id)
	{
		if (character_list == null) return;
		foreach (CharacterControl character in character_list) SetRequestAction(character, id);
	}

	/// <summary>
	/// One turn passes for every request of both sides.
	/// </summary>
	public void SubtractALLResidualTurn(List<CharacterControl> character_list, List<CharacterControl> enemy_list)
	{
		SubtractResidualTurn(character_list);
		SubtractResidualTurn(enemy_list);
	}

	private void SubtractResidualTurn(List<CharacterControl> list)
	{
		if (list == null) return;
		foreach (CharacterControl character in list)
		{
			if (character == null) continue;
			foreach (CharacterControl.RequestAction request in character.request_action) request.residual_turn--;
			character.request_action.RemoveAll(r => r.residual_turn <= 0);
		}
	}

	/// <summary>
	/// True when character has request id.
	/// </summary>
	public bool RequestActionCheck(CharacterControl character, int id)
	{
		return character != null && character.request_action.Exists(r => r.request_action_id == id);
	}

	/// <summary>
	/// True when any of the characters has request id.
	/// </summary>
	public bool AllRequestActionCheck(List<CharacterControl> character_list, int id)
	{
		if (character_list == null) return false;
		return character_list.Exists(c => RequestActionCheck(c, id));
	}

	/// <summary>
	/// Takes request id from every character (it was answered).
	/// </summary>
	public void AllRemoveRequestAction(List<CharacterControl> character_list, int id)
	{
		if (character_list == null) return;
		foreach (CharacterControl character in character_list)
		{
			if (character != null) character.request_action.RemoveAll(r => r.request_action_id == id);
		}
	}

	/// <summary>
	/// A heal answered request id: the characters that asked for it lose it.
	/// </summary>
	public void HealingRequestAction(List<CharacterControl> character_list, int id)
	{
		AllRemoveRequestAction(character_list, id);
	}

	/// <summary>
	/// The characters that have request id.
	/// </summary>
	public List<CharacterControl> GetRequestActionList(List<CharacterControl> character_list, int id)
	{
		List<CharacterControl> list = new List<CharacterControl>();
		if (character_list == null) return list;
		foreach (CharacterControl character in character_list)
		{
			if (RequestActionCheck(character, id)) list.Add(character);
		}
		return list;
	}
}
