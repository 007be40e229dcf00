/*
 * Holds a pause entry: an int pause_id with an icon and a state_name as strings. Both strings
 * start as string.Empty, so an unfilled entry reads as empty text rather than null.
 */
using UnityEngine;
using WebClient;
using WebClient.Struct;

namespace WebClient.Struct
{
	public class DicPauseData : ApiStructBase
	{
		private int m_pause_id;
		private string m_icon = string.Empty;
		private string m_state_name = string.Empty;
		
		public int pause_id
		{
			get {
				return m_pause_id;
			}
			set {
				m_pause_id = value;
			}
		}
		public string icon
		{
			get {
				return m_icon;
			}
			set {
				m_icon = value;
			}
		}
		public string state_name
		{
			get {
				return m_state_name;
			}
			set {
				m_state_name = value;
			}
		}
	}
}
