using UnityEngine;

/// <summary>
/// Empty behaviour. Nothing here reads any data.
/// </summary>
public class ArenaDetaileSkillIcom : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
