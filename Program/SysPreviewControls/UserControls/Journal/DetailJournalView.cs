using System;
using GalneVan.Widgets.BriroNex;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Journal
{
    /// <summary>
    /// Details of a journal entry: subject, entry type, start, duration, company, text and attachments.
    /// </summary>
    public partial class DetailJournalView : DetailItemView
    {
        #region Members
        private const string CLASS_NAME = "DetailJournalView";

        public delegate byte[] GetAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the shown item.
        /// </summary>
        public event GetAttachmentData EventGetSelectedAttachmentData;
        #endregion

        #region Constructors
        public DetailJournalView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows a journal entry; its duration is in minutes.
        /// </summary>
        public void AssignValues(JournalItem p_objJournal)
        {
            try
            {
                AssignItemValues(p_objJournal);
                SetField(m_lblType, m_txtType, p_objJournal.Type);
                SetField(m_lblStart, m_txtStart, p_objJournal.Start);
                SetField(m_lblDuration, m_txtDuration, Convert.ToString(p_objJournal.Duration) + " minutes");
                SetField(m_lblCompanies, m_txtCompanies, p_objJournal.Companies);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignValues", ex);
            }
        }

        protected override byte[] RequestAttachmentData(object p_objAttachmentId)
        {
            return EventGetSelectedAttachmentData == null ? null : EventGetSelectedAttachmentData(p_objAttachmentId);
        }
        #endregion
    }
}
