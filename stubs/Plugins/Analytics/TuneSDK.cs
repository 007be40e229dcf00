// Stands in for the Tune (attribution analytics) SDK, namespace TuneSDK: keeps what it would send, sends nothing.
using System.Collections.Generic;

namespace TuneSDK
{
	/// <summary>One purchased item of an event.</summary>
	public class TuneItem
	{
		public string name;
		public double unitPrice;
		public int quantity;

		public TuneItem(string name)
		{
			this.name = name;
		}
	}

	/// <summary>A named event to measure.</summary>
	public class TuneEvent
	{
		public string name;
		public TuneItem[] eventItems;
		public string contentId;
		public double revenue;
		public string currencyCode;

		public TuneEvent(string name)
		{
			this.name = name;
		}
	}

	/// <summary>The SDK: remembers its settings and the sessions and events it was given.</summary>
	public static class Tune
	{
		static readonly List<TuneEvent> events_ = new List<TuneEvent>();

		public static string AdvertiserId { get; private set; }
		public static string ConversionKey { get; private set; }
		public static bool IapEventMeasurement { get; private set; }
		public static int SessionCount { get; private set; }

		/// <summary>The events measured so far, oldest first.</summary>
		public static IList<TuneEvent> MeasuredEvents { get { return events_.AsReadOnly(); } }

		public static void Init(string advertiser_id, string conversion_key)
		{
			AdvertiserId = advertiser_id;
			ConversionKey = conversion_key;
		}

		public static void AutomateIapEventMeasurement(bool automate)
		{
			IapEventMeasurement = automate;
		}

		public static void MeasureSession()
		{
			SessionCount++;
		}

		public static void MeasureEvent(TuneEvent tune_event)
		{
			if (tune_event != null) events_.Add(tune_event);
		}
	}
}
