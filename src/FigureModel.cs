using UnityEngine;

/// <summary>
/// フィギュアのモデル1体: shows one picture of its figure data, the one of the expression set.
/// </summary>
public class FigureModel : MonoBehaviour
{
	private FigureModelData data_ = new FigureModelData();
	private int type_ = (int)FigureModelData.Type.Normal;

	public FigureModelData data
	{
		get { return data_; }
	}

	/// <summary>
	/// The expression shown (a FigureModelData.Type value).
	/// </summary>
	public int type
	{
		get { return type_; }
	}

	/// <summary>
	/// The picture shown now.
	/// </summary>
	public string picture_name
	{
		get { return data_.GetPictureName(type_); }
	}

	/// <summary>
	/// Shown or hidden.
	/// </summary>
	public bool is_active
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	/// <summary>
	/// Takes on a model's data: its name, place and size.
	/// </summary>
	public void Init(FigureModelData model_data)
	{
		data_ = model_data ?? new FigureModelData();
		gameObject.name = data_.name;
		transform.localPosition = data_.position;
		transform.localScale = Vector3.one * (data_.scale > 0f ? data_.scale : 1f);
		setType((int)FigureModelData.Type.Normal);
	}

	/// <summary>
	/// Changes the expression.
	/// </summary>
	public void setType(int type)
	{
		type_ = type;
	}
}
