/*
 * Exposes the title scene's Inspector-assigned controllers through read-only properties and holds
 * two pieces of scene state: whether saved user data exists, and the is_back_to_play_state flag.
 */
using UnityEngine;

public class TitleSceneCtrl : MonoBehaviour 
{
	/// <summary>
	/// Becomes true once is_there_user_data has sampled the data system.
	/// </summary>
	private bool				user_data_checked_;
	private bool				is_there_user_data_;	//!< ユーザーデータがあるかどうか

	[SerializeField]
	private MovieCtrl			movie_ctrl_;			//!< MovieCtrl.
	public MovieCtrl			movie_ctrl				{ get { return movie_ctrl_; } }	//!< MovieCtrl.

	[SerializeField]
	private PublisherCtrl		publisher_ctrl_;		//!< PublisherCtrl.
	public PublisherCtrl		publisher_ctrl			{ get { return publisher_ctrl_; } }	//!< PublisherCtrl.

	[SerializeField]
	private TitleCtrl			title_ctrl_;			//!< TitleCtrl.
	public TitleCtrl			title_ctrl				{ get { return title_ctrl_; } }	//!< TitleCtrl.

	[SerializeField]
	private AssetBundleOpen		open_bundle_;			//!< AssetBundleOpen.
	public AssetBundleOpen		open_bundle				{ get { return open_bundle_; } }	//!< AssetBundleOpen.

	[SerializeField]
	private AssetBundleLoad		load_bundle_;			//!< AssetBundleLoad.
	public AssetBundleLoad		load_bundle				{ get { return load_bundle_; } }	//!< AssetBundleLoad.

	[SerializeField]
	private TitleNamePopup		name_popup_;			//!< TitleNamePopup.
	public TitleNamePopup		name_popup				{ get { return name_popup_; } }	//!< TitleNamePopup.
    
	[SerializeField]
	private AgreementPopup		agreement_popup_;		//!< AgreementPopup.
	public AgreementPopup		agreement_popup			{ get { return agreement_popup_; } }	//!< AgreementPopup.

	//! ユーザーデータがあるかどうか
	public bool is_there_user_data
	{
		get
		{
			// Checked only once: the first read copies data_system.is_load and later reads return
			// that copy, so a load that completes afterwards is not seen.
			if(user_data_checked_)
			{
				return is_there_user_data_;
			}

			DataSystem data_system = GameSystem.instance.data_system;
			is_there_user_data_ = data_system.is_load;
			user_data_checked_ = true;
			return is_there_user_data_;
		}
	}

	public bool is_back_to_play_state {
		// A plain stored flag with no logic; it stays false until a caller sets it.
		get;
		set;
	}
}
