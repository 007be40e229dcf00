using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フィギュア(メニューのナビキャラクター)の管理
/// Loads a figure file (see FigureModelData) and stands one FigureModel per row under rootMain or
/// rootSub. A new load replaces the models of the last one.
/// </summary>
public class FigureCtrl : MonoBehaviour
{
	/// <summary>Where the main models stand.</summary>
	public GameObject rootMain;
	/// <summary>Where the sub models stand.</summary>
	public GameObject rootSub;

	/// <summary>
	/// The models of the file loaded last.
	/// </summary>
	public List<FigureModel> figure_model_list = new List<FigureModel>();

	private bool is_load_ = false;
	private IEnumerator load_co_;

	/// <summary>
	/// True once the last load has finished.
	/// </summary>
	public bool is_load
	{
		get { return is_load_; }
	}

	/// <summary>
	/// Loads the figure file name (".txt") from the data folder path.
	/// </summary>
	public void load(string path, string name)
	{
		if (load_co_ != null)
		{
			StopCoroutine(load_co_);
		}
		is_load_ = false;
		load_co_ = LoadCoroutine(path, name);
		StartCoroutine(load_co_);
	}

	private IEnumerator LoadCoroutine(string path, string name)
	{
		string text = string.Empty;
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
		data.path = path;
		data.name = name + ".txt";
		data.is_platform = false;
		data.callback = (AssetsDataLoad.AssetsData in_data) => { text = in_data.text; };
		StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
		while (!data.is_end)
		{
			yield return null;
		}

		Clear();
		foreach (FigureModelData model_data in FigureModelData.Parse(text))
		{
			GameObject model_object = new GameObject(model_data.name);
			GameObject parent = model_data.sub ? rootSub : rootMain;
			model_object.transform.SetParent(parent != null ? parent.transform : transform, false);
			FigureModel model = model_object.AddComponent<FigureModel>();
			model.Init(model_data);
			figure_model_list.Add(model);
		}

		load_co_ = null;
		is_load_ = true;
	}

	/// <summary>
	/// Removes the models of the last load.
	/// </summary>
	public void Clear()
	{
		foreach (FigureModel model in figure_model_list)
		{
			if (model != null)
			{
				Destroy(model.gameObject);
			}
		}
		figure_model_list.Clear();
	}

	void OnDestroy()
	{
		Clear();
	}
}
