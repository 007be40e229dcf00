using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フィギュア(ナビキャラクター)1体のデータ
/// One model of a figure file: where it stands and which pictures it shows. A figure file is
/// comma-separated text: a header row of kFIELD_COUNT names, then one row per model
/// (name, root 0 main / 1 sub, x, y, scale, picture prefix); the picture of expression t is the
/// prefix followed by t in two digits.
/// </summary>
[System.Serializable]
public class FigureModelData
{
	/// <summary>
	/// 表情
	/// </summary>
	public enum Type
	{
		/// <summary>通常</summary>
		Normal = 0,
		/// <summary>喜</summary>
		Delight = 1,
		/// <summary>怒</summary>
		Anger = 2,
		/// <summary>哀</summary>
		Sorrow = 3,
		/// <summary>怯え</summary>
		Fright = 4,
	}

	public const int kFIELD_COUNT = 6;

	public string name = string.Empty;
	/// <summary>True to stand under the figure's sub root.</summary>
	public bool sub = false;
	public Vector3 position = Vector3.zero;
	public float scale = 1f;
	public string picture_prefix = string.Empty;

	/// <summary>
	/// The picture shown for an expression.
	/// </summary>
	public string GetPictureName(int type)
	{
		return picture_prefix + type.ToString("D2");
	}

	/// <summary>
	/// Reads the models of a figure file; rows that are short are skipped.
	/// </summary>
	public static List<FigureModelData> Parse(string text)
	{
		List<FigureModelData> list = new List<FigureModelData>();
		if (string.IsNullOrEmpty(text))
		{
			return list;
		}
		string[] lines = text.Replace("\r", string.Empty).Split('\n');
		// The first row names the fields.
		for (int i = 1; i < lines.Length; i++)
		{
			string[] fields = lines[i].Split(',');
			if (fields.Length < kFIELD_COUNT)
			{
				continue;
			}
			FigureModelData data = new FigureModelData();
			data.name = fields[0].Trim();
			data.sub = Utility.intParse(fields[1].Trim()) != 0;
			data.position = new Vector3(Utility.floatParse(fields[2].Trim()), Utility.floatParse(fields[3].Trim()), 0f);
			data.scale = Utility.floatParse(fields[4].Trim());
			data.picture_prefix = fields[5].Trim();
			list.Add(data);
		}
		return list;
	}
}
