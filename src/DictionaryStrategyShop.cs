/// <summary>
/// 攻略（スピードラン）ショップの商品. price and limit come from the product list when the shop
/// opens; buy_num counts what has been bought on the current run.
/// </summary>
[System.Serializable]
public class DictionaryStrategyShop
{
	public int id;
	public int item_id;
	public string item_name = string.Empty;
	public int num;
	public int price;
	public int limit;
	public int buy_num;

	public DictionaryStrategyShop Clone()
	{
		return (DictionaryStrategyShop)this.MemberwiseClone();
	}
}
