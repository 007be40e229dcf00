/*
 * Shows a texture fetched through the TextureRequestorBase request path in the wrapped UITexture,
 * with a pooled loading indicator and an optional placeholder shown while it waits. LoadTexture
 * spawns the indicator under this object, puts in the placeholder, stores the callback and passes
 * a new TextureRequest to Request. OnLoaded later sets the received texture, despawns the
 * indicator, makes the texture pixel perfect when is_save_data_ is set, then runs the stored
 * callback. Release clears the UITexture before the base release runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// TextureRequestorBaseを継承し、Textureを直接ロード・保持するクラス
// 内部で持ってるUITextureのラップでしか無い
public class AssetBundleSprite : TextureRequestorBase
{
    [SerializeField]
    protected UITexture texture_;

    [SerializeField]
    protected Texture loading_texture_;

    // ローカルセーブデータを直接見に行く為のフラグ、基本的に外からアセットのパス指定してロードする際にはfalseで使用
    public bool is_save_data_;

    protected Transform indicator_;
    protected Action load_callback_;
    private bool draw_indicator_ = true;

    public string indicator_path_ = "Prefabs/Indicator";

    // テクスチャ読み込みの実行
    public void LoadTexture(string asset_data_path, string asset_data_name, string file_name, bool allow_hold_on_memory = true, Action callback = null)
    {
        // インジケーター作成
        if (indicator_ == null && draw_indicator_)
        {
            var indicator = Resources.Load(indicator_path_) as GameObject;
            if (indicator != null)
            {
                // Spawned from the "Menu" pool tag and parented to this transform; since this only
                // runs while indicator_ is null, repeated LoadTexture calls before a load finishes
                // reuse the one indicator.
                indicator_ = game_system.pool_system.Spawn("Menu", indicator.transform, Vector3.zero, Quaternion.identity, transform);
                if (indicator_ != null)
                {
                    indicator_.localScale = Vector3.one;
                    indicator_.localPosition = Vector3.zero;

                    // レイヤー設定
                    if (indicator_.gameObject.layer != gameObject.layer)
                    {
                        // Copies this object's layer to the indicator and all its children so the
                        // same camera draws them.
                        indicator_.gameObject.layer = gameObject.layer;
                        NGUITools.SetChildLayer(indicator_.gameObject.transform, indicator_.gameObject.layer);
                    }
                }
            }
        }
        if (loading_texture_ != null)
        {
            texture_.mainTexture = loading_texture_;
        }
        // Only one callback is kept, so a second LoadTexture before the first load finishes
        // replaces the first callback.
        load_callback_ = callback;

        // テクスチャリクエスト作成
        TextureRequest request = new TextureRequest(asset_data_path, asset_data_name, file_name, allow_hold_on_memory, is_save_data_);
        // is_save_data_ is passed as the request's need_deploy flag.
        Request(request);
    }

    public void SetDrawIndicator(bool draw_indicator)
    {
        draw_indicator_ = draw_indicator;
    }

    public void SetLoadingTexture(Texture texture)
    {
        loading_texture_ = texture;
    }

    // テクスチャ解放
    public void ReleaseTexture()
    {
        Release();
    }

    protected override void Release()
    {
        texture_.mainTexture = null;
        base.Release();
    }

    // ロード完了後、texture_に受け取ったテクスチャをセット
    // isSaveDataが有効なときはMakePixelPerfectの実行
    protected override void OnLoaded(List<Texture2D> textures)
    {
        // Only the first texture of the list is shown.
        texture_.mainTexture = textures[0];

        if (indicator_ != null)
        {
            // Clearing indicator_ after despawning lets the next LoadTexture spawn a fresh one.
            game_system.pool_system.Despawn("Menu", indicator_);
            indicator_ = null;
        }

        if (is_save_data_)
        {
            // ドットに合わせる
            texture_.MakePixelPerfect();
        }

        if (load_callback_ != null)
        {
            load_callback_();
        }
    }

    public void MakePixelPerfect()
    {
        texture_.MakePixelPerfect();
    }

    public UITexture GetTexture()
    {
        return texture_;
    }

    protected GameSystem game_system
    {
        get { return GameSystem.instance; }
    }
}
