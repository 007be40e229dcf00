/*
 * Links one costume_id to four accesary ids and a still_id as plain ints, with no list, so the
 * number of accesary slots is fixed at four by the field layout.
 */
using UnityEngine;
namespace WebClient.Struct
{
	public class DicCostumeSet : ApiStructBase
	{
		private int m_costume_id;
		/// <summary>
		/// An unset slot reads as 0, the int default; nothing here separates 0 from a real id.
		/// </summary>
		private int m_accesary1_id;
		private int m_accesary2_id;
		private int m_accesary3_id;
		private int m_accesary4_id;
		private int m_still_id;
		public int costume_id
		{
			get {
				return m_costume_id;
			}
			set {
				m_costume_id = value;
			}
		}
		public int accesary1_id
		{
			get {
				return m_accesary1_id;
			}
			set {
				m_accesary1_id = value;
			}
		}
		public int accesary2_id
		{
			get {
				return m_accesary2_id;
			}
			set {
				m_accesary2_id = value;
			}
		}
		public int accesary3_id
		{
			get {
				return m_accesary3_id;
			}
			set {
				m_accesary3_id = value;
			}
		}
		public int accesary4_id
		{
			get {
				return m_accesary4_id;
			}
			set {
				m_accesary4_id = value;
			}
		}
		public int still_id
		{
			get {
				return m_still_id;
			}
			set {
				m_still_id = value;
			}
		}
	}
}
