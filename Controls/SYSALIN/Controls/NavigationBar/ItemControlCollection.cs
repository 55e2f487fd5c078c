/*
 * Limits the panel's child controls to Item instances. Each add and each remove is wrapped in
 * SuspendLayout and ResumeLayout on the owning panel, so layout runs once the change is done. A
 * non-Item passed to Add throws ArgumentException before the panel is touched, but Remove accepts
 * any control.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace SYSALIN.Controls.NavigationBar
{
	/// <summary>
	/// Represents a collection of <see cref="Item"/>s in a <see cref="ItemPanel"/>.
	/// </summary>
	[Designer(typeof(Item))]
	public class ItemControlCollection : Control.ControlCollection
	{
		private ItemPanel _itemPanel;

		public ItemControlCollection(ItemPanel owner)
			: base(owner)
		{
			_itemPanel = owner;
		}

		public override void Add(Control value)
		{
			if (! (value is Item))
				throw new ArgumentException("Only instances of type Item are allowed!");

			_itemPanel.SuspendLayout();
			base.Add(value);
			_itemPanel.ResumeLayout();
		}
		public override void Remove(Control value)
		{
			_itemPanel.SuspendLayout();
			base.Remove(value);
			_itemPanel.ResumeLayout();
		}
	}
}
