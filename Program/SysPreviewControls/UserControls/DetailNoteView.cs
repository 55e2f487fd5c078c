using System;
using System.Drawing;
using GalneVan.Widgets.BriroNex;
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls
{
    /// <summary>
    /// Details of a note: its text on the note's colour, the colour's name, when it was made and its
    /// attachments.
    /// </summary>
    public partial class DetailNoteView : DetailItemView
    {
        #region Members
        private const string CLASS_NAME = "DetailNoteView";

        /// <summary>
        /// Names of the note colours by their number (NoteItem.Color).
        /// </summary>
        private static readonly string[] m_strColorNames = { "Blue", "Green", "Pink", "Yellow", "White" };

        /// <summary>
        /// The note colours by their number, as the note's text is shown on them.
        /// </summary>
        private static readonly Color[] m_objColors = { Color.FromArgb(199, 226, 255), Color.FromArgb(201, 255, 199), Color.FromArgb(255, 201, 230), Color.FromArgb(255, 255, 166), Color.White };

        public delegate byte[] GetSelectedAttachmentData(object p_objAttachmentId);

        /// <summary>
        /// Asks for the bytes of an attachment of the shown item.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;
        #endregion

        #region Constructors
        public DetailNoteView()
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
        /// Shows a note.
        /// </summary>
        public void AssignValues(NoteItem p_objNote)
        {
            try
            {
                AssignItemValues(p_objNote);
                if (p_objNote.Color >= 0 && p_objNote.Color < m_strColorNames.Length)
                {
                    SetField(m_lblColor, m_txtColor, m_strColorNames[p_objNote.Color]);
                    m_richTextBoxBody.BackColor = m_objColors[p_objNote.Color];
                }
                SetField(m_lblCreated, m_txtCreated, p_objNote.CreationTime);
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
