namespace WebClient.MasterData
{
	/// <summary>
	/// Codes of the master data the server uses in records.
	/// </summary>
	public static class MasterUtil
	{
		/// <summary>
		/// EquipData.status of a memoria (costume or weapon), as the icons and lists read it.
		/// </summary>
		public enum EquipStatus
		{
			/// <summary>Locked.</summary>
			LOCK = 2,
			/// <summary>Newly obtained (the older way of marking a new memoria).</summary>
			NEW = 3,
			/// <summary>Favourite.</summary>
			FAVORITE = 4,
			/// <summary>Favourite and locked.</summary>
			FAVORITE_LOCK = 5,
			/// <summary>Obtained for the first time.</summary>
			FIRST_GET = 7,
		}
	}
}
