using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// Buttons an alert offers. Both spellings are used by the callers.
    /// </summary>
    public enum Choice
    {
        Ok,
        OK = Ok
    }

    /// <summary>
    /// Icon an alert shows. Both spellings are used by the callers.
    /// </summary>
    public enum IconType
    {
        Warning,
        MsgWarning = Warning
    }

    /// <summary>
    /// Message boxes of the application.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Shows a message box with the given caption and text, an OK button and a warning icon.
        /// </summary>
        /// <param name="p_strCompany">company name</param>
        /// <param name="p_strTitle">caption of the box</param>
        /// <param name="p_strMessage">text of the box</param>
        /// <param name="p_Choice">buttons</param>
        /// <param name="p_IconType">icon</param>
        /// <returns>the button the user pressed</returns>
        public static DialogResult ShowAlert(string p_strCompany, string p_strTitle, string p_strMessage, Choice p_Choice, IconType p_IconType)
        {
            return MessageBox.Show(p_strMessage, p_strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
