// Stands in for the SmartBeat crash-reporting plug-in: keeps the breadcrumbs it would send with a report.
using System.Collections.Generic;

namespace SmartBeat
{
	public static class SmartBeat
	{
		static readonly List<string> breadcrumbs_ = new List<string>();

		/// <summary>The breadcrumbs left so far.</summary>
		public static IList<string> breadcrumbs { get { return breadcrumbs_.AsReadOnly(); } }

		public static void leaveBreadcrumb(string breadcrumb)
		{
			breadcrumbs_.Add(breadcrumb);
		}
	}
}
