/*
 * Adds a task's work, dates, completion, reminder and recurrence fields to the shared message
 * fields, with Task_ID locating it. Every property is an independent auto-property that does no
 * checking.
 */
using System;
namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Task item.
	/// </summary>
	[Serializable()]
	public class TaskItem : GenericMessageItem
	{
		public TaskID Task_ID { get; set; }
		public int ActualWork { get; set; }
		public int TotalWork { get; set; }
		public string BillingInformation { get; set; }
		public string Companies { get; set; }
		public string Mileage { get; set; }
		public string Owner { get; set; }
		public bool Complete { get; set; }
		public DateTime DateCompleted { get; set; }
		public DateTime DueDate { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public DateTime CommonStart { get; set; }
		public DateTime CommonEnd { get; set; }
		public int PercentComplete { get; set; }
		public Status Status { get; set; }
		public bool TaskAccepted { get; set; }
		public bool TeamTask { get; set; }
		public int ReminderMinutesBeforeStart { get; set; }
		public DateTime ReminderTime { get; set; }
		/// <summary>
		/// IsRecurring, RecurrenceState, RecurrenceType and ObjectRecurrence are set separately;
		/// nothing here keeps them consistent with each other.
		/// </summary>
		public bool IsRecurring { get; set; }
		public string RecurrenceState { get; set; }
		public int RecurrenceType { get; set; }
		public Recurrence ObjectRecurrence { get; set; }
	}
}
