/*
 * Confirmation popup for restoring the recipe selected in PieceMain. On spawn it shows the
 * exchange item's icon and name, compares the owned piece count with the recipe's need, and either
 * enables the yes button or greys it out. Yes sends the restoration request. On success it stores
 * the result in PieceMain, closes, moves the menu to ConnectionSuccess and deducts the pieces from
 * the tapped cell; on failure it closes and moves to ConnectionFailure. On close the spawned icon
 * is despawned.
 */
using UnityEngine;

public class PieceConfirmationWindow : PopupBase 
{
	private GameSystem game_system_ = GameSystem.instance;
	private PieceMain main_;
	private Transform spawn_;
	private PieceAPI.PieceRestoration api_ = new PieceAPI.PieceRestoration();
	private PieceRecipeData recipe_data_;
	private bool synthesis_flag;

	[SerializeField]
	private Transform spawn_prefab_;
	[SerializeField, Space(10)]
	private UILabel item_name_label_;
	[SerializeField]
	private UILabel confirmation_label_;
	[SerializeField]
	private UISprite button_sprite_;
	[SerializeField]
	private BoxCollider button_collider_;

	[SerializeField]
	private MenuPrefabBase meun_base_;

	protected override void OnSpawned()
	{
		game_system_.button_system.state = ButtonState.Off;
		GameObject obj = GameObject.Find("PieceMain");

		main_ = obj.GetComponent<PieceMain>();
		recipe_data_ = main_.recipe_data_;

		spawn_ = game_system_.pool_system.Spawn( "Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, transform);
		spawn_.localPosition = new Vector3(0, 100, 0);
		spawn_.localScale = Vector3.one;
		
		MenuCommonIcon common_icon = spawn_.GetComponent<MenuCommonIcon>();
		common_icon.SetIconScale(140, 140);
		common_icon.SetIconDepth(6);
		common_icon.SetIcon(recipe_data_.exchange_item_id_, false);

		// The id divided by 10000000 gives the category that picks the text key prefix. For
		// example, 20000015 gives 2 and the key character_cos_name_20000015; categories other than
		// 2 and 3 use the bare id as the key.
		int category = recipe_data_.exchange_item_id_ / 10000000;
		string head = string.Empty;
		switch(category)
		{
		case 2:
			head = "character_cos_name_";
			break;
		case 3:
			head = "character_wp_name_";
			break;
		}

		item_name_label_.text = GetTextData(head + recipe_data_.exchange_item_id_.ToString());

		UserItemParam item_param = game_system_.data_system.user_param.get_item_data (recipe_data_.piece_id_);
		// When pieces are short, the yes button's collider is disabled and the button is greyed,
		// and synthesis_flag records the same result for PushYesButton. For example, need 10 with
		// 7 owned takes this branch.
		if( recipe_data_.need_count > item_param.item_count)
		{
			synthesis_flag = false;
			button_sprite_.color = Color.gray;
			button_collider_.enabled = false;
			confirmation_label_.text = GetTextData("piece_not_have");
		}
		else
		{
			synthesis_flag = true;
			button_sprite_.color = Color.white;
			button_collider_.enabled = true;
			// The format receives the needed piece count and 1 as its two arguments.
			confirmation_label_.text = string.Format( GetTextData("piece_have"), recipe_data_.need_count, 1 );
		}

		// OnClosed removes itself again, so each spawn registers it exactly once.
		close_callback_ += OnClosed;
		Open ();
	}

	private string GetTextData( string key )
	{
		return GameSystem.instance.text_manager.GetTextData(key).text;
	}

	public void PushYesButton()
	{
		// The request runs only when the spawn check found enough pieces.
		if( synthesis_flag)
		{
			RestorationAPI();
		}
	}

	public void PushNoButton()
	{
		// Buttons return to Normal only after the close finishes, and then the menu goes back.
		Close(()=>{
			GameSystem.instance.button_system.state = ButtonState.Normal;
			meun_base_.NextState("BackButton");
		});
	}

	protected override void OnBackKey ()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
		PushNoButton();
	}

	private void RestorationAPI()
	{
		GameSystem.instance.button_system.state = ButtonState.Off;
		game_system_.loading.play();

		// A new request is made on every call, so handlers from an earlier call do not fire again.
		api_ = new PieceAPI.PieceRestoration();
		api_.on_succeeded += new WebClient.APIRequest<WebClient.API.memoria.restorationMemoriaResponse>.SuccessHandle(OnSuccess);
		// On failure the popup closes first, then leaves the buttons in Window state and moves the
		// menu to ConnectionFailure.
		api_.on_failed += delegate(WebClient.API.ErrorClass in_error) {
			Close(()=>{
				GameSystem.instance.button_system.state = ButtonState.Window;
				meun_base_.NextState("ConnectionFailure");
			});
		};
		// on_end hides the loading indicator started above, after either outcome.
		api_.on_end += delegate() { game_system_.loading.end(); };

		api_.Request(main_.recipe_data_.recipe_id_);
	}

	private void OnSuccess( WebClient.API.memoria.restorationMemoriaResponse response )
	{
		// The result is stored before closing so that later states, such as PieceGetMemoria, can
		// read it from PieceMain.
		main_.Restoration_res_list = response.memoria_list;
		Close(()=>{
			GameSystem.instance.button_system.state = ButtonState.Off;
			meun_base_.NextState("ConnectionSuccess");
			// SynthesisSuccess subtracts the recipe's need from the cell that was tapped, reached
			// through PieceMain.target_.
			main_.SynthesisSuccess();
		});
	}

	private void OnClosed()
	{
		close_callback_ -= OnClosed;
		game_system_.pool_system.Despawn("Menu", spawn_, 0.0f);
		// Clearing the flag means a reused pooled window stays disabled until OnSpawned checks the
		// counts again.
		synthesis_flag = false ;
	}

	protected override ButtonState state_on_completely_opened 
	{ 
		get { return ButtonState.Window; }
	}
}
