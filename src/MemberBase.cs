/*
 * Shared base for menu screens, generic over the concrete screen type so that each subclass gets
 * its own static Instance. Start hides the loading display, loads the menu sound set and starts
 * the overridable Initialize coroutine. NextScene blocks buttons, waits for the black loading
 * cover, despawns pooled objects, clears the menu sounds and switches scene. AddAssetLoadInfo
 * queues atlas loads whose callbacks fill DicAtlas by name, and ButtonSetting wires buttons to
 * call OnPush on this object by default.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Common.UI;

public class MemberBase<T> : MenuMainBase where T : MemberBase<T>
{
  /// <summary>
  /// Each closed generic type keeps its own copy. Awake overwrites it, and Instance searches the
  /// scene only while it is still null.
  /// </summary>
  protected static T instance_;
  protected List<AssetsDataLoad.AssetsData> LoadAtlasList = new List<AssetsDataLoad.AssetsData>();
  protected Dictionary<string, UIAtlas> DicAtlas = new Dictionary<string, UIAtlas>();
  public static T Instance
  {
    get
    {
      if (MemberBase<T>.instance_ == null)
      {
        MemberBase<T>.instance_ = FindObjectOfType<T>();
      }
      return MemberBase<T>.instance_;
    }
  }

  protected override void Awake()
  {
    base.Awake();
    MemberBase<T>.instance_ = (T)this;
  }

  protected override void Start()
  {
    base.Start();
    GameSystem.instance.loading.end();

    GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu", null);

    StartCoroutine(Initialize());
  }

  protected virtual IEnumerator Initialize()
  {
    yield return null;
  }

  protected virtual IEnumerator FadeIn()
  {
    GameSystem.instance.loading_tips_ctrl.stop();
    while (true)
    {
      if (!GameSystem.instance.loading_tips_ctrl.is_play)
      {
        break;
      }
      yield return null;
    }
  }

  public virtual void NextScene(string scene_name)
  {
    GameSystem.instance.button_system.state = ButtonState.Off;

    this.StartCoroutine(FadeoutAfterNextScene(scene_name));
  }

  public virtual void OnPush(GameObject sender)
  {

  }

  protected override void EndCallBack()
  {
    GameSystem.instance.pool_system.DespawnAll("Character");
    GameSystem.instance.pool_system.DespawnAll("Adventure");
    GameSystem.instance.pool_system.DespawnAll("Menu");
  }

  protected virtual IEnumerator FadeoutAfterNextScene(string scene_name)
  {
    LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;

    // The coroutine waits until the cover reports that it is playing before tearing anything down,
    // so the despawns and the scene change happen behind it.
    loading_tips_ctrl.play(Color.black, 201, true);
    while (true)
    {
      if (loading_tips_ctrl.is_play)
      {
        break;
      }
      yield return null;
    }

    // Character and Adventure pools survive a move to any other scene, but the Menu pool is
    // despawned for every destination.
    if (scene_name == "Menu_Mission"
      || scene_name == "Home"
      || scene_name == "Menu_Present"
      || scene_name == "Menu_Profile")
    {
      GameSystem.instance.pool_system.DespawnAll("Character");
      GameSystem.instance.pool_system.DespawnAll("Adventure");
    }
    GameSystem.instance.pool_system.DespawnAll("Menu");

    // Releases the sound set that Start loaded under this same name.
    GameSystem.instance.sound_ctrl.SoundDataClear("sound_menu");
    GameSystem.instance.scene_ctrl.setScene(scene_name, null, false);
    yield return null;

    GameSystem.instance.button_system.state = ButtonState.All;
  }

  protected virtual void ButtonSetting(Common.UI.ButtonMessage button, UIAtlas atlas, string spriteName, GameObject target = null, string funcName = "OnPush")
  {
    button.functionName_ = funcName;
    // Without an explicit target the message goes to this object, and the method name defaults to
    // OnPush.
    button.target_ = target == null ? base.gameObject : target;
    if (atlas != null)
    {
      button.sprite.atlas = atlas;
    }
    if (!string.IsNullOrEmpty(spriteName))
    {
      button.sprite.spriteName = spriteName;
      button.push_off = spriteName;
      button.push_on = spriteName;
    }
    button.sprite.MakePixelPerfect();
  }
  protected virtual AssetsDataLoad.AssetsData AddAssetLoadInfo(string path, string name, string atlasName, bool platform = true, bool end = false)
  {
    AssetsDataLoad.AssetsData item = new AssetsDataLoad.AssetsData
    {
      path = path,
      name = name,
      is_platform = platform,
      is_end = end,

      callback = delegate (AssetsDataLoad.AssetsData in_data)
      {
        // The callback takes the first GameObject asset named atlasName and stores its UIAtlas, or
        // null after the warning. Dictionary.Add throws on a repeated key, so each atlasName can
        // be queued only once per screen instance.
        GameObject gameObject = in_data.assets_list.Find((UnityEngine.Object _s) => _s.name == atlasName && _s is GameObject) as GameObject;
        UIAtlas uIAtlas = ((!(gameObject != null)) ? null : gameObject.GetComponent<UIAtlas>());
        if (uIAtlas == null)
        {
          Debug.LogWarning("Atlas is null : " + in_data.name);
        }
        DicAtlas.Add(atlasName, uIAtlas);
      }
    };
    LoadAtlasList.Add(item);

    return item;
  }
}
