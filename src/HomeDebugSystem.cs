/*
 * Home-screen debug hooks. While enabled, the component registers five flag callbacks with the
 * debug input system and removes them when disabled. Three callbacks start the getAllMemoria,
 * openAllMission and openAllStill requests, and two toggle the FPS and memory displays. Each
 * request runs in a coroutine whose enumerator is stored in a field, so a trigger during a running
 * request is ignored. The field is cleared when the coroutine ends.
 */
using UnityEngine;
using System.Collections;

public class HomeDebugSystem : MonoBehaviour
{
	private IEnumerator getAllMemoriaEnumerator_ = null;
	private IEnumerator openAllMissionEnumerator_ = null;
	private IEnumerator openAllStillEnumerator_ = null;
	private IEnumerator purchaseEnumerator_ = null;

	private GameSystem game_system_ = null;

	private getAllMemoriaAPI getAllMemoriaAPI_ = new getAllMemoriaAPI();
	private getAllInventoryAPI getAllInventoryAPI_ = new getAllInventoryAPI ();
	private openAllMissionAPI openAllMissionAPI_ = new openAllMissionAPI ();
	private openAllStillAPI openAllStillAPI_ = new openAllStillAPI ();

	/// <summary>
	/// Awake runs before OnEnable, so game_system_ is set before the callbacks are registered.
	/// </summary>
	void Awake()
	{
		game_system_	= GameSystem.instance;
	}

	void Start()
	{
	}

	void OnEnable()
	{
		game_system_.debug_input_system.SetCallBackDebugFlag("[1]AllMemoria",AllMemoria);
		game_system_.debug_input_system.SetCallBackDebugFlag("[2]OpenMisson",OpenMisson);
		game_system_.debug_input_system.SetCallBackDebugFlag("[3]OpenStill",OpenStill);
		game_system_.debug_input_system.SetCallBackDebugFlag("[5]FPS_ON",FPS_ON);
		game_system_.debug_input_system.SetCallBackDebugFlag("[6]MEMORY_ON",MEMORY_ON);
	}

	void OnDisable()
	{
		game_system_.debug_input_system.DeleteDebugFlag("[1]AllMemoria");
		game_system_.debug_input_system.DeleteDebugFlag("[2]OpenMisson");
		game_system_.debug_input_system.DeleteDebugFlag("[3]OpenStill");
		game_system_.debug_input_system.DeleteDebugFlag("[5]FPS_ON");
		game_system_.debug_input_system.DeleteDebugFlag("[6]MEMORY_ON");
	}

	public void AllMemoria(bool flag)
	{
		// The flag value is ignored: any trigger starts the request unless one is already running.
		if(getAllMemoriaEnumerator_ == null)
		{
			getAllMemoriaEnumerator_ = getAllMemoriaCoroutine();
			StartCoroutine(getAllMemoriaEnumerator_);
		}
	}

	public void OpenMisson(bool flag)
	{
		if(openAllMissionEnumerator_ == null)
		{
			openAllMissionEnumerator_ = openAllMissionCoroutine();
			StartCoroutine(openAllMissionEnumerator_);
		}
	}
			
	public void OpenStill(bool flag)
	{
		if(openAllStillEnumerator_ == null)
		{
			openAllStillEnumerator_ = openAllStillCoroutine();
			StartCoroutine(openAllStillEnumerator_);
		}
	}

	/// <summary>
	/// Purchase and GameCenter are not among the callbacks that OnEnable registers.
	/// </summary>
	public void Purchase(bool flag)
	{
		if(purchaseEnumerator_ == null)
		{
			purchaseEnumerator_ = purchaseCoroutine();
			StartCoroutine(purchaseEnumerator_);
		}
	}

	public void FPS_ON(bool flag)
	{
		game_system_.FPS_on = flag;
	}

	public void MEMORY_ON(bool flag)
	{
		game_system_.memory_on = flag;
	}

	public void GameCenter(bool flag)
	{
		game_system_.game_center.Authenticate();
		game_system_.game_center.ReportScore(10000);
		game_system_.game_center.ShowLeaderboardUI();
	}

	/// <summary>
	/// Sends the memoria request with the session and friend ids and waits for it. Then it sends
	/// the inventory request and waits again, with the loading indicator shown throughout. The
	/// field is cleared one frame after the indicator ends, and only then can a new run start.
	/// </summary>
	private IEnumerator getAllMemoriaCoroutine()
	{
		DataSystem data_system = game_system_.data_system;

		game_system_.loading.play();
		
		getAllMemoriaAPI_.Init();
		getAllMemoriaAPI_.session_id = data_system.user_param.session_id;
		getAllMemoriaAPI_.friend_id = data_system.user_param.friend_id;
		
		getAllMemoriaAPI_.Request();

		while(true)
		{
			if(getAllMemoriaAPI_.is_end == true)
			{
				break;
			}
			
			yield return null;
		}
		
		getAllInventoryAPI_.Request();
		while(true)
		{
			if(getAllInventoryAPI_.is_end == true)
			{
				break;
			}
			
			yield return null;
		}
		
		game_system_.loading.end();
		
		yield return null;
		
		getAllMemoriaEnumerator_ = null;
	}

	/// <summary>
	/// Sends the mission request with the session id and polls each frame until it ends, showing
	/// the loading indicator meanwhile.
	/// </summary>
	private IEnumerator openAllMissionCoroutine()
	{
		DataSystem data_system = game_system_.data_system;

		game_system_.loading.play();

		openAllMissionAPI_.Init();
		openAllMissionAPI_.session_id = data_system.user_param.session_id;
		
		openAllMissionAPI_.Request();
		
		while(true)
		{	
			if(openAllMissionAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		game_system_.loading.end();
		
		yield return null;

		openAllMissionEnumerator_ = null;
	}

	/// <summary>
	/// Same sequence as the mission request, using the still request.
	/// </summary>
	private IEnumerator openAllStillCoroutine()
	{
		DataSystem data_system = game_system_.data_system;

		game_system_.loading.play();

		openAllStillAPI_.Init();
		openAllStillAPI_.session_id = data_system.user_param.session_id;
		
		openAllStillAPI_.Request();
		
		while(true)
		{	
			if(openAllStillAPI_.is_end)
			{
				break;
			}
			
			yield return null;
		}
		
		game_system_.loading.end();
		
		yield return null;
		
		openAllStillEnumerator_ = null;
	}

	/// <summary>
	/// Waits one frame and clears its field, so Purchase can be triggered again.
	/// </summary>
	private IEnumerator purchaseCoroutine()
	{
		yield return null;
		
		purchaseEnumerator_ = null;
	}
}
