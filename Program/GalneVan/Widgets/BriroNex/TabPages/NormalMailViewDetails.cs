using System.Collections.Generic;
using System.Drawing;
using SelriVel.UI.MailPreview;

namespace GalneVan.Widgets.BriroNex.TabPages
{
    /// <summary>
    /// What the normal mail view shows: the header fields, the body and the attachment list.
    /// Minimal: it keeps what the presenter adds.
    /// </summary>
    internal class NormalMailViewDetails
    {
        internal string Body;
        internal MailControl.BodyType BodyKind;
        internal Dictionary<MailControl.AttributeName, string> Header = new Dictionary<MailControl.AttributeName, string>();
        internal List<KeyValuePair<string, object>> Attachments = new List<KeyValuePair<string, object>>();

        internal void AddBodyDetails(string p_strBody, MailControl.BodyType p_BodyType, HighlightTokens[] p_objTokens)
        {
            Body = p_strBody;
            BodyKind = p_BodyType;
        }

        internal void AddHeaderDetails(MailControl.AttributeName p_Attribute, string p_strValue, HighlightTokens[] p_objTokens)
        {
            Header[p_Attribute] = p_strValue;
        }

        internal void AddAttachmentDetails(string p_strName, object p_objTag, bool p_bHighlight, Color p_objColor)
        {
            Attachments.Add(new KeyValuePair<string, object>(p_strName, p_objTag));
        }
    }
}
