using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A label whose look comes from style assets: ReflectParam puts param_objects_ on it in order
/// (later ones win), as it does when the label starts.
/// </summary>
public class ExternalizedUILabel : UILabel
{
	public List<UIParameter.LabelParamObjectType> param_objects_ = new List<UIParameter.LabelParamObjectType>();

	void Start()
	{
		ReflectParam();
	}

	public void ReflectParam()
	{
		if (param_objects_ == null) return;
		foreach (UIParameter.LabelParamObjectType param in param_objects_)
		{
			if (param != null) param.Apply(this);
		}
	}
}
