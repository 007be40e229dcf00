namespace BattleParam
{
	/// <summary>
	/// 装備(メモリア)のパラメーター
	/// Stats of one piece of equipment, of a symbol bonus or of the arena bonus, with the name the
	/// status windows show.
	/// </summary>
	[System.Serializable]
	public class EquipmentParam : ParamBase
	{
		public EquipmentParam() { }

		public EquipmentParam(EquipmentParam in_data) : base(in_data)
		{
			this.name_ = in_data.name_;
		}

		public override object Clone()
		{
			return new EquipmentParam(this);
		}

		public string name_ = string.Empty;
	}
}
