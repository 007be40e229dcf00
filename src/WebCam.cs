using UnityEngine;

public class WebCam : MonoBehaviour {

	WebCamTexture webcamTexture;
	[SerializeField]
	private UITexture	ui_texture_;
	public int camWidth = 800;//表示させたい横
	public int camHeight = 1280;//表示させたい縦

	/// <summary>
	/// カメラを起動して表示する
	/// </summary>
	void Start() {
		WebCamDevice[] devices = WebCamTexture.devices;//デバイスの取得
		// With no camera, webcamTexture stays null.
		if (devices.Length >= 1)
		{
			//カメラの傾き取得
			Vector3 myamera_euler3 = transform.localRotation.eulerAngles;

			//カメラ開始
			webcamTexture = new WebCamTexture(camWidth, camHeight);//表示サイズ

			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				//カメラの傾き
				transform.localRotation = Quaternion.Euler(myamera_euler3.x, myamera_euler3.y, myamera_euler3.z);
			}
			webcamTexture.Play();
			ui_texture_.mainTexture = webcamTexture;//表示
		}
		else
		{
			Debug.Log("Webカメラが検出できませんでした");
			return;
		}
	}

	/// <summary>
	/// カメラ終了
	/// </summary>
	public void EndCam()
	{
		if (webcamTexture != null) webcamTexture.Stop();
	}
}
