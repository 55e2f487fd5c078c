/*
 * Shows a DateTime value through the cell's own format string, which defaults to the culture's
 * short date pattern and replaces the column format that the base Text would apply.
 */
using System;

namespace SYSALIN.Controls.Grid.Cells
{

    public class DateTimeCell : Data.TreeListCell
    {
        #region Private Fields

        private string formatString = "{0:d}";

        #endregion

        #region Constructor

        public DateTimeCell()
        {
        }

        public DateTimeCell(DateTime value) : base(value)
        {
            Value = value;
        }

        public string FormatString
        {
            get { return this.formatString; }
            set { this.formatString = value; }
        }

        public DateTimeCell(DateTime value, string formatString)
            : this(value)
        {
            Value = value;
            // A null or empty format string keeps the default {0:d}.
            if (!string.IsNullOrEmpty(formatString))
                this.formatString = formatString;
        }

        #endregion

        #region Properties

        public override string Text
        {
            get
            {
                string text;
                try
                {
                    // An invalid format string falls back to the value's plain ToString text; only
                    // FormatException is caught.
                    text = string.Format(this.formatString, Value);
                }
                catch (FormatException)
                {
                    text = Value == null ? "" : Value.ToString();
                }

                return text;
            }
        }


        #endregion

       
    }
}
