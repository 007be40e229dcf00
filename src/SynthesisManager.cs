/*
 * Runs the synthesis list: an endless scroll covers all recipes with at most spawn_num_ pooled
 * plates. Pressing a plate applies the exchange to local item counts, queues the recipe on
 * SynthesisMain and starts the effect. While no synthesis is running, Update enables only the
 * colliders of plates inside the panel's clip area. synthesis_flag_ is shared with the effect
 * manager, which clears it when the effect ends.
 */
using UnityEngine;
using System.Collections;
using WebClient;
using WebClient.Struct;
using System.Collections.Generic;
using System.Linq;
using WebClient.API.debug;

public class SynthesisManager : MenuPrefabBase
{
    private SynthesisMain main_;
    [SerializeField]
    private SynthesisEffectManager effect_manager_;

    [SerializeField]
    private Transform spawn_prefab_;

    [SerializeField]
    private UIPanel panel_;

    [SerializeField]
    private BoxCollider scroll_area_;

    [SerializeField]
    [Space(10)]
    private Common.UI.EndlessScroll plate_root_;

    private Vector2 panel_offset_ = new Vector2();
    private PoolSystem pool_;
    /// <summary>
    /// Top and bottom of the panel's clip area, computed once in Start from the panel position,
    /// clip offset and clip height.
    /// </summary>
    private float clip_top_;
    private float clip_bottom_;
    private float plate_clip_top;
    private float plate_clip_bottom;
    private Vector4 panel_region_ = new Vector4();
    public float effect_height;
    public bool synthesis_flag_;
    private UserItemParam material_item_;
    private UserItemParam result_item_;
    private List<Transform> spawn_plate_list_ = new List<Transform>();
    [SerializeField]
    private int spawn_num_ = 5;

    private int count_;

    void Start()
    {
        count_ = 0;
        GameObject main = GameObject.Find("SynthesisMain");
        main_ = main.GetComponent<SynthesisMain>();
        pool_ = GameSystem.instance.pool_system;
        synthesis_flag_ = false;
        // Existing plates are despawned before new ones are created, and the clip values are read
        // after creation.
        Reset();
        CreatePlate();
        panel_offset_ = panel_.clipOffset;
        panel_region_ = panel_.baseClipRegion;
        clip_top_ = panel_.transform.localPosition.y + panel_offset_.y;
        clip_bottom_ = clip_top_ - panel_region_.w;
        StartCoroutine(FadeIn());
    }

    void Update()
    {
        // Collider management pauses while a synthesis effect is running.
        if (!synthesis_flag_)
        {
            float panel_pos = panel_.transform.localPosition.y + panel_offset_.y;

            foreach (Transform t in spawn_plate_list_)
            {
                SynthesisPlate p = t.GetComponent<SynthesisPlate>();
                if (p.Synthesis_flag_)
                {
                    Bounds plate_bounds = NGUIMath.CalculateRelativeWidgetBounds(p.transform);
                    plate_clip_top = p.transform.localPosition.y;
                    plate_clip_bottom = p.transform.localPosition.y - plate_bounds.size.y;
                    const float NG_PLATE_SIZE = 40.0f;
                    // A plate stays tappable only if its top is within 40 above the clip top and
                    // its bottom within 40 below the clip bottom, both offset by the absolute
                    // panel position. For example, with clip top 200, panel position -100 and
                    // plate top 150, the check gives 150 - 40 + 100 = 210, which exceeds 200, so
                    // the collider is disabled.
                    if (clip_top_ < (plate_clip_top - NG_PLATE_SIZE) + System.Math.Abs(panel_pos) ||
                        clip_bottom_ > plate_clip_bottom + NG_PLATE_SIZE + System.Math.Abs(panel_pos))
                    {
                        p.SetPlateCollider(false);
                    }
                    else
                    {
                        p.SetPlateCollider(true);
                    }
                }
                else
                {
                    // Plates whose own synthesis flag is off never get a collider here.
                    p.SetPlateCollider(false);
                }
            }
        }
    }

