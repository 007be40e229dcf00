/*
 * Root controller of the memoria menu. Init must run first: it creates the pool tag, builds the
 * kind-to-prefab lookup from the inspector list, starts the sounds and spawns the fade, name
 * board, home button, figure, tabs and the hidden check and dismantle popups. SpawnMemoriaPrefab
 * and Despawn keep at most one live instance per kind; kinds marked never_despawn_ are hidden and
 * reused instead of being returned to the pool. EndCallBack releases the sounds, turns Despawn
 * into a no-op and despawns everything under four pool tags. The remaining methods look up
 * dictionaries and items, switch the main memoria and manage the single info button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MenuMemoria
{
    public class MemoriaMain : MenuMainBase
    {
        /// <summary>
        /// Keys for prefab_list_ entries. Init builds a dictionary from that list, so each kind may
        /// appear in it only once.
        /// </summary>
        public enum MemoriaPrefabKind
        {
            PowerupTab,
            MenuIconWindow,
            RaiseRackPage,
            AwakePage,
            MaterialSelectWindow,
            CostAmount,
            SaleValue,
			AwakePageTab,
            SellCount,
            RaiseRackResult,
            PowerupResult,
        }

        /// <summary>
        /// One inspector entry: the prefab, the anchor it is spawned under, its local offset, and
        /// whether Despawn only hides it.
        /// </summary>
        [Serializable]
        public class MemoriaPrefab
        {
            public MemoriaPrefabKind kind_;
            public Transform prefab_;
            public bool never_despawn_;
            public Anchor anchor_ = Anchor.Centor;
            public Vector3 relative_pos_ = Vector3.zero;
        }

        /// <summary>
        /// Pool tag shared by every spawn made through SpawnMemoriaPrefab and Spawn here.
        /// EndCallBack despawns everything under it.
        /// </summary>
        public const string kSpawnTag = "Memoria";

        [SerializeField]
        private Transform front_parent_ ;

        [SerializeField]
        private Transform adv_parent_ ;

        [SerializeField]
        private Transform fade_prefab_ ;

        [SerializeField]
        private Transform menu_name_prefab_ ;

        [SerializeField]
        private Transform menu_home_prefab_ ;

        [SerializeField]
        private Transform figure_prefab_ ;

        [SerializeField]
        private GameObject adv_root_main_ ;

        [SerializeField]
        private GameObject adv_root_sub_ ;
        
        [SerializeField]
        private Transform tab_prefab_ ;

        [SerializeField]
        private Transform select_popup_prefab_ ;

        [SerializeField]
        private Transform check_popup_prefab_ ;

        [SerializeField]
        private List< MemoriaWindowBase > result_window_list_ ;

        [SerializeField]
        private Transform dismantle_popup_prefab_ ;

        public MenuFade menu_fade { get; private set; }

        private MenuNameBoard menu_name_ ;

        public MenuNameBoard menu_name { get { return menu_name_ ; } }

        private MenuHomeButton menu_home_ ;

        public MenuHomeButton menu_home { get { return menu_home_ ; } }
        
        public FigureCtrl figure_ctrl { get; private set; }

        public MemoriaTabManager tab_manager { get; private set; }

        public MenuIconWindow select_popup { get; private set; }

        public List< int > costume_id_ ;

        public List< int > weapon_id_ ;

        public UserEquipParam memoria_param { get ; set ; }

        public MemoriaCheckWindow check_popup { get; private set; }

        public MemoriaDismantleWindow dismantle_popup { get; private set; }

		private List< string > voice_list_ ;

        [SerializeField]
        private List< string > sub_content_textkeys_ ;

		public bool is_back { get; set; }

		public bool is_exe_push { get; set; }

        public bool is_open_select_window { get; set; }

        public bool information_lock_ { get ; set ; }

        public bool information_main_ { get ; set ; }

        [SerializeField]
        private MemoriaStateCtrl state_ctrl_ ;
		public MemoriaStateCtrl state_ctrl { get { return state_ctrl_ ; } }
        
        public int training_cnt { get; set; }

        public List< UserEquipParam > arosal_list { get ; set ; }

        [SerializeField]
        private Transform info_button_prefab_ ;
        private OpenInfoButton info_button_ ;

        public int emblem_cnt { get ; set ; }

        public int emblem_item_num { get ; set ; }

        public int emblem_result { get ; set ; }

        [SerializeField]
        private List< MemoriaPrefab > prefab_list_ ;

		private SoundCtrl sound_ctrl {
			get { return GameSystem.instance.sound_ctrl; }
		}
		
        /// <summary>
        /// Live instance per kind. An entry is removed on a real despawn and kept when
        /// never_despawn_ only hides it.
        /// </summary>
        private Dictionary< MemoriaPrefabKind , Transform > prefab_instances_ = new Dictionary< MemoriaPrefabKind , Transform >() ;
        private Dictionary< MemoriaPrefabKind , MemoriaPrefab > prefab_dictionary_ ;
        
        public Transform SpawnMemoriaPrefab( MemoriaPrefabKind kind )
        {
            // Reuses the registered instance, reactivating it if Despawn hid it, so a second
            // instance of a kind is never spawned.
            if( prefab_instances_.ContainsKey( kind ) )
            {
                var instance = prefab_instances_[ kind ] ;
                if( ! instance.gameObject.activeSelf )
                {
                    instance.gameObject.SetActive( true ) ;
                }
                return instance ;
            }
            // Needs Init to have built prefab_dictionary_, and the kind must be present in
            // prefab_list_, or this lookup throws.
            var prefab = prefab_dictionary_[ kind ] ;
            var anchor = prefab_manager_.GetAnchor( prefab.anchor_ ) ;
            var spawned = pool_system.Spawn( kSpawnTag , prefab.prefab_ , Vector3.zero , Quaternion.identity , anchor ) ;
            spawned.localPosition = prefab.relative_pos_ ;
            spawned.localScale = Vector3.one ;
            
            prefab_instances_.Add( kind , spawned ) ;
            return spawned ;
        }
        
        private bool dont_access_anymore ;
        
        public void Despawn( MemoriaPrefabKind kind )
        {
            // Set by EndCallBack after the tag has been despawned wholesale, so later Despawn
            // calls such as state OnExit do nothing.
            if( dont_access_anymore )
            {
                return ;
            }
            // Despawning a kind that was never spawned throws here, because both lookups use the
            // indexer.
            if( prefab_dictionary_[kind].never_despawn_ )
            {
                // The instance stays in prefab_instances_, so the next SpawnMemoriaPrefab
                // reactivates it.
                prefab_instances_[kind].gameObject.SetActive( false ) ;
                return ;
            }
			pool_system.Despawn( kSpawnTag , prefab_instances_[ kind ] , 0.0f ) ;
            prefab_instances_.Remove( kind ) ;
        }

		public void Init()
		{
            GameSystem.instance.pool_system.CreateTag( kSpawnTag ) ;
            
            // ToDictionary throws if two entries share the same kind_.
            prefab_dictionary_ = prefab_list_.ToDictionary( prefab_reference => prefab_reference.kind_ ) ;
            
            MemoriaSoundManager.PlayBgm() ;
            MemoriaSoundManager.LoadSe() ;
            MemoriaSoundManager.LoadVoice() ;
			InitFade() ;
			InitCommonUi() ;
			InitFigure() ;
            InitTab() ;
            InitCheckPopup() ;
            InitDismantlePopup() ;
            
			arosal_list = new List< UserEquipParam >() ;
		}

		public void Release()
		{
            EndCallBack() ;
		}

		protected override void EndCallBack()
		{
			// ロビーに戻る前にSE解放
			MemoriaSoundManager.ReleaseSe();
			MemoriaSoundManager.ReleaseVoice();
            
            // The flag is set before DespawnAll, so nothing run afterwards tries to despawn an
            // instance the pool already reclaimed.
            dont_access_anymore = true ;
            var system = GameSystem.instance.pool_system ;
            system.DespawnAll( kSpawnTag ) ;
            system.DespawnAll( "Adventure" ) ;
            system.DespawnAll( "Character" ) ;
            system.DespawnAll( "Menu" ) ;
		}
        
        #region Elements
        // 便利メソッド

		public Transform Spawn( string tag , Transform body , Transform parent = null )
		{
			PoolSystem pool_system = GameSystem.instance.pool_system ;
			// With no parent given, the object goes under the centre anchor. Local position and
			// scale are reset to zero and one after spawning.
			if( parent == null )
			{
				parent = prefab_manager_.GetAnchor( Anchor.Centor ) ;
			}
			var spawned = pool_system.Spawn( tag , body , Vector3.zero , Quaternion.identity , parent ) ;
			spawned.localPosition = Vector3.zero ;
			spawned.localScale = Vector3.one ;
			return spawned ;
		}

		private void InitFade()
        {
			var spawned = Spawn( kSpawnTag , fade_prefab_ ) ;
			menu_fade = spawned.GetComponent< MenuFade >() ;
		}

		private void InitCommonUi()
		{
			Transform spawned = null ;
			Transform anchor = null ;
			anchor = prefab_manager_.GetAnchor( Anchor.TopLeft ) ;
			spawned = Spawn( kSpawnTag , menu_name_prefab_ , anchor ) ;
			menu_name_ = spawned.GetComponent< MenuNameBoard >() ;

			anchor = prefab_manager_.GetAnchor( Anchor.TopRight ) ;
			spawned = Spawn( kSpawnTag , menu_home_prefab_ , anchor ) ;
			menu_home_ = spawned.GetComponent< MenuHomeButton >() ;
		}
		
		public void SetNameBoardText( TabType tab_type )
		{
			string board_text = string.Empty ;
			// kNone and kDismantle both show "memoria". Any other tab uses the name of the window
			// object at the tab's integer value, so TabType order must match window_object_list.
			if( tab_type == TabType.kNone ) 
			{
				board_text = "memoria" ;
			}
			else if( tab_type == TabType.kDismantle ) 
			{
				board_text = "memoria" ;
			}
			else
			{
				board_text = tab_manager.window_object_list[ Convert.ToInt32( tab_type ) ].name ;
            }
			menu_name_.SetNameText( board_text );
		}

		public void SetNameBoardText( int nameboard_text_key_index ) 
		{
			// The index selects an inspector-set entry in sub_content_textkeys_, which is passed
			// to the board as its text.
			menu_name_.SetNameText( sub_content_textkeys_[nameboard_text_key_index] ) ;
		}

        private void InitFigure()
		{
			// The "Adventure" tag is created before the figure is spawned under it. EndCallBack
			// despawns this tag too.
			GameSystem.instance.pool_system.CreateTag( "Adventure" ) ;
            var spawned = Spawn( "Adventure" , figure_prefab_ , adv_parent_ ) ;
            figure_ctrl = spawned.GetComponent< FigureCtrl >() ;
            figure_ctrl.rootMain = adv_root_main_ ;
            figure_ctrl.rootSub = adv_root_sub_ ;
            // Loads figure_1003 from data/figure/ after the two roots are assigned.
            figure_ctrl.load( "data/figure/" , "figure_1003" ) ;
        }
        
        public void SetFigureActive( bool flag )
        {
            foreach( var figure_model in figure_ctrl.figure_model_list )
            {
                figure_model.is_active = flag ;
            }
        }
        
        public void SetFigureType( int type )
        {
            foreach( var figure_model in figure_ctrl.figure_model_list )
            {
                figure_model.setType( type ) ;
            }
        }

        private void InitTab()
        {
            var spawned = Spawn( kSpawnTag , tab_prefab_ ) ;
            tab_manager = spawned.GetComponent< MemoriaTabManager>() ;
            // The tab bar is shifted 30 units along x from the centre anchor, then starts
            // inactive.
            tab_manager.transform.localPosition = new Vector3( 30 , 0 , 0 ) ;
            tab_manager.Init( this ) ;
            tab_manager.SetTabActive( false );
        }

        private void InitCheckPopup()
        {
            var spawned = Spawn( kSpawnTag, check_popup_prefab_, front_parent_ );
            check_popup = spawned.GetComponent< MemoriaCheckWindow >() ;
            // Spawned under front_parent_ and then hidden. SetCheckPopup toggles it later.
            spawned.gameObject.SetActive( false );
        }

        public void SetCheckPopup( bool flag ) 
        {
			check_popup.gameObject.SetActive( flag ) ;
        }

        public void SetResultWindow( TabType type )
        {
        }

        private void InitDismantlePopup() 
        {
            var spawned = Spawn( kSpawnTag , dismantle_popup_prefab_ , front_parent_ ) ;
            dismantle_popup = spawned.gameObject.GetComponent< MemoriaDismantleWindow >() ;
            dismantle_popup.Init( this ) ;
            // Init runs while the popup is still active, then the popup is hidden until
            // SetDismantlePopup shows it.
            spawned.gameObject.SetActive( false );
        }

        public void SetDismantlePopup( bool flag ) 
        {
            // The y scale is set to 0 on every call, for both showing and hiding, and this method
            // does not restore it.
            dismantle_popup.transform.localScale = new Vector3( 1 , 0 , 1 );
            dismantle_popup.gameObject.SetActive( flag ) ;
        }

        #endregion

		public DictionaryEquipBase GetDictionary( int memoria_id )
		{
			DictionaryEquipBase dictionary = null ;
			DictionaryDataSystem dictionary_system = GameSystem.instance.data_system.dictionary_data_system ;
			int dictionary_kind = Utility.GetDictionaryKind( memoria_id ) ;
			// Dictionary kind 2 reads the costume dictionary and kind 3 the weapon dictionary. Any
			// other kind returns null, which callers must handle.
			switch( dictionary_kind )
			{
			case 2:
				dictionary = dictionary_system.GetCostumeDictionary( memoria_id ) ;
				break ;
			case 3:
				dictionary = dictionary_system.GetWeaponDictionary( memoria_id ) ;
				break ;
			default:
				break ;
			}
			return dictionary ;
		}

		public int GetUserItemNum( int item_id )
		{
			UserParam user_param = GameSystem.instance.data_system.user_param ;
			UserItemParam item_data = user_param.get_item_data( item_id ) ;
			// The item record is dereferenced directly to read its count.
			return item_data.item_count ;
		}

		public void ChangeMemoriaMain( UserEquipParam param )
		{
			UserParam user_param = GameSystem.instance.data_system.user_param ;
			var param_list = new List< UserEquipParam >() ;
			param_list.Clear() ;

			switch( param.kind_ )
			{
			case MemoriaKind.Costume:
				param_list.AddRange( user_param.costume_list ) ;
				break ;
			case MemoriaKind.Weapon:
				param_list.AddRange( user_param.weapon_list ) ;
				break ;
			default:
				break ;
			}

			// Clears the first main flag found in the matching list and stops there, then marks
			// param as main. If param was the flagged one, it ends up main again.
			foreach( var list in param_list )
			{
				if (list.is_main == true)
				{
					list.is_main = false ;
					break ;
				}
			}
			param.is_main = true ;
		}

        public void SetOpenInfoButton( UserEquipParam param , Action open_ = null , Action end_ = null ) 
        {
            // Only one info button exists at a time. A call while one is shown is ignored,
            // including its param and callbacks.
            if( info_button_ != null ) 
			{
				return;
			}
            // Spawned and despawned under the "Menu" tag, which EndCallBack also clears.
            var spawned = GameSystem.instance.pool_system.Spawn( "Menu" , info_button_prefab_ , Vector3.zero , Quaternion.identity , prefab_manager_.GetAnchor( Anchor.BottomLeft ) ) ;
			info_button_ = spawned.GetComponent< OpenInfoButton >();
			info_button_.parent_ = prefab_manager_.GetAnchor( Anchor.Centor ) ;
			info_button_.SetOpenMemoria( param , open_ , end_ ) ;
		}

        public void DespawnOpenInfoButton() 
        {
            if( info_button_ != null ) 
            {
                GameSystem.instance.pool_system.Despawn( "Menu" , info_button_.transform , 0.0f ) ;
                // Set to null so the next SetOpenInfoButton can spawn a fresh button.
                info_button_ = null ;
            }
        }
        
        private PoolSystem pool_system{
            get{
                return GameSystem.instance.pool_system ;
            }
        }
    }
}
