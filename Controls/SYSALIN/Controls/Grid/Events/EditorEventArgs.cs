/*
 * Event data carrying the EditorController of a grid editor; the constructor rejects null, so
 * Controller is never null.
 */
using System;

using CEditor = SYSALIN.Controls.Grid.Editor;
using GridButtons = SYSALIN.Controls.Grid.Buttons;
using ComponentModel = System.ComponentModel;



namespace SYSALIN.Controls.Grid.Events
{
	public class EditorEventArgs
		: EventArgs
	{
        private CEditor.EditorController controller;

		public EditorEventArgs(CEditor.EditorController controller)
		{
			// A null controller raises ArgumentException rather than ArgumentNullException.
			if (controller == null)
				throw new ArgumentException("EditorController param is not allowed to be null");
			
			this.controller = controller;
		}

        public CEditor.EditorController Controller 
		{
			get { return controller; }
		}
	}
}
