/*
 * Tracks where characters stand on a 7 by 4 grid. A dictionary maps each character id to its [x,
 * z] cell, and a bool grid marks the occupied cells. SetPosition and ReleasePosition keep the two
 * in step, and GetInitialPosition looks for a free cell. For an id that has not been placed,
 * GetCharacterPosition returns [-1, -1].
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterViewArrangementService : MonoBehaviour {

    private const int x_Length = 7;
    private const int z_Length = 4;

    private const int init_x_pos = 2;
    private const int init_z_pos = 1;

    Dictionary<int,int[]> character_position_dictionary = new Dictionary<int,int[]>();
    /// <summary>
    /// Indexed [x, z]. A value of true means a character occupies that cell.
    /// </summary>
    bool[,] grid_information = new bool[x_Length, z_Length];

    public int[] GetCharacterPosition( int character_id)
    {
        if (character_position_dictionary.ContainsKey(character_id))
        {
            return character_position_dictionary[character_id];
        }
        else
        {
            return new int[]{ -1,-1 };
        }
    }

    public int[] GetInitialPosition()
    {
        int[] ret_pos = { init_x_pos, init_z_pos };

        // Scans rightwards along row z = 1, starting at x = 2. If cells (2,1) and (3,1) are taken,
        // the result is [4, 1].
        while (grid_information[ret_pos[0], ret_pos[1]])
        {
            ret_pos[0]++;
        }

        return ret_pos;
    }

    public void SetPosition( int[] pos ,int character_id) {
        if (character_position_dictionary.ContainsKey(character_id))
        {
            // Frees the old cell before storing the new one, so a moved character does not leave
            // its previous cell marked as occupied.
            grid_information[character_position_dictionary[character_id][0], character_position_dictionary[character_id][1]] = false;
            character_position_dictionary[character_id] = pos;
        }
        else {
            character_position_dictionary.Add(character_id, pos);
        }
        grid_information[pos[0], pos[1]] = true;
    }

    public void ReleasePosition( int character_id) {
        if (character_position_dictionary.ContainsKey(character_id))
        {
            grid_information[character_position_dictionary[character_id][0], character_position_dictionary[character_id][1]] = false;
            character_position_dictionary.Remove(character_id);
        }
    }

    void ResetGridInformation()
    {
        for (int i = 0; i < x_Length; ++i)
        {
            for (int j = 0; j < z_Length; ++j)
            {
                grid_information[i, j] = false;
            }
        }
    }

	void Start () {
        ResetGridInformation();
    }

}
