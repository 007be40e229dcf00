/*
 * Holds one banner as two string fields: a name and a jump scene.
 */
namespace WebClient.Struct
{
	/// <summary>One home banner.</summary>
	public class BannerInfo : ApiStructBase
	{
		public string banner_name;
		public string jump_scene;
	}
}