    void CreatePlate()
    {
        plate_root_.onInitializeItem = OnInitializeItem;
        SpawnPlate();
        plate_root_.SortFromMinIndex();
        plate_root_.minIndex = 0;
        // The index range covers every recipe; an empty list gives a max index of -1.
        plate_root_.maxIndex = main_.recipe_data_.Count-1;
        plate_root_.ForceUpdateItem();
        plate_root_.WarpTo(0);
    }

    private void SpawnPlate()
    {
        int spawn_num = spawn_num_;
        // Uses the smaller of spawn_num_ and the recipe count; for example, 5 and 3 give 3 plates.
        if (main_.recipe_data_.Count < spawn_num)
        {
            spawn_num = main_.recipe_data_.Count;
        }

        for (int i = 0; i < spawn_num; ++i)
        {
            Transform prefab = pool_.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, plate_root_.transform);
            prefab.localPosition = Vector3.zero;
            prefab.localScale = Vector3.one;
            spawn_plate_list_.Add(prefab);
        }
    }

    void OnInitializeItem(GameObject go, int warp_index, int real_index)
    {

        SynthesisPlate plate = go.GetComponent<SynthesisPlate>();

        // real_index selects the recipe, so a recycled plate shows data for its current scroll
        // position.
        plate.SetPlateData(main_.recipe_data_[real_index],PushButton);

        // count_ climbs from 0 to 11, so every twelfth initialisation unloads unused assets and
        // forces a collection.
        if(count_ > 10)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            count_ = 0;
        }
        else
        {
            ++count_;
        }
    }

    private void Reset()
    {
        if (spawn_plate_list_ != null)
        {
            foreach (Transform p in spawn_plate_list_)
            {
                pool_.Despawn("Menu", p);
            }
            spawn_plate_list_.Clear();

        }
    }

    public void PushButton(RecipeData data,Vector3 pos,SynthesisPlate plate)
    {
        main_.recipe_id_ = data.recipe_id_;


        // Setting the flag first stops Update from toggling colliders during the effect.
        synthesis_flag_ = true;
        UserParam userdata = GameSystem.instance.data_system.user_param;
        material_item_ = userdata.get_item_data(data.material_id_);
        // Items change locally right away: the material count drops and is clamped at 0, and the
        // result count rises. The server sees the exchange only through the batched request at
        // scene end.
        material_item_.item_count -= data.material_num_;
        if(material_item_.item_count <= 0)
        {
            material_item_.item_count = 0;
        }


        userdata.set_item_data(data.material_id_, material_item_.item_count);
        result_item_ = userdata.get_item_data(data.result_id_);
        result_item_.item_count += data.result_num_;
        userdata.set_item_data(data.result_id_, result_item_.item_count);

        // Places the effect at the pressed plate's height in panel-parent space.
        effect_height = panel_.transform.localPosition.y + panel_offset_.y + pos.y;

        effect_manager_.SpawnedEffectPrefab();

        main_.SetRecipeApiData(data.recipe_id_);

        NextState("PushButton");
    }

    /// <summary>
    /// Called by the effect manager so every spawned plate refreshes its text after the counts
    /// change.
    /// </summary>
    public void ConnectionCompletion()
    {
        foreach (Transform t in spawn_plate_list_)
        {
            SynthesisPlate p = t.GetComponent<SynthesisPlate>();
            p.TextRevise();
        }
    }

    public void SetBoxCollider(bool value)
    {
        scroll_area_.enabled = value;
        foreach (Transform t in spawn_plate_list_)
        {
            SynthesisPlate p = t.GetComponent<SynthesisPlate>();
            p.SetPlateCollider(value);
        }
    }
    #region state

    /// <summary>
    /// Stops the loading tips, waits until they stop and one more frame, then restores normal
    /// button input.
    /// </summary>
    IEnumerator FadeIn()
    {
        LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;
        loading_tips_ctrl.stop();
        while (true)
        {
            if (loading_tips_ctrl.is_play == false)
            {
                break;
            }
            yield return null;
        }
        yield return null;
        GameSystem.instance.button_system.state = ButtonState.Normal;
    }

    
    #endregion
}
