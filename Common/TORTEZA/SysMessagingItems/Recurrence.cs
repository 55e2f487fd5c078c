/*
 * Describes how an item repeats. A Recurrence holds start and end dates, a duration, a RecType
 * pattern and one slot for each pattern kind: Daily, Weekly, Monthly, Yearly and Custom. Each slot
 * is a separate object with its own interval, occurrence count and end-date flag. Nothing here
 * ties the chosen RecurrencePattern to the slot that is filled, so callers set both themselves,
 * and no property validates its value. Disposing a Recurrence disposes every non-null slot, and
 * each slot's Dispose only clears its own string fields.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Item Recurrence Pattern.
    /// </summary>
    public class Recurrence : IDisposable
    {

        private bool m_bStartFromEnd;
        private int m_intDuration;
        /// <summary>
        /// This field is public and also backs RecurrencePattern, so a write through either one
        /// changes the same value.
        /// </summary>
        public RecType m_RecurrencePattern;
        private MoveRecurrence m_MoveRecurrence;
        private string m_strRepeatDates;
        private string m_strRecurreneType;
        /// <summary>
        /// Both dates are DateTime structs, so an unset date reads as DateTime.MinValue rather than
        /// null, and nothing checks that the end falls after the start.
        /// </summary>
        private DateTime m_objRecStartDate;
        private DateTime m_objRecEndDate;
        /// <summary>
        /// The five slots start as null; Dispose skips any that are still null, so a Recurrence
        /// with only one pattern filled can still be disposed.
        /// </summary>
        private Daily m_objDaily;
        private Weekly m_objWeekly;
        private Monthly m_objMonthly;
        private Yearly m_objYearly;
        private Custom m_objCustom;

        /// <summary>
        /// Duration is a plain int with no range check; zero or negative values are kept as given.
        /// </summary>
        public int Duration
        {
            get { return m_intDuration; }
            set { m_intDuration = value; }
        }
        /// <summary>
        /// Each pattern property hands out the stored reference itself, so changes made through a
        /// returned Daily, Weekly and so on are seen by this Recurrence.
        /// </summary>
        public Daily DailyRecurrence
        {
            get { return m_objDaily; }
            set { m_objDaily = value; }
        }
        public Weekly WeeklyRecurrence
        {
            get { return m_objWeekly; }
            set { m_objWeekly = value; }
        }
        public Monthly MonthlyRecurrence
        {
            get { return m_objMonthly; }
            set { m_objMonthly = value; }
        }
        public Yearly YearlyRecurrence
        {
            get { return m_objYearly; }
            set { m_objYearly = value; }
        }
        public Custom CustomRecurrence
        {
            get { return m_objCustom; }
            set { m_objCustom = value; }
        }

        /// <summary>
        /// RepeatDates and RecurreneType hold free text; Dispose sets both to null, so reading them
        /// afterwards yields null.
        /// </summary>
        public string RepeatDates
        {
            get { return m_strRepeatDates; }
            set { m_strRepeatDates = value; }
        }
        public string RecurreneType
        {
            get { return m_strRecurreneType; }
            set { m_strRecurreneType = value; }
        }

        public MoveRecurrence MoveRecurrence
        {
            get { return m_MoveRecurrence; }
            set { m_MoveRecurrence = value; }
        }
        public DateTime RecurrenceEndDate
        {
            get { return m_objRecEndDate; }
            set { m_objRecEndDate = value; }
        }

        public bool StartFromEnd
        {
            get { return m_bStartFromEnd; }
            set { m_bStartFromEnd = value; }
        }
        public DateTime RecurrenceStartDate
        {
            get { return m_objRecStartDate; }
            set { m_objRecStartDate = value; }
        }
        /// <summary>
        /// DAILY,WEEKLY,MONTHLY,YEARLY
        /// </summary>
        public RecType RecurrencePattern
        {
            get { return m_RecurrencePattern; }
            set { m_RecurrencePattern = value; }
        }



        #region IDisposable Members

        /// <summary>
        /// Clears the two strings, then disposes each non-null slot but leaves the slot references
        /// in place, so the slots stay reachable with their strings cleared. A second call repeats
        /// the same clearing with no further effect. Dates, duration, pattern and the other value
        /// fields keep their values.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                this.m_strRepeatDates = null;
                this.m_strRecurreneType = null;
                if (this.m_objDaily != null)
                {
                    this.m_objDaily.Dispose();
                }
                if (this.m_objWeekly != null)
                {
                    this.m_objWeekly.Dispose();
                }
                if (this.m_objMonthly != null)
                {
                    this.m_objMonthly.Dispose();
                }
                if (this.m_objYearly != null)
                {
                    this.m_objYearly.Dispose();
                }
                if (this.m_objCustom != null)
                {
                    this.m_objCustom.Dispose();
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Daily Recurrence.
    /// </summary>
    public class Daily : IDisposable
    {

        /// <summary>
        /// Interval and Occurrence are only stored; this class computes no dates from them.
        /// </summary>
        private int m_intInterval;
        private int m_intOccurrence;
        private string m_strRepeatforUnit;
        private bool m_bNoEndDate;
        /// <summary>
        /// EveryWeekDay is a separate flag next to Interval, and this class does not make one
        /// override the other.
        /// </summary>
        private bool m_bEveryWeekDay;

        public int Interval
        {
            get { return m_intInterval; }
            set { m_intInterval = value; }
        }
        public int Occurrence
        {
            get { return m_intOccurrence; }

            set { m_intOccurrence = value; }
        }
        public string RepeatforUnit
        {
            get { return m_strRepeatforUnit; }
            set { m_strRepeatforUnit = value; }
        }
        public bool NoEndDate
        {
            get { return m_bNoEndDate; }
            set { m_bNoEndDate = value; }
        }
        public bool EveryWeekDay
        {
            get { return m_bEveryWeekDay; }
            set { m_bEveryWeekDay = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Only RepeatforUnit is cleared; the numbers and flags keep their values, so a disposed
        /// Daily still reports its interval and occurrence.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                if (this.m_strRepeatforUnit != null)
                {
                    this.m_strRepeatforUnit = null;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Weekly Recurrance.
    /// </summary>
    public class Weekly : IDisposable
    {

        private int m_intInterval;
        private int m_intOccurrence;
        private string m_strRepeatforUnit;
        /// <summary>
        /// WeekDays is a single string, so how several days are encoded in it is left to the code
        /// that sets and reads it.
        /// </summary>
        private string m_strWeekDays;
        private bool m_bNoEndDate;

        public string WeekDays
        {
            get { return m_strWeekDays; }
            set { m_strWeekDays =value; }
        }

        public int Interval
        {
            get { return m_intInterval; }
            set { m_intInterval = value; }
        }
        public int Occurrence 
        {
            get { return m_intOccurrence; }
            set { m_intOccurrence = value; }
        }
        public string RepeatforUnit 
        {
            get { return m_strRepeatforUnit; }
            set { m_strRepeatforUnit = value; }
        }
        public bool NoEndDate
        {
            get{ return m_bNoEndDate;}
            set{ m_bNoEndDate = value;}
        }

        #region IDisposable Members

        /// <summary>
        /// Clears RepeatforUnit and WeekDays; the null checks only skip assigning null to a field
        /// that is already null.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                if (this.m_strRepeatforUnit != null)
                {
                    this.m_strRepeatforUnit = null;
                }
                if (this.m_strWeekDays != null)
                {
                    this.m_strWeekDays = null;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Monthly Recurrance
    /// </summary>
    public class Monthly:IDisposable
    {
        private RecSubType m_enumRecSub;
        private int m_intInterval;
        private int m_intOccurrence;
        private string m_strRepeatforUnit;
        /// <summary>
        /// DayOfMonth and Week_Day are both kept whatever RecSubType says, and nothing here clears
        /// the unused one when RecSubType changes.
        /// </summary>
        private string m_strDayOfMonth;
        private string m_strWeek_Day;
        private bool m_bNoEndDate;

        /// <summary>
        /// Get/Sets Recurance sub (1:Day of month pattern/2:week_day of month pattern)
        /// .
        /// </summary>
        public RecSubType RecSubType
        {
            get { return m_enumRecSub; }
            set { m_enumRecSub = value; }
        }
        public int Interval
        {
            get { return m_intInterval; }
            set { m_intInterval = value; }
        }
        public int Occurrence
        {
            get { return m_intOccurrence; }
            set { m_intOccurrence = value; }
        }
        public string RepeatforUnit
        {
            get { return m_strRepeatforUnit; }
            set { m_strRepeatforUnit = value; }
        }
        public string DayOfMonth 
        {
            get { return m_strDayOfMonth; }
            set { m_strDayOfMonth = value; }
        }
        public string Week_Day
        {
            get { return m_strWeek_Day; }
            set { m_strWeek_Day = value; }
        }
        public bool NoEndDate
        {
            get { return m_bNoEndDate; }
            set { m_bNoEndDate = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Clears the three strings; RecSubType, Interval, Occurrence and NoEndDate survive
        /// disposal.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                if (this.m_strRepeatforUnit != null)
                {
                    this.m_strRepeatforUnit = null;
                }
                if (this.m_strDayOfMonth != null)
                {
                    this.m_strDayOfMonth = null;
                }
                if (this.m_strWeek_Day != null)
                {
                    this.m_strWeek_Day = null;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Year Recurrance.
    /// </summary>
    public class Yearly:IDisposable
    {
        private RecSubType m_enumRecSub;
        private int m_intInterval;
        private int m_intOccurrence;
        private string m_strRepeatforUnit;
        private string m_strDayOfMonth;
        /// <summary>
        /// Month, week and weekday are enums rather than strings, so Dispose leaves them as they
        /// are, while DayOfMonth stays free text as in Monthly.
        /// </summary>
        private Months m_MonthOfYearEnum;
        private Weeks m_WeekEnum;
        private WeekDays m_WeekDaysEnum;
        private bool m_bNoEndDate;

        /// <summary>
        /// Get/Sets Recurance sub (1:Day of month pattern/2:week_day of month pattern)
        /// .
        /// </summary>
        public RecSubType RecSubType
        {
            get { return m_enumRecSub; }
            set { m_enumRecSub = value; }
        }
        public int Interval
        {
            get { return m_intInterval; }
            set { m_intInterval = value; }
        }
        public int Occurrence
        {
            get { return m_intOccurrence; }
            set { m_intOccurrence = value; }
        }
        public string RepeatforUnit
        {
            get { return m_strRepeatforUnit; }
            set { m_strRepeatforUnit = value; }
        }
        public string DayOfMonth
        {
            get { return m_strDayOfMonth; }
            set { m_strDayOfMonth = value; }
        }
        public Months MonthOfYearEnum
        {
            get { return m_MonthOfYearEnum; }
            set { m_MonthOfYearEnum = value; }
        }
        public Weeks WeekEnum
        {
            get { return m_WeekEnum; }
            set { m_WeekEnum = value; }
        }
        public WeekDays WeekDaysEnum
        {
            get { return m_WeekDaysEnum; }
            set { m_WeekDaysEnum = value; }
        }
        public bool NoEndDate
        {
            get { return m_bNoEndDate; }
            set { m_bNoEndDate = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Only RepeatforUnit and DayOfMonth are cleared; the enum and numeric fields keep their
        /// values.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                if (this.m_strRepeatforUnit != null)
                {
                    this.m_strRepeatforUnit = null;
                }
                if (this.m_strDayOfMonth != null)
                {
                    this.m_strDayOfMonth = null;
                }
            }
        }

        #endregion
    }
    /// <summary>
    /// Custom Recurrance
    /// </summary>
    public class Custom:IDisposable
    {
        /// <summary>
        /// Start and end dates are held as two separate strings, and nothing here checks that they
        /// pair up or parse as dates.
        /// </summary>
        private string m_strRepeatStartDates;
        private string m_strRepeatEndDates;
        /// <summary>
        /// This Duration is separate from Recurrence.Duration; setting one does not change the
        /// other.
        /// </summary>
        private int m_intDuration;

        public string RepeatStartDates
        {
            get { return m_strRepeatStartDates; }
            set { m_strRepeatStartDates = value; }
        }
        public string RepeatEndDates
        {
            get { return m_strRepeatEndDates; }
            set { m_strRepeatEndDates = value; }
        }
        public int Duration
        {
            get { return m_intDuration; }
            set { m_intDuration = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Clears both date strings and leaves Duration as it was.
        /// </summary>
        public void Dispose()
        {
            if (this != null)
            {
                if (this.m_strRepeatStartDates != null)
                {
                    this.m_strRepeatStartDates = null;
                }
                if (this.m_strRepeatEndDates != null)
                {
                    this.m_strRepeatEndDates = null;
                }
            }
        }

        #endregion
    }
}
