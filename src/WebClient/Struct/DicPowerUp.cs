/*
 * Pairs a master_id with a num count, the same two fields as DicEvolutionCost but as a separate
 * type.
 */
using UnityEngine;
namespace WebClient.Struct
{
	public class DicPowerUp : ApiStructBase
	{
		private int m_master_id;
		private int m_num;
		public int master_id
		{
			get {
				return m_master_id;
			}
			set {
				m_master_id = value;
			}
		}
		public int num
		{
			get {
				return m_num;
			}
			set {
				m_num = value;
			}
		}
	}
}
