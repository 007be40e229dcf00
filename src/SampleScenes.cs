using UnityEngine;

/// <summary>
/// Sprite button that reports its stored id to subscribers when clicked.
/// </summary>
public class SampleScenes : MonoBehaviour
{

	//ボタンのスプライト
	public UISprite sprite;

	/// <summary>
	/// ボタンの引数
	/// </summary>
	private int id;

	public event System.Action<int> callBack;

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// ボタンの引数設定
	/// </summary>
	public void Setid(int i)
	{
		// This is the value passed to callBack on click; it stays 0 until set.
		id = i;
	}

	/// <summary>
	/// ボタンのスプライト設定
	/// </summary>
	public void SetSprite(string str)
	{
		sprite.spriteName = str;
	}

	/// <summary>
	/// ボタンのスプライト取得
	/// </summary>
	public string GetSprite()
	{
		return sprite.spriteName;
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// ボタン
	/// </summary>
	public void OnClick()
	{
		// With no subscriber the click does nothing.
		callBack?.Invoke(id);
	}
}
