/*
 * Carries a CssBox to handlers of a custom CSS data request, and lets them report back through
 * Cancel whether special data applies.
 */
using System;

namespace System.Drawing.Html
{
    /// <summary>
    /// Event arguments for the custom css data requests
    /// </summary>
public class CssEventArgs:EventArgs
    {
        /// <summary>
        /// The box is stored as given, with no null check.
        /// </summary>
        public CssEventArgs(CssBox box)
        {
            this.box = box;
        }
        /// <summary>
        /// CssBox to be updated according specified css
        /// </summary>
        public CssBox Box
        {
            [Runtime.CompilerServices.MethodImpl(   Runtime.CompilerServices.MethodImplOptions.NoInlining    )]            
get{return box;}
            [Runtime.CompilerServices.MethodImpl(   Runtime.CompilerServices.MethodImplOptions.NoInlining    )]            
set{box = value;}
        }
        private CssBox box;
        /// <summary>
        /// If there is no special css data - cancel this flag
        /// </summary>
        public bool Cancel
        {
            [Runtime.CompilerServices.MethodImpl(   Runtime.CompilerServices.MethodImplOptions.NoInlining    )]            
get { return cancel; }
            [Runtime.CompilerServices.MethodImpl(   Runtime.CompilerServices.MethodImplOptions.NoInlining    )]            
set { cancel = value; }
        }
        /// <summary>
        /// Starts false, as any new bool field does, until a handler sets Cancel.
        /// </summary>
        private bool cancel;
    }
}
