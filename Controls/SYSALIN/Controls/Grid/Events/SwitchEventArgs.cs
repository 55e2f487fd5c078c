/*
 * Carries a SwitchState for switch (checkbox) events. The state can only be given through the
 * constructor and is read-only afterwards. The parameterless constructor leaves it at the type's
 * default value.
 */
using System;
using SYSALIN.Controls.Grid.Slider;

namespace SYSALIN.Controls.Grid.Events
{
	/// <summary>
	/// Switch (CheckBox) event args class
	/// </summary>
	public class SwitchEventArgs : EventArgs
	{
        /// <summary>
        /// current state
        /// </summary>
        private SwitchState state;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SwitchEventArgs()
		{
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SwitchEventArgs(SwitchState state)
		{
            // Stored once; no setter exists, so handlers cannot change it.
            this.state = state;
		}

		/// <summary>
		/// State
		/// </summary>
		public SwitchState State
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
				return state;
            }
		}
    }
}
