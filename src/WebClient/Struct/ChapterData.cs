using System.Collections.Generic;

namespace WebClient.Struct
{
	/// <summary>One chapter of a story: title, banner and the sections per difficulty.</summary>
	public class ChapterData : ApiStructBase
	{
		public string title;
		public string banner;
		public List<SectionArray> difficulty;
	}
}
