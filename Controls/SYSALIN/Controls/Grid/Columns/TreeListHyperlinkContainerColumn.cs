/*
 * Grid column whose cells are hyperlink container cells, and which lets callers report a clicked
 * link as a LinkClick event carrying that link.
 */
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Events;
using System;
using DataSource = SYSALIN.Controls.Grid.Data;
using GridCells = SYSALIN.Controls.Grid.Cells;


namespace SYSALIN.Controls.Grid.Columns
{
	public class TreeListHyperlinkContainerColumn
		: DataSource.TreeListColumn
	{
		public event EventHandler<HyperlinkEventArgs> LinkClick;
		public void OnLinkClick(HyperlinkDescription link)
		{
			if (LinkClick != null)
				LinkClick(this, new HyperlinkEventArgs(link));
		}

		/// <summary>
		/// Each cell this column creates is a new HyperlinkContainerCell.
		/// </summary>
		public override DataSource.TreeListCell CreateTreeListCell()
		{
			return new GridCells.HyperlinkContainerCell();
		}
	}
}
