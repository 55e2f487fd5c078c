/*
 * Event data that carries a grid key; the cancel variant adds a writable Cancel flag that starts
 * false and that handlers can set.
 */
namespace SYSALIN.Controls.Grid.Input
{
    using System;

    public class KeyEventArgs : EventArgs
    {
        private Key key;

        public KeyEventArgs(Key key)
        {
            this.key = key;
        }

        public Key Key
        {
            get { return key; }
        }
    }

    public class KeyCancelEventArgs : KeyEventArgs
    {
        private bool cancel;

        public KeyCancelEventArgs(Key key) : base (key)
        {
        }

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
