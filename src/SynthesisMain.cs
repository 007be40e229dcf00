/*
 * Hosts the synthesis menu. On start it enables the back key, registers its scene-end coroutine,
 * and loads menu BGM and sound effects. Each exchange made during the scene only queues its recipe
 * id; at scene end all queued ids go out in one request. A failure whose command is Title sets
 * error_end_, and a set error_end_ makes later scene ends skip the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SynthesisMain : MenuMainBase
{
    private GameSystem game_system_;
    /// <summary>
    /// Recipe ids queued by SetRecipeApiData, held as strings for joining.
    /// </summary>
    private List<string> exchange_recipe_id_list_ = new List<string>();
    public List<RecipeData> recipe_data_ = new List<RecipeData>();
    public int recipe_id_;
    public bool error_end_;
    private SynthesisExchangeAPI api_ = new SynthesisExchangeAPI();

	public enum ClientCommand : int
	{
		none        = 0,
		Retray		= 1,
		Cancel		= 2,
		Title		= 3,
		Maintenance	= 4,
		Update		= 5,
		Resource	= 6,
	}

     protected override void Start()
    {
        game_system_ = GameSystem.instance;
        game_system_.button_system.back_key.enabled = true;
        base.Start();
        state_manager_.SetEndSceneCoroutine(EndSceneCoroutine);
        game_system_.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_menu_0001", true, 15.0f);
        LoadSe();
    }

    private void LoadSe()
    {
        game_system_.sound_ctrl.SoundDataLoadList("se/", "sound_menu");
    }

    private void ReleaseSe()
    {
        game_system_.sound_ctrl.SoundDataClear("sound_menu");
    }

    public void SetRecipeApiData(int recipe_id)
    {
        exchange_recipe_id_list_.Add(recipe_id.ToString());
    }

    /// <summary>
    /// Skipped entirely when error_end_ is set; with nothing queued, only the loading indicator is
    /// started.
    /// </summary>
    IEnumerator EndSceneCoroutine()
    {
        if(!error_end_)
        {
            game_system_.loading.play();
            if(exchange_recipe_id_list_.Count != 0)
            {
                // Ids are comma-joined, so queued 3, 7 and 3 are sent as "3,7,3", with duplicates
                // kept.
                string exchange_recipe = string.Join(",", exchange_recipe_id_list_.ToArray());
                api_.Request(exchange_recipe);
                api_.on_failed += OnFailed;
                while (true)
                {
                    if (api_.is_end)
                    {
                        break;
                    }
                    yield return null;
                }

                if (api_.is_error)
                {
                    // On error, the coroutine ends early after the request finishes.
                    yield break;
                }

            }
        }
    }

    public void OnFailed(WebClient.API.ErrorClass in_error)
    {
        // Only the Title command marks the scene as ended by error; other commands leave
        // error_end_ unchanged.
        if (in_error.command == (int)ClientCommand.Title)
        {
            error_end_ = true;
        }
    }

    /// <summary>
    /// Stops the loading indicator, releases the menu sounds and empties the Menu pool when the
    /// scene ends.
    /// </summary>
    protected override void EndCallBack()
    {
        game_system_.loading.end();
        ReleaseSe();
        game_system_.pool_system.DespawnAll("Menu");
    }
}
