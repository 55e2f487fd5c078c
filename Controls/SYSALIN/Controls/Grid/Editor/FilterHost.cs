/*
 * Hosts one filter editor in a borderless panel that cannot take focus itself. Setting Filter
 * swaps the panel's child for the given control, docked to fill the panel, and reading Filter
 * casts the first child back.
 */
namespace SYSALIN.Controls.Grid.Editor{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Diagnostics.CodeAnalysis;

	using SYSALIN.Controls.Grid.Filter;

	/// <summary>
	/// A simple wrapper.
	/// </summary>
	[ToolboxItem(false)]
	public class FilterHost:Panel{

		public FilterHost(){
			this.BorderStyle = BorderStyle.None;
			this.BackColor = SystemColors.Control;
			this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}
		
		public IFilterControl Filter{
			get{
                return this.Controls[0] as IFilterControl;
			}
			set{
                // A null value is ignored and the current filter stays in place.
                if(value!=null)
                {
					this.Controls.Clear();
					Control c = value as Control;
					if(c == null) {
						throw new ArgumentException("The Filter-control is not a Control-instance");
					}
					c.Dock = DockStyle.Fill;
					this.Controls.Add(c);
				}
			}
		}	

	}
}
