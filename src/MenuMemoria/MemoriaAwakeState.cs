/*
 * Screen state for awakening a memoria. The constructor builds a preview copy of the target whose
 * id is the awakening result, and pads a null or empty material list to four empty slots. OnEnter
 * spawns the page and tab, wires the page callbacks, loads the preview model, pushes a back-key
 * handler and shows the info button; OnExit undoes each of these. The cost button hands the same
 * material list to material selection. The execute button either moves on to
 * MemoriaArosalConnectState, asking first when a high-rarity material is used, or explains why it
 * cannot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace MenuMemoria
{
    public class MemoriaAwakeState : MemoriaStateBase
    {
        private UserEquipParam target_base_equip_ ;
        
        private UserEquipParam target_after_equip_ ;
        
        private List< UserEquipParam > materials_ ;
        
        private MemoriaAwakePage awake_page_ ;

        private MemoriaInfoAwakeChangesTab awake_tab_ ;

        public MemoriaAwakeState( UserEquipParam target , List< UserEquipParam > materials )
        {
            target_base_equip_ = target ;
            
            DictionaryAwakeCost after_dictionary ;
            // The awaken cost entry for the target's id supplies after_memoria_id, the id the
            // preview takes on.
            GameSystem.instance.data_system.dictionary_data_system.TryGetAwakeDictionary( target_base_equip_.id , out after_dictionary ) ;
            
            // Only the preview uses the value Clone returns. The page, the tab and the next states
            // all receive target_base_equip_.
            target_after_equip_ = target_base_equip_.Clone() ;

            target_after_equip_.id = after_dictionary.cost_item.after_memoria_id ;

            materials_ = materials ;

            // A null or empty list becomes four null slots. A null slot means an empty slot, and
            // nulls are filtered out before the list goes to MemoriaArosalConnectState.
            if( materials_.IsNullOrEmpty() )
            {
                var target_materials = new List< UserEquipParam >( 4 ) ;
                for( int i = 0 ; i < 4 ; ++ i )
                {
                    target_materials.Add( null ) ;
                }
                materials_ = target_materials ;
            }
			
			Debug.Log( materials_ ) ;
        }
        
        public override void OnEnter( MemoriaStateCtrl context )
        {
            var page = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.AwakePage ) ;
            awake_page_ = page.GetComponent< MemoriaAwakePage >() ;
            // Both callbacks are cleared in OnExit, so the page instance no longer calls into this
            // state once it has been left.
            awake_page_.cost_button_callback_ = OnCostButtonPushed ;
            awake_page_.execute_button_callback_ = OnExecuteButtonPushed ;
            awake_page_.SetData( target_base_equip_ , materials_ ) ;

            context.model_initializer.Load( target_after_equip_ ) ;

            // Pushed here and popped in OnExit, keeping the back-key stack balanced across
            // entering and leaving.
            button_system.back_key.Push( BackToEquipSelection ) ;

            // Opening the info view sets the model camera depth to 10.
            context.memoria_main.SetOpenInfoButton( target_base_equip_ , () => {
					context.model_camera_.depth = 10.0f ;
				} ) ;

            var tab_prefab = context.memoria_main.SpawnMemoriaPrefab( MemoriaMain.MemoriaPrefabKind.AwakePageTab ) ;
            awake_tab_ = tab_prefab.GetComponent< MemoriaInfoAwakeChangesTab >() ;
            awake_tab_.SetData( target_base_equip_ ) ;            
        }
        
        public override void OnExit( MemoriaStateCtrl context )
        {
            // Tears down in the reverse order of OnEnter: info button, back key, callbacks, then
            // the page and tab prefabs.
            owner.memoria_main.DespawnOpenInfoButton() ;
            
            button_system.back_key.Pop() ;

            awake_page_.cost_button_callback_ = null ;
            awake_page_.execute_button_callback_ = null ;

            context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.AwakePage ) ;

            context.memoria_main.Despawn( MemoriaMain.MemoriaPrefabKind.AwakePageTab ) ;

            awake_page_ = null ;

            awake_tab_ = null ;
        }
        
        private void BackToEquipSelection()
        {
            // Releases the preview model loaded in OnEnter before switching to equip selection.
            owner.model_initializer.Release() ;
            SetState< SelectAwakeEquipState >() ;   
        }
        
        private void OnCostButtonPushed( bool function_state , int index , int selectable_equip_master_id , int required_rack )
        {
            if( function_state )
            {
                // The preview model is released before leaving. The materials_ list itself is
                // passed on, along with the slot index, the master id and the rack the page
                // supplied.
                owner.model_initializer.Release() ;
                SetState( new SelectAwakeMaterialState( target_base_equip_ , materials_ , index , selectable_equip_master_id , required_rack ) ) ;
            }
            else
            {
                CreateErrorPopup( "memoria_header_not_enough_material" , "memoria_no_material" ) ;
            }
        }
        
        private void OnExecuteButtonPushed( bool function_state )
        {
            if( function_state )
            {
                // Any non-null material at rarity k_notifiy_rarity (3) or higher asks for
                // confirmation first. A rare 3 material prompts; rare 1 and 2 go straight through.
                if( materials_.Any( eq => eq != null && eq.rare >= MemoriaSettings.k_notifiy_rarity ) )
                {
                    var callback = new Action< bool >( yes => {
                            if( yes )
                            {
                                // The move happens only if the player answers yes; otherwise the
                                // state stays as it is.
                                SetState( new MemoriaArosalConnectState( target_base_equip_ , materials_.Where( eq => eq != null ).ToList() ) ) ;
                            }
                        } ) ;
                    CreateSelectPopup( MemoriaTextKeys.LostAgreement.header_material , MemoriaTextKeys.LostAgreement.agreement_high_rare , callback ) ;
                }
                else
                {
                    SetState( new MemoriaArosalConnectState( target_base_equip_ , materials_.Where( eq => eq != null ).ToList() ) ) ;
                }
            }
            else
            {
                // 素材が空
                if( ! awake_page_.all_material_set )
                {
                    CreateErrorPopup( "memoria_header_not_enough_material" , "memoria_not_enough_material" ) ;
                    return ;
                }
                
                // 素材に不必要なものが入っている
                var unnecessary_materials = materials_.Where( eq => eq != null && ! eq.can_be_material ).ToList() ;
                if( unnecessary_materials.Any() )
                {
					var text_manager = GameSystem.instance.text_manager ;
					var failed_title = text_manager.GetTextData( "memoria_header_selection_failed" ) ;
					var failed_text = GameSystem.instance.text_manager.GetTextData( "memoria_is_support_or_locked" ).text ;
                    var buf  = string.Empty ;
                    foreach( var material in unnecessary_materials )
                    {
                        // Each name is prefixed with CRLF, so the list starts on a new line after
                        // the fixed text and puts one name per line.
                        buf = buf + "\r\n" + Utility.GetName( material.id ) ;
                    }
                    // The text from "memoria_is_support_or_locked" is used as a format string,
                    // with the name list in its {0}.
                    failed_text = string.Format( failed_text , buf ) ;
                    CreateErrorPopup_FixedText( failed_title.text , failed_text ) ;
                }
            }
        }
    }
}
