/*
 * Builds scan flags, filters items by date, writes ICS files for appointments, and decodes
 * hex-encoded recurrence state for appointments and tasks into Daily, Weekly, Monthly or Yearly
 * objects. setRecuurence picks recCalender or recTask by the item's runtime type name. Each of
 * these turns the hex text into bytes, chooses a pattern from RecurrenceType and hands the bytes
 * to a per-pattern parser that reads fields at fixed offsets with BitConverter. Small mappers turn
 * integers into WeekDays, Weeks and Months values, and a bit-to-char routine turns a day mask into
 * a semicolon list of bit positions. Every method except GetScanObject and the empty constructor
 * catches its own exceptions, so a malformed item can be left partly filled instead of stopping
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using Logger;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.ICSWriter;



namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Flags that say which item kinds a scan should visit; all start false and are set by
    /// GetScanObject, and the Serializable attribute lets instances be serialized as a whole.
    /// </summary>
    [Serializable()]
    public class scanObject
    {
        public bool m_bMail = false;
        public bool m_bCalendar = false;
        public bool m_bContact = false;
        public bool m_bTask = false;
        public bool m_bJournal = false;
        public bool m_bNote = false;
        public bool m_bDistList = false;
    }

    public class SysReader2CommanMethods
    {
        /// <summary>
        /// Passed as the source name to LogError so log entries show which class raised them.
        /// </summary>
        private string CLASS_NAME = "SysReader2CommanMethods";
        /// <summary>
        /// Static, so every instance of this class logs through the same ExceptionLogger, built
        /// once with an empty string argument.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");


        public SysReader2CommanMethods()
        {
        }

        #region --->ICS creation block
        /// <summary>
        /// When we export Calendar item then this method create a ICS file from Outlook Calendar object.
        /// </summary>
        /// <param name="p_oCalendar">Out look Calendar object from which we need to create ICS file.</param>
        /// <param name="p_sFolderPath">Path where we have to create ICS file.</param>
        public void CreateIcsFile(ref AppointmentItem p_oCalendar, string p_sFolderPath)
        {
            // Holds the value returned by the ICS writer until it is copied onto the appointment.
            string f_sIcsFile = null;
            try
            {

                // The folder is created when missing so the writer has somewhere to put its
                // output; CreateDirectory also creates any missing parent folders.
                if (!System.IO.Directory.Exists(p_sFolderPath))
                {
                    System.IO.Directory.CreateDirectory(p_sFolderPath);
                }

                // ConvertToICS is built from the appointment and CreateICSText is given the
                // folder; its return value becomes the item's ICSPath, so callers read the output
                // location from the item itself.
                ConvertToICS oICS = new ConvertToICS(p_oCalendar);
                f_sIcsFile = oICS.CreateICSText(p_sFolderPath);

                // If anything above throws, including directory creation, the empty catch swallows
                // it and ICSPath keeps whatever value it had before the call.
                p_oCalendar.ICSPath = f_sIcsFile;

                f_sIcsFile = null;

            }
            catch (Exception )
            {
            }
        }




        #endregion

        #region --->Outlook Checkitem block
        /// <summary>
        /// Genrate a scanObject object to scan outlook or lotus information
        /// </summary>
        /// <param name="p_oChkItemType">Checkitem object</param>
        /// <param name="p_scanObj">In - out scanobject object</param>
        public void GetScanObject(CheckItemType p_oChkItemType, ref scanObject p_scanObj)
        {
            // The ref argument is always replaced by a fresh object, so any object the caller
            // passed in is discarded; with a null CheckItemType only m_bMail ends up true.
            p_scanObj = new scanObject();

            //If no item selected then scan by default mail object
            if (p_oChkItemType != null)
            {
                // bChkAll overrides the individual flags: when it is set, all seven kinds are
                // scanned whatever the other checkboxes say.
                if (p_oChkItemType.bChkAll)
                {
                    p_scanObj.m_bMail = true;
                    p_scanObj.m_bCalendar = true;
                    p_scanObj.m_bContact = true;
                    p_scanObj.m_bTask = true;
                    p_scanObj.m_bJournal = true;
                    p_scanObj.m_bNote = true;
                    p_scanObj.m_bDistList = true;
                }
                else
                {
                    // Each checkbox maps one-to-one onto a field, and unchecked kinds stay false
                    // from the constructor; for example bCkhMail and bCkhTask set gives m_bMail
                    // and m_bTask true and the other five false.
                    if (p_oChkItemType.bCkhMail)
                        p_scanObj.m_bMail = true;
                    if (p_oChkItemType.bCkhCalendar)
                        p_scanObj.m_bCalendar = true;
                    if (p_oChkItemType.bCkhContact)
                        p_scanObj.m_bContact = true;
                    if (p_oChkItemType.bCkhJournal)
                        p_scanObj.m_bJournal = true;
                    if (p_oChkItemType.bCkhNote)
                        p_scanObj.m_bNote = true;
                    if (p_oChkItemType.bCkhTask)
                        p_scanObj.m_bTask = true;
                    if (p_oChkItemType.bCkhDistList)
                        p_scanObj.m_bDistList = true;
                }
            }
            else
            {
                p_scanObj.m_bMail = true;
            }
        }
        #endregion
        #region --->Apply filter on folder
        /// <summary>
        /// This function is used to apply filter on items of PST
        /// </summary>
        /// <param name="p_bRetVal">boolean type in-out value</param>
        /// <param name="p_objGetParams">get parameter object</param>
        /// <param name="p_obj">item to check</param>
        /// <param name="p_objMailItemType">type of the item</param>
        public void applyFilter(ref bool p_bRetVal, GetParams p_objGetParams, object p_obj, MailItemType p_objMailItemType)
        {
            // Starts as default(DateTime), which equals DateTime.MinValue; if neither date on the
            // item is usable it stays so, and because the lower bound is known not to be MinValue
            // by then, the range test fails and the item is rejected.
            DateTime m_currentDate = new DateTime();
            try
            {
                // Only Note, Appointment and Task are handled; for any other item type p_bRetVal
                // keeps the value the caller put in it.
                switch (p_objMailItemType)
                {
                    case MailItemType.Note:
                        {
                            // A Note is cast to Mail; a failed cast or a null filter throws, which
                            // the catch at the end logs, leaving p_bRetVal unchanged.
                            Mail m_objMail = (Mail)p_obj;
                            // An unset bound on either side turns the filter off for this kind, so
                            // every item is accepted before its dates are looked at.
                            if (p_objGetParams.ObjectFilter.ObjDateMailFrom == DateTime.MinValue || p_objGetParams.ObjectFilter.ObjDateMailTo == DateTime.MinValue)
                            {
                                p_bRetVal = true;
                                return;
                            }
                            // The received date is preferred, and both MinValue and the 4500 date
                            // are treated as no date; only then is SentOn tried, under the same
                            // two exclusions.
                            if (m_objMail.ReceivedDateTime != DateTime.MinValue && m_objMail.ReceivedDateTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objMail.ReceivedDateTime;
                            }
                            else if (m_objMail.SentOn != DateTime.MinValue && m_objMail.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objMail.SentOn;
                            }
                            m_objMail = null;
                            // Both bounds are inclusive and compared with their time part; with
                            // From 1 Jan 00:00 and To 31 Jan 00:00, an item received 31 Jan 00:00
                            // passes but one received 31 Jan 10:00 fails.
                            if (p_objGetParams.ObjectFilter.ObjDateMailFrom <= m_currentDate && m_currentDate <= p_objGetParams.ObjectFilter.ObjDateMailTo)
                            {
                                p_bRetVal = true;
                            }
                            else
                            {
                                p_bRetVal = false;
                            }
                        }
                        break;
                    case MailItemType.Appointment:
                        {
                            // Appointments follow the same steps as notes but use the ObjDateCal
                            // bounds and the item's ReceivedTime and SentOn.
                            AppointmentItem m_objCalendaItem = (AppointmentItem)p_obj;
                            if (p_objGetParams.ObjectFilter.ObjDateCalFrom == DateTime.MinValue || p_objGetParams.ObjectFilter.ObjDateCalTo == DateTime.MinValue)
                            {
                                p_bRetVal = true;
                                return;
                            }
                            if (m_objCalendaItem.ReceivedTime != DateTime.MinValue && m_objCalendaItem.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objCalendaItem.ReceivedTime;
                            }
                            else if (m_objCalendaItem.SentOn != DateTime.MinValue && m_objCalendaItem.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objCalendaItem.SentOn;
                            }
                            m_objCalendaItem = null;
                            if (p_objGetParams.ObjectFilter.ObjDateCalFrom <= m_currentDate && m_currentDate <= p_objGetParams.ObjectFilter.ObjDateCalTo)
                            {
                                p_bRetVal = true;
                            }
                            else
                            {
                                p_bRetVal = false;
                            }
                        }
                        break;
                    case MailItemType.Task:
                        {
                            // Tasks repeat the same fallback and inclusive range test against the
                            // ObjDateTask bounds.
                            TaskItem m_objTaskItem = (TaskItem)p_obj;
                            if (p_objGetParams.ObjectFilter.ObjDateTaskFrom == DateTime.MinValue || p_objGetParams.ObjectFilter.ObjDateTaskTo == DateTime.MinValue)
                            {
                                p_bRetVal = true;
                                return;
                            }
                            if (m_objTaskItem.ReceivedTime != DateTime.MinValue && m_objTaskItem.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objTaskItem.ReceivedTime;
                            }
                            else if (m_objTaskItem.SentOn != DateTime.MinValue && m_objTaskItem.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM"))
                            {
                                m_currentDate = m_objTaskItem.SentOn;
                            }
                            m_objTaskItem = null;
                            if (p_objGetParams.ObjectFilter.ObjDateTaskFrom <= m_currentDate && m_currentDate <= p_objGetParams.ObjectFilter.ObjDateTaskTo)
                            {
                                 p_bRetVal = true;
                            }
                            else
                            {
                                p_bRetVal = false;
                            }

                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged under this method's name and p_bRetVal is left as it was
                // before the failing step.
                m_objLogFile.LogError(CLASS_NAME, "applyFilter", ex);

            }
        }
        #endregion
        #region --->Set TimeZone & recurrence for MAPI
        /// <summary>
        /// this function is used to set the values of Properties StartTimeZone,EndTimeZone
        /// StartTimeZoneOffset and EndTimeZoneOffSet based on the value of Property TimeZone of appointment
        /// </summary>
        /// <param name="p_oCalendar">In/Out Argument Appointment Property</param>
        public void setTimeZone(ref AppointmentItem p_oCalendar)
        {
            // Stays -1 when the zone text has no closing parenthesis, which skips the abbreviation
            // step.
            int f_iIndex;
            string f_sTimeZone = null;
            string f_sAbv = null;
            string f_sTimeOffset = null;
            try
            {
                // An empty or null TimeZone leaves all four zone properties untouched.
                if (!String.IsNullOrEmpty(p_oCalendar.TimeZone))
                {
                    try
                    {
                        f_iIndex = -1;
                        // The original text is kept here because TimeZone is overwritten below,
                        // and the offset must still be cut from the unmodified string.
                        f_sTimeZone = p_oCalendar.TimeZone;
                        //get time zone abbreviation
                        if (f_sTimeZone.Contains(")"))
                        {
                            // IndexOf finds the first closing parenthesis, so everything after it,
                            // leading space included, becomes the abbreviation.
                            f_iIndex = f_sTimeZone.IndexOf(")");
                        }
                        if (f_iIndex != -1)
                        {
                            // Example: "(GMT+05:30) Chennai" gives " Chennai" here, assigned to
                            // TimeZone, StartTimeZone and EndTimeZone alike.
                            f_sAbv = f_sTimeZone.Substring((f_iIndex + 1));
                            p_oCalendar.TimeZone = f_sAbv;
                            p_oCalendar.StartTimeZone = f_sAbv;
                            p_oCalendar.EndTimeZone = f_sAbv;
                        }
                        //get time zone offset
                        f_sTimeOffset = f_sTimeZone.Substring(4, 6);
                        // The six characters from index 4 of the original text are taken as the
                        // offset; for "(GMT+05:30) Chennai" that is "+05:30", which becomes
                        // "+0530" once the colon is removed. Text shorter than ten characters
                        // makes Substring throw after the abbreviation has been set, so the
                        // offsets stay unchanged.
                        if (f_sTimeOffset.Contains(":"))
                        {
                            f_sTimeOffset = f_sTimeOffset.Replace(":", "");
                        }
                        p_oCalendar.StartTimeZoneOffset = f_sTimeOffset;
                        p_oCalendar.EndTimeZoneOffset = f_sTimeOffset;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Cleared whether parsing succeeded or the inner catch swallowed an error.
                        f_sAbv = null;
                        f_sTimeZone = null;
                        f_sTimeOffset = null;
                    }

                }
            }
            catch (Exception )
            {

            }
        }
        /// <summary>
        /// this function is used to set the recurrence value of Appoiontment(Calendar Item)
        /// or Task based on the value of the tag PR_RECURRING_STATE_PatMsg99606
        /// </summary>
        /// <param name="p_oGeneric">input-output arg Appointment Item</param>
        public void setRecuurence(GenericMessageItem p_oGeneric)
        {
            try
            {
                // Matching is on the lower-cased full runtime type name, so only these two exact
                // types are handled; a derived type or any other item passes through with no
                // change.
                switch (p_oGeneric.GetType().ToString().ToLower())
                {
                    case "torteza.sysmessagingitems.appointmentitem":
                        recCalender(p_oGeneric);
                        break;
                    case "torteza.sysmessagingitems.taskitem":
                        recTask(p_oGeneric);
                        break;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "setRecuurence", ex);
            }

        }
        #region -->recurrence helper methods
        /// <summary>
        /// this function parse the value of tag RecurState , Tag is parsed as per described by Microsoft
        /// add set these value to Task Object
        /// </summary>
        /// <param name="p_oGeneric">pointer to Task Item Object</param>
        private void recTask(GenericMessageItem p_oGeneric)
        {
            // A fresh Recurrence is built for each call and only attached to the task when the
            // type is 1 to 4.
            Recurrence f_oRecurrencePattern = null;
            byte[] f_dRecurState = null;
            TaskItem f_oTaskItem = null;
            try
            {
                f_oRecurrencePattern = new Recurrence();
                f_oTaskItem = (TaskItem)p_oGeneric;
                // An empty RecurrenceState leaves the byte array null; setTaskRecType and the
                // pattern parsers then fail inside their own catch blocks instead of reaching the
                // logger.
                if (!String.IsNullOrEmpty(f_oTaskItem.RecurrenceState))
                {
                    // SoapHexBinary.Parse turns the hex text into raw bytes; text that is not
                    // valid hex throws and is logged by the catch below.
                    f_dRecurState = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(f_oTaskItem.RecurrenceState).Value;
                }
                // This must run before the switch because, for tasks, RecurrenceType is read from
                // the bytes rather than taken from the item.
                setTaskRecType(f_dRecurState, ref f_oTaskItem);
                f_oRecurrencePattern.RecurreneType = f_oTaskItem.RecurrenceType.ToString();
                // Values 1 to 4 select daily, weekly, monthly and yearly; any other value leaves
                // ObjectRecurrence as it was.
                switch (f_oTaskItem.RecurrenceType)
                {
                    case 1:
                        f_oRecurrencePattern.RecurrencePattern = RecType.Daily;
                        Daily f_oDaily= new Daily();
                        setDailyRec(f_dRecurState, ref f_oDaily);
                        f_dRecurState = null;
                        f_oRecurrencePattern.DailyRecurrence = f_oDaily;
                        f_oTaskItem.ObjectRecurrence = f_oRecurrencePattern;
                        break;
                    case 2:
                        f_oRecurrencePattern.RecurrencePattern = RecType.Weekly;
                        Weekly f_oWeekly =new   Weekly();
                        setWeeklyRec(f_dRecurState, ref f_oWeekly);
                        f_dRecurState = null;
                        f_oRecurrencePattern.WeeklyRecurrence = f_oWeekly;
                        f_oTaskItem.ObjectRecurrence = f_oRecurrencePattern;

                        break;
                    case 3:
                        f_oRecurrencePattern.RecurrencePattern = RecType.Monthly;
                        Monthly f_oMonthly= new Monthly();
                        setMonthlyRec(f_dRecurState, ref f_oMonthly);
                        f_oRecurrencePattern.MonthlyRecurrence = f_oMonthly;
                        f_oTaskItem.ObjectRecurrence = f_oRecurrencePattern;
                        break;
                    case 4:
                        f_oRecurrencePattern.RecurrencePattern = RecType.Yearly;
                        Yearly f_oYearly= new Yearly();
                        // Tasks pass MinValue as both clip dates; MinValue is not the 4500 date,
                        // so setYearlyRec derives the month from "1/1/0001" and sets January.
                        setYearlyRec(f_dRecurState, ref f_oYearly, DateTime.MinValue, DateTime.MinValue);
                        f_oRecurrencePattern.YearlyRecurrence = f_oYearly;
                        f_oTaskItem.ObjectRecurrence = f_oRecurrencePattern;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "recTask", ex);
            }
            finally
            {
                // The updates already sit on the caller's object because f_oTaskItem refers to the
                // same instance as p_oGeneric.
                p_oGeneric = f_oTaskItem;
                f_oRecurrencePattern = null;
                f_dRecurState = null;
                f_oTaskItem = null;
            }
        }
        /// <summary>
        /// this function used to parse RecurrenceType of Tasks .
        /// </summary>
        /// <param name="p_oData">Tag value of PR_RECURRING_STATE_PatMsg99606</param>
        /// <param name="f_oTaskItem">Task Object in which recurrence type is to be set </param>
        private void setTaskRecType(byte[] p_oData, ref TaskItem f_oTaskItem)
        {
            // Only the last of the four reads is kept; the first three merely move the offset past
            // three 16-bit values.
            string f_sReturnValue = null;
            int f_iRecPattern = 0;
            short f_dv;
            short f_dPDD;
            short f_dPTD;
            try
            {

                // The data must hold at least 8 bytes; a null or shorter array throws, the catch
                // swallows it and RecurrenceType stays unchanged.
                f_dv = BitConverter.ToInt16(p_oData, f_iRecPattern);
                f_sReturnValue = f_dv.ToString();
                f_iRecPattern = f_iRecPattern + 2;

                f_dPDD = BitConverter.ToInt16(p_oData, f_iRecPattern);
                f_sReturnValue = f_dPDD.ToString();
                f_iRecPattern = f_iRecPattern + 2;
                f_dPTD = BitConverter.ToInt16(p_oData, f_iRecPattern);
                f_sReturnValue = f_dPTD.ToString();
                f_iRecPattern = f_iRecPattern + 2;

                // The 16-bit value at byte offset 6 becomes the task's RecurrenceType; for example
                // bytes 02 00 there on a little-endian machine give 2, which recTask treats as
                // weekly.
                f_sReturnValue = BitConverter.ToInt16(p_oData, f_iRecPattern).ToString();
                f_oTaskItem.RecurrenceType = Convert.ToInt32(f_sReturnValue);
            }
            catch (Exception )
            {
            }
            f_sReturnValue = null;
        }
        /// <summary>
        /// this function parse the value of tag RecurState , Tag is parsed as per described by Microsoft
        /// add set these value to Appointmnet Object(Calendat Item)
        /// </summary>
        /// <param name="p_oGeneric">pointer to Appointment Item Object</param>
        private void recCalender(GenericMessageItem p_oGeneric)
        {
            // Unlike recTask, this method relies on RecurrenceType already being set on the
            // appointment before it is called.
            Recurrence f_oRecurrencePattern = null;
            byte[] f_dRecurState = null;
            AppointmentItem f_oCalendar = null;

            try
            {

                f_oRecurrencePattern = new Recurrence();
                f_oCalendar = (AppointmentItem)p_oGeneric;
                // Duration and the type text are copied first, so they are on the pattern even if
                // later parsing fails, though the pattern is only attached to the item inside the
                // switch.
                f_oRecurrencePattern.Duration = f_oCalendar.Duration;
                f_oRecurrencePattern.RecurreneType = f_oCalendar.RecurrenceType.ToString();
                // ClipStart becomes the recurrence start unless it is the 4500 date or MinValue.
                if (f_oCalendar.ClipStart != DateTime.Parse("1/1/4500 12:00:00 AM") && f_oCalendar.ClipStart != DateTime.MinValue)
                {
                    f_oRecurrencePattern.RecurrenceStartDate = f_oCalendar.ClipStart;
                }
                // ClipEnd becomes the recurrence end unless it is the 4500 date, with the second
                // test checking ClipStart against MinValue as written.
                if (f_oCalendar.ClipEnd != DateTime.Parse("1/1/4500 12:00:00 AM") && f_oCalendar.ClipStart != DateTime.MinValue)
                {
                    f_oRecurrencePattern.RecurrenceEndDate = f_oCalendar.ClipEnd;
                }
                if (!String.IsNullOrEmpty(f_oCalendar.RecurrenceState))
                {
                    // Hex text to bytes, as in recTask; invalid hex throws and is logged with this
                    // method's name.
                    f_dRecurState = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(f_oCalendar.RecurrenceState).Value;
                }
                f_oRecurrencePattern.RecurreneType = f_oCalendar.RecurrenceType.ToString();
                //If parsed recurence type is 0(Not recurence)t hen don't go into the loop.
                if (f_oCalendar.RecurrenceType > 0)
                {
                    switch (f_oCalendar.RecurrenceType)
                    {
                        case 1:
                            f_oRecurrencePattern.RecurrencePattern = RecType.Daily;
                            Daily f_oDaily= new Daily();
                            setDailyRec(f_dRecurState, ref f_oDaily);
                            f_dRecurState = null;
                            f_oRecurrencePattern.DailyRecurrence = f_oDaily;
                            f_oCalendar.RecurrenceObject = f_oRecurrencePattern;
                            break;
                        case 2:
                            f_oRecurrencePattern.RecurrencePattern = RecType.Weekly;
                            Weekly f_oWeekly= new Weekly();
                            setWeeklyRec(f_dRecurState, ref f_oWeekly);
                            f_dRecurState = null;
                            f_oRecurrencePattern.WeeklyRecurrence = f_oWeekly;
                            f_oCalendar.RecurrenceObject = f_oRecurrencePattern;
                            break;
                        case 3:
                            f_oRecurrencePattern.RecurrencePattern = RecType.Monthly;
                            Monthly f_oMonthly= new Monthly();
                            setMonthlyRec(f_dRecurState, ref f_oMonthly);
                            f_oRecurrencePattern.MonthlyRecurrence = f_oMonthly;
                            f_oCalendar.RecurrenceObject = f_oRecurrencePattern;
                            break;
                        case 4:
                            f_oRecurrencePattern.RecurrencePattern = RecType.Yearly;
                            Yearly f_oYearly = new Yearly();
                            // Yearly parsing alone receives the clip dates, because it takes the
                            // month of the year from ClipStart.
                            setYearlyRec(f_dRecurState, ref f_oYearly, f_oCalendar.ClipStart, f_oCalendar.ClipEnd);
                            f_oRecurrencePattern.YearlyRecurrence = f_oYearly;
                            f_oCalendar.RecurrenceObject = f_oRecurrencePattern;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "recCalender", ex);
            }
            finally
            {
                // As in recTask, changes reach the caller through the shared instance.
                p_oGeneric = f_oCalendar;
                f_oRecurrencePattern = null;
                f_dRecurState = null;
                f_oCalendar = null;
            }

        }
        /// <summary>
        /// this function assign the value of property WeekDaysEnum based on the value of 
        /// RecurState
        /// </summary>
        /// <param name="p_iDay">int value</param>
        /// <param name="p_oDay">day value to set</param>
        private void setDayValue(int p_iDay, ref WeekDays p_oDay)
        {
            // Maps one-bit masks to single days (1 Sunday through 64 Saturday) and three combined
            // masks: 62 is 2+4+8+16+32 (Monday to Friday), 65 is 1+64, and 127 sets all seven
            // bits.
            try
            {
                // Any other mask, such as 3 for Sunday and Monday together, matches no case and
                // leaves p_oDay with the value it came in with.
                switch (p_iDay)
                {
                    case 1:
                        p_oDay = WeekDays.Sunday;
                        break;
                    case 2:
                        p_oDay = WeekDays.Monday;
                        break;
                    case 4:
                        p_oDay = WeekDays.Tuesday;
                        break;
                    case 8:
                        p_oDay = WeekDays.Wednesday;
                        break;
                    case 16:
                        p_oDay = WeekDays.Thursday;
                        break;
                    case 32:
                        p_oDay = WeekDays.Friday;
                        break;
                    case 64:
                        p_oDay = WeekDays.Saturday;
                        break;
                    case 62:
                        p_oDay = WeekDays.Weekday;
                        break;
                    case 65:
                        p_oDay = WeekDays.Weekend;
                        break;
                    case 127:
                        p_oDay = WeekDays.Day;
                        break;
                }
            }
            catch (Exception )
            {
            }
        }
        /// <summary>
        /// this fucntion is used to set the value of property WeekEnum based on the value of tag RecurState
        /// </summary>
        /// <param name="p_iWeek">integer value of the tag RecurState</param>
        /// <param name="p_objWeek">week value to set</param>
        private void setWeekValue(int p_iWeek, ref Weeks p_objWeek)
        {
            try
            {
                // Values 1 to 4 give the first to fourth week and 5 gives Last; anything else
                // leaves p_objWeek unchanged.
                switch (p_iWeek)
                {
                    case 1:
                        p_objWeek = Weeks.First;
                        break;
                    case 2:
                        p_objWeek = Weeks.Second;
                        break;
                    case 3:
                        p_objWeek = Weeks.Third;
                        break;
                    case 4:
                        p_objWeek = Weeks.Fourth;
                        break;
                    case 5:
                        p_objWeek = Weeks.Last;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// this function assigns the value of month according to the
        /// clipStart Date of Appointment Item
        /// </summary>
        /// <param name="p_sMonth">parsed value of Appointment Property clipStart</param>
        /// <param name="p_oMonth">month value to set</param>
        private void setMonthValue(string p_sMonth, ref Months p_oMonth)
        {
            try
            {
                // Keys have no leading zero because setYearlyRec formats the date with "M"; a
                // value like "03" would match nothing and leave p_oMonth unchanged.
                switch (p_sMonth)
                {
                    case "1":
                        p_oMonth = Months.January;
                        break;
                    case "2":
                        p_oMonth = Months.February;
                        break;
                    case "3":
                        p_oMonth = Months.March;
                        break;
                    case "4":
                        p_oMonth = Months.April;
                        break;
                    case "5":
                        p_oMonth = Months.May;
                        break;
                    case "6":
                        p_oMonth = Months.June;
                        break;
                    case "7":
                        p_oMonth = Months.July;
                        break;
                    case "8":
                        p_oMonth = Months.August;
                        break;
                    case "9":
                        p_oMonth = Months.September;
                        break;
                    case "10":
                        p_oMonth = Months.October;
                        break;
                    case "11":
                        p_oMonth = Months.November;
                        break;
                    case "12":
                        p_oMonth = Months.December;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        #region parsing binary Data methods
        /// <summary>
        /// Thsi function converts integer value to Binary
        /// </summary>
        /// <param name="p_iNum">Integer to be converetd</param>
        /// <returns></returns>
        private char[] GetIntBinaryString(int p_iNum)
        {
            // Each bit i is written to b[31 - i], and the reverse at the end moves it to b[i], so
            // the array index equals the bit position, least significant first. Example: 34 (bits
            // 1 and 5) gives '1' at b[1] and b[5] and '0' everywhere else.
            char[] b = new char[32];
            int iPos = 31;
            int i = 0;
            try
            {
                for (; i < 32; i++)
                {
                    if ((p_iNum & (1 << i)) != 0)
                    {
                        b[iPos] = '1';
                    }
                    else
                    {
                        b[iPos] = '0';
                    }
                    iPos--;
                }
                Array.Reverse(b);
            }
            catch(Exception)
            {
              
            }
            return b;
        }
        /// <summary>
        ///  this function assigns the days on which recurrence pattern are valid
        /// </summary>
        /// <param name="p_oArray">array containting 32 bits</param>
        /// <param name="p_sPattern">pattern string to fill</param>
        private void setWeek_day(char[] p_oArray, ref string p_sPattern)
        {
            int ir = 0;
            try
            {
                // Each index holding '1' is appended with a trailing semicolon; starting from null
                // works because string concatenation treats null as empty.
                for (ir = 0; ir < p_oArray.Length; ir++)
                {
                    if (p_oArray[ir] == '1')
                    {
                        p_sPattern = p_sPattern + ir + ";";
                    }
                }
                // The last semicolon is trimmed, so "1;5;" becomes "1;5". With no bit set
                // LastIndexOf returns -1, Remove throws, the catch swallows it and the pattern
                // keeps its incoming value, null from every caller here.
                Int32 pos = p_sPattern.LastIndexOf(";");
                p_sPattern = p_sPattern.Remove(pos);
            }
            catch (Exception )
            {
            }
        }
        /// <summary>
        ///  this function gets the weekly pattern according to the value of recurstate parsed
        ///  After this method the Property Week_day is assigned the values
        /// </summary>
        /// <param name="p_iPattern"></param>
        /// <param name="p_sPattern"></param>
        private void getWeeklyPattern(int p_iPattern, ref string p_sPattern)
        {
            try
            {
                // Converts the mask to bit characters and lists the set positions; for example 42
                // (2+8+32) yields "1;3;5".
                char[] f_oGetArray = GetIntBinaryString(p_iPattern);
                setWeek_day(f_oGetArray, ref p_sPattern);
                f_oGetArray = null;
            }
            catch (Exception )
            {
            }

        }
        /// <summary>
        /// this function parse the data array to find the ACTUAL DATA PART
        /// in RecurState Information as per Microsoft guidelines.
        /// </summary>
        /// <param name="p_oData">Binary Info of Tag RecurState</param>
        /// <param name="p_oMonthly">reference to monthly recurrence object</param>
        private void setMonthlyRec(byte[] p_oData, ref Monthly p_oMonthly)
        {
            // Parsed as "2" to choose between a fixed day of the month and an nth-weekday rule.
            string f_sTempRptType = null;
            int f_iInterval = -1;
            string f_sNoEndDate = null;
            int f_iOccurence = -1;
            int f_iLastOccurenceDate = -1;
            string f_sWeekPattern = null;
            int i = 0;
            byte[] f_oNoEndDate = null;
            string[] strTokens = null;
            try
            {
                // Layout read here: five 16-bit values at offsets 0 to 8, then 32-bit values at
                // 10, 14 and 18, of which only the one at 14, the interval, is kept; the value at
                // 6 selects the sub-type below.
                Int16 vVersion = BitConverter.ToInt16(p_oData, i);
                vVersion.ToString();
                i = i + 2;
                Int16 PDDexceptionLength = BitConverter.ToInt16(p_oData, i);
                PDDexceptionLength.ToString();
                i = i + 2;
                Int16 PDDexceptionCount = BitConverter.ToInt16(p_oData, i);
                PDDexceptionCount.ToString();
                i = i + 2;
                Int16 RecurrenceType = BitConverter.ToInt16(p_oData, i);
                f_sTempRptType = RecurrenceType.ToString();
                i = i + 2;
                Int16 CalendarType = BitConverter.ToInt16(p_oData, i);
                CalendarType.ToString();
                i = i + 2;
                Int32 FirstDateTime = BitConverter.ToInt32(p_oData, i);
                FirstDateTime.ToString();
                i = i + 4;
                f_iInterval = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                Int32 vDayOfWeek = BitConverter.ToInt32(p_oData, i);
                vDayOfWeek.ToString();
                i = i + 4;
                // Type "2" reads the day of the month at offset 22; otherwise a day mask sits at
                // 22 and a week number at 26, which pushes the end-date and occurrence fields 4
                // bytes further on.
                if (f_sTempRptType.Equals("2"))
                {
                    f_iLastOccurenceDate = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    // RecSubType and the day fields are set midway, so a buffer that runs out
                    // further on leaves them set while Interval, Occurrence and NoEndDate are not.
                    p_oMonthly.RecSubType = RecSubType.AsOn;
                    p_oMonthly.DayOfMonth = f_iLastOccurenceDate.ToString();
                }
                else
                {
                    int f_iLastWeekDay = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    int f_iWeek = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    string f_sDayPattern = null;
                    p_oMonthly.RecSubType = RecSubType.NthOf;
                    // An all-zero mask leaves f_sDayPattern null, so the Contains call below
                    // throws and the outer catch ends parsing with Week_Day unset.
                    getWeeklyPattern(f_iLastWeekDay, ref f_sDayPattern);

                    if (f_sDayPattern.Contains(";"))
                    {
                        // Each listed day is prefixed with the week number; week 3 with pattern
                        // "1;5" gives "3.1;3.5", and a single day "1" gives "3.1" through the else
                        // branch.
                        strTokens = f_sDayPattern.Split(';');
                        foreach (string val in strTokens)
                        {
                            f_sWeekPattern = f_sWeekPattern + f_iWeek + "." + val + ";";
                        }
                        int pos = f_sWeekPattern.LastIndexOf(";");
                        f_sWeekPattern = f_sWeekPattern.Remove(pos);
                    }
                    else
                    {
                        f_sWeekPattern = f_sWeekPattern + f_iWeek + "." + f_sDayPattern;
                    }
                    p_oMonthly.Week_Day = f_sWeekPattern;
                }
                // The four end-date bytes are copied and reversed; if the copy fails the array
                // stays all zero, which formats as "00000000".
                f_oNoEndDate = new byte[4];
                try
                {
                    Array.Copy(p_oData, i, f_oNoEndDate, 0, 4);
                    Array.Reverse(f_oNoEndDate);
                    i = i + 4;
                }
                catch (Exception)
                {
                }
                // BitConverter.ToString gives dash-separated hex such as "AA-BB-CC-DD", and the
                // Replace turns it into "AABBCCDD" for the comparison below.
                f_sNoEndDate = BitConverter.ToString(f_oNoEndDate);
                f_oNoEndDate = null;
                if (f_sNoEndDate.Contains("-"))
                {
                    f_sNoEndDate = f_sNoEndDate.Replace("-", "");
                }
                // The occurrence count follows the end-date bytes; if the buffer is too short
                // here, the catch ends parsing before any of the three assignments below.
                f_iOccurence = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                // A stored -1 is treated as absent and leaves the property unchanged; the monthly
                // interval is kept as read, with no scaling.
                if (f_iInterval != -1)
                {
                    p_oMonthly.Interval = f_iInterval;
                }
                if (f_iOccurence != -1)
                {
                    p_oMonthly.Occurrence = f_iOccurence;
                }
                // NoEndDate is true only when the reversed bytes format to exactly this hex text;
                // every other value, including the all-zero fallback, gives false.
                if (f_sNoEndDate.Equals("00002023"))
                {
                    p_oMonthly.NoEndDate = true;
                }
                else
                {
                    p_oMonthly.NoEndDate = false;
                }
            }
            catch (Exception )
            {
            }
            finally
            {
                f_oNoEndDate = null;
                strTokens = null;
                f_sWeekPattern = null;
                f_sTempRptType = null;
                strTokens = null;
                f_sNoEndDate = null;
            }

        }
        /// <summary>
        /// this function parse the data array to find the ACTUAL DATA PART
        /// in RecurState Information as per Microsoft guidelines.
        /// </summary>
        /// <param name="p_oData">Binary Info of Tag RecurState</param>
        /// <param name="p_oDaily">reference to daily recurrence object</param>
        private void setDailyRec(byte[] p_oData, ref Daily p_oDaily)
        {
            // Read from the 16-bit field at offset 6; any non-zero value makes EveryWeekDay true.
            int f_iAllOcuurenceDayValue = 0;
            int f_iInterval = -1;
            string f_sNoEndDate = null;
            int f_iOccurence = -1;
            int i = 0;
            byte[] f_oNoEndDate = null;
            try
            {
                // Layout: five 16-bit values at 0 to 8, 32-bit values at 10, 14 and 18, the
                // end-date bytes at 22 and the occurrence count at 26, so at least 30 bytes are
                // needed.
                Int16 vVersion = BitConverter.ToInt16(p_oData, i);
                vVersion.ToString();
                i = i + 2;
                Int16 PDDexceptionLength = BitConverter.ToInt16(p_oData, i);
                PDDexceptionLength.ToString();
                i = i + 2;
                Int16 PDDexceptionCount = BitConverter.ToInt16(p_oData, i);
                PDDexceptionCount.ToString();
                i = i + 2;
                f_iAllOcuurenceDayValue = BitConverter.ToInt16(p_oData, i);
                i = i + 2;
                Int16 vTimeZoneBias = BitConverter.ToInt16(p_oData, i);
                vTimeZoneBias.ToString();
                i = i + 2;
                Int32 FirstDateTime = BitConverter.ToInt32(p_oData, i);
                FirstDateTime.ToString();
                i = i + 4;
                // The interval at offset 14 is later divided by 1440 with integer division: 2880
                // gives 2, and 1000 gives 0.
                f_iInterval = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                Int32 dayOfWeek = BitConverter.ToInt32(p_oData, i);
                dayOfWeek.ToString();
                i = i + 4;
                f_oNoEndDate = new byte[4];
                try
                {
                    Array.Copy(p_oData, i, f_oNoEndDate, 0, 4);
                    Array.Reverse(f_oNoEndDate); 
                }
                catch (Exception )
                {
                }
                // The array was just allocated, so this test always passes; an all-zero array
                // still formats to "00000000".
                if (f_oNoEndDate != null)
                {
                    f_sNoEndDate = BitConverter.ToString(f_oNoEndDate);
                }
                i = i + 4;
                f_oNoEndDate = null;
                if (f_sNoEndDate.Contains("-"))
                {
                    f_sNoEndDate = f_sNoEndDate.Replace("-", "");
                }
                // Every read finishes before any property is assigned, so a buffer that is too
                // short leaves the Daily object exactly as it was created.
                f_iOccurence = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                if (f_iInterval != -1)
                {
                    p_oDaily.Interval = f_iInterval / 1440;
                }
                if (f_iOccurence != -1)
                {
                    p_oDaily.Occurrence = f_iOccurence;
                }
                if (f_sNoEndDate.Equals("00002023"))
                {
                    p_oDaily.NoEndDate = true;
                }
                else
                {
                    p_oDaily.NoEndDate = false;
                }
                if (f_iAllOcuurenceDayValue == 0)
                {
                    p_oDaily.EveryWeekDay = false;
                }
                else
                {
                    p_oDaily.EveryWeekDay = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                f_oNoEndDate = null;
                f_sNoEndDate = null;
            }

        }
        /// <summary>
        /// this function parse the data array to find the ACTUAL DATA PART
        /// in RecurState Information as per Microsoft guidelines.
        /// </summary>
        /// <param name="p_oData">Binary Info of Tag RecurState</param>
        /// <param name="p_oWeekly">reference to weekly recurrence object</param>
        private void setWeeklyRec(byte[] p_oData, ref Weekly p_oWeekly)
        {
            // Same first 22 bytes as the daily layout, followed by a 32-bit day mask at 22, the
            // end-date bytes at 26 and the occurrence count at 30, so 34 bytes are needed.
            int f_iInterval = -1;
            string f_sNoEndDate = null;
            int f_iWeekPattern = -1;
            int f_iOccurence = -1;
            byte[] f_oNoEndDate = null;
            int i = 0;
            string f_sPattern = null;
            try
            {
                Int16 vVersion = BitConverter.ToInt16(p_oData, i);
                vVersion.ToString();
                i = i + 2;
                Int16 PDDexceptionLength = BitConverter.ToInt16(p_oData, i);
                PDDexceptionLength.ToString();
                i = i + 2;
                Int16 PDDexceptionCount = BitConverter.ToInt16(p_oData, i);
                PDDexceptionCount.ToString();
                i = i + 2;
                Int16 RecurDuration = BitConverter.ToInt16(p_oData, i);
                RecurDuration.ToString();
                i = i + 2;
                Int16 vTimeZoneBias = BitConverter.ToInt16(p_oData, i);
                vTimeZoneBias.ToString();
                i = i + 2;
                Int32 FirstDateTime = BitConverter.ToInt32(p_oData, i);
                FirstDateTime.ToString();
                i = i + 4;
                f_iInterval = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                Int32 dayOfWeek = BitConverter.ToInt32(p_oData, i);
                dayOfWeek.ToString();
                i = i + 4;
                // This mask becomes the WeekDays list through getWeeklyPattern; for example 42
                // gives "1;3;5".
                f_iWeekPattern = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                f_oNoEndDate = new byte[4];
                try
                {
                    Array.Copy(p_oData, i, f_oNoEndDate, 0, 4);
                    Array.Reverse(f_oNoEndDate);
                }
                catch (Exception )
                {
                }
                if (f_oNoEndDate != null)
                {
                    f_sNoEndDate = BitConverter.ToString(f_oNoEndDate);
                }
                i = i + 4;
                f_oNoEndDate = null;
                if (f_sNoEndDate.Contains("-"))
                {
                    f_sNoEndDate = f_sNoEndDate.Replace("-", "");
                }
                f_iOccurence = BitConverter.ToInt32(p_oData, i);
                // Reset so the list is built from empty; an all-zero mask therefore leaves
                // WeekDays null.
                f_sPattern = null;

                getWeeklyPattern(f_iWeekPattern, ref f_sPattern);
                if (f_iInterval != -1)
                {
                    // The weekly interval is stored exactly as read, unlike the daily (/1440) and
                    // yearly (/12) intervals.
                    p_oWeekly.Interval = f_iInterval;
                }
                if (f_iOccurence != -1)
                {
                    p_oWeekly.Occurrence = f_iOccurence;
                }
                p_oWeekly.WeekDays = f_sPattern;
                // Same exact-text test as the other parsers: only the bytes that format to
                // "00002023" count as no end date.
                if (f_sNoEndDate.Equals("00002023"))
                {
                    p_oWeekly.NoEndDate = true;
                }
                else
                {
                    p_oWeekly.NoEndDate = false;
                }
            }
            catch (Exception )
            {
            }
            finally
            {
                f_oNoEndDate = null;
                f_sPattern = null;
                f_sNoEndDate = null;
            }

        }



        /// <summary>
        /// this function parse the data array to find the ACTUAL DATA PART
        /// in RecurState Information as per Microsoft guidelines.
        /// </summary>
        /// <param name="p_oData">Binary Info of Tag RecurState</param>
        /// <param name="p_oYearly">reference to yearly recurrence object</param>
        private void setYearlyRec(byte[] p_oData, ref Yearly p_oYearly,
            DateTime ClipStart, DateTime ClipEnd)
        {
            // Uses the same layout as setMonthlyRec, with the month of the year taken from
            // ClipStart rather than from the bytes.
            string f_sTempRptType = null;
            int f_iInterval = -1;
            string f_sNoEndDate = null;
            int f_iOccurence = -1;
            int f_iLastOccurenceDate = -1;
            byte[] f_oNoEndDate = null;
            int i = 0;
            String f_sMonth = null;
            String f_sTempDate = null;
            try
            {
                Months f_oMonth;
                Int16 vVersion = BitConverter.ToInt16(p_oData, i);
                vVersion.ToString();
                i = i + 2;
                Int16 PDDexceptionLength = BitConverter.ToInt16(p_oData, i);
                PDDexceptionLength.ToString();
                i = i + 2;
                Int16 PDDexceptionCount = BitConverter.ToInt16(p_oData, i);
                PDDexceptionCount.ToString();
                i = i + 2;
                Int16 RecurrenceType = BitConverter.ToInt16(p_oData, i);
                f_sTempRptType = RecurrenceType.ToString();
                i = i + 2;
                Int16 CalendarType = BitConverter.ToInt16(p_oData, i);
                CalendarType.ToString();
                i = i + 2;
                Int32 FirstDateTime = BitConverter.ToInt32(p_oData, i);
                FirstDateTime.ToString();
                i = i + 4;
                f_iInterval = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                Int32 dayOfWeek = BitConverter.ToInt32(p_oData, i);
                dayOfWeek.ToString();
                i = i + 4;
                f_oMonth = default(Months);
                // Only the 4500 date is excluded here, so MinValue, as passed for tasks, still
                // runs the block and gives January.
                if (ClipStart != DateTime.Parse("1/1/4500 12:00:00 AM"))
                {
                    int f_index = -1;
                    // The invariant "M/d/yyyy" format yields the month without a leading zero; 15
                    // March 2020 gives "3/15/2020", so the text before the first slash is "3",
                    // which maps to March.
                    f_sTempDate = ClipStart.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    f_index = f_sTempDate.IndexOf("/");
                    f_sMonth = f_sTempDate.Substring(0, f_index);
                    setMonthValue(f_sMonth, ref f_oMonth);
                    p_oYearly.MonthOfYearEnum = f_oMonth;
                }
                // Type "2" stores the day of the month from offset 22; otherwise the mask at 22
                // and the week at 26 are mapped to single enum values.
                if (f_sTempRptType.Equals("2"))
                {
                    f_iLastOccurenceDate = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    p_oYearly.RecSubType = RecSubType.AsOn;
                    p_oYearly.DayOfMonth = f_iLastOccurenceDate.ToString();
                }
                else
                {
                    int f_iLastWeekDay = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    int f_iWeek = BitConverter.ToInt32(p_oData, i);
                    i = i + 4;
                    // Defaults stay in place when the mask or week number has no case in
                    // setDayValue or setWeekValue, for example a mask of 6.
                    Weeks f_oWeekEnum = default(Weeks);
                    WeekDays f_oWeekDayEnum = default(WeekDays);
                    setWeekValue(f_iWeek, ref f_oWeekEnum);
                    p_oYearly.WeekEnum = f_oWeekEnum;
                    setDayValue(f_iLastWeekDay, ref f_oWeekDayEnum);
                    p_oYearly.WeekDaysEnum = f_oWeekDayEnum;
                    p_oYearly.RecSubType = RecSubType.NthOf;
                }
                f_oNoEndDate = new byte[4];
                try
                {
                    Array.Copy(p_oData, i, f_oNoEndDate, 0, 4);
                    Array.Reverse(f_oNoEndDate);
                }
                catch (Exception )
                {
                }
                // Always true, since the array was allocated just above; a failed copy leaves it
                // all zero.
                if (f_oNoEndDate != null)
                {
                    f_sNoEndDate = BitConverter.ToString(f_oNoEndDate);
                }
                i = i + 4;
                f_oNoEndDate = null;
                if (f_sNoEndDate.Contains("-"))
                {
                    f_sNoEndDate = f_sNoEndDate.Replace("-", "");
                }
                // The occurrence count sits just after the end-date bytes; a short buffer throws
                // here and leaves Interval, Occurrence and NoEndDate unset, though the month and
                // day fields above are already assigned.
                f_iOccurence = BitConverter.ToInt32(p_oData, i);
                i = i + 4;
                if (f_iInterval != -1)
                {
                    // Integer division by 12: 12 gives 1, 24 gives 2, and values under 12 give 0.
                    p_oYearly.Interval = f_iInterval / 12;
                }
                if (f_iOccurence != -1)
                {
                    p_oYearly.Occurrence = f_iOccurence;
                }
                // NoEndDate is true only for this exact hex text, matching the monthly, weekly and
                // daily parsers.
                if (f_sNoEndDate.Equals("00002023"))
                {
                    p_oYearly.NoEndDate = true;
                }
                else
                {
                    p_oYearly.NoEndDate = false;
                }
            }
            catch (Exception )
            {
            }
            finally
            {
                f_oNoEndDate = null;
                f_sMonth = null;
                f_sTempDate = null;
                f_sTempRptType = null;
                f_sNoEndDate = null;
            }
        }

        #endregion
        #endregion
        #endregion

    }
}
