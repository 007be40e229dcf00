namespace BattleParam
{
	/// <summary>
	/// 属性耐性
	/// One resistance percentage per Attribute, indexed by the Attribute value.
	/// </summary>
	[System.Serializable]
	public class AttributeResistParameter
	{
		public int[] Attribute_resist = new int[(int)global::Attribute.max_count];

		public AttributeResistParameter Clone()
		{
			AttributeResistParameter work = new AttributeResistParameter();
			work.Attribute_resist = (int[])Attribute_resist.Clone();
			return work;
		}
	}
}
