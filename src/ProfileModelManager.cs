/*
 * Loads, shows and removes the profile screen's character model through CharacterResourcesManager.
 * isLoading is true from LoadCostume until just before the callback runs.
 */
using UnityEngine;
using System.Collections;

public class ProfileModelManager : MonoBehaviour
{
    [SerializeField]CharacterResourcesManager resources_manager;
    [SerializeField]GameObject model_object;
    public bool isLoading = false;
    [SerializeField]Camera HeadlockTargetCamera;

    void Awake()
    {
        // Adds a resource manager to model_object when none is assigned in the inspector.
        if (resources_manager == null)
        {
            resources_manager = model_object.AddComponent<CharacterResourcesManager>();
        }
    }
    
	void Start () {
	
	}

    public void LoadCostume(int id, System.Action<bool> cb)
    {
        isLoading = true;
        StartCoroutine(CreateCostume(id, cb));
    }

    /// <summary>
    /// Loads the character, initialises it, points its head at the camera, waits one more frame and
    /// then calls cb. cb always receives true.
    /// </summary>
    IEnumerator CreateCostume(int character_id, System.Action<bool> cb)
    {
        // キャラ読み込み.
        yield return StartCoroutine(resources_manager.loadCoroutine(character_id, CharacterResourcesManager.ControlType.Normal));

        // アクティブ化.
        resources_manager.CharacterInitialize(CharacterResourcesManager.ControlType.Normal);

        // 頭look設定
        resources_manager.HeadLook(HeadlockTargetCamera.transform);

        yield return null;

        isLoading = false;
        cb(true);
    }
    public void DespawnModel()
    {
        resources_manager.CharacterDespawn();
    }
    
}
