using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Calendar item.
	/// </summary>
	[Serializable()]
	public class AppointmentItem : GenericMessageItem
	{
		public AppointmentID Appointment_ID { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public int Duration { get; set; }
		public DateTime ClipStart { get; set; }
		public DateTime ClipEnd { get; set; }
		public bool IsRecurring { get; set; }
		/// <summary>
		/// Recurrence blob (PidLidAppointmentRecur) as a hex string
		/// </summary>
		public string RecurrenceState { get; set; }
		public int RecurrenceType { get; set; }
		public Recurrence RecurrenceObject { get; set; }
		public string TimeZone { get; set; }
		public string StartTimeZone { get; set; }
		public string EndTimeZone { get; set; }
		public string StartTimeZoneOffset { get; set; }
		public string EndTimeZoneOffset { get; set; }
		/// <summary>
		/// Path of the .ics file made for the item
		/// </summary>
		public string ICSPath { get; set; }
	}
}
