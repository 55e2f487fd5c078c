/*
 * Abstract base for grid elements such as rows and cells, holding layout rectangles, selection
 * index, vertical position and selected state, while subclasses supply the attached view.
 * Selecting through IsSelected sets the flag, mirrors it onto header elements, then adds or
 * removes the element in the view's SelectedElements. SetSelection does only the first two of
 * those steps. Hover state is not stored but worked out from the view on each read.
 */
using System;


using System.Drawing;

using System.ComponentModel;


namespace SYSALIN.Controls.Grid.Data
{
    public abstract class TreeListElement
    {
        #region Fields

        /// <summary>
        /// Selected state; it starts false and is changed only through SetSelection.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// The bounds of this  element
        /// </summary>
        protected Rectangle bounds;

        /// <summary>
        /// Gives the expander bounds of this  element if one exists
        /// </summary>
        protected Rectangle expansionBounds;

        /// <summary>
        /// The selection index of this element
        /// </summary>
        protected int selectionIndex;

        /// <summary>
        /// The vertical position of this element
        /// </summary>
        protected int positionY;

        #endregion

        public TreeListElement()
        {
            this.isSelected = false;
        }
        #region Properties

        /// <summary>
        /// Gets or sets the bounds of this  element
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }


        /// <summary>
        /// Gets or sets the bounds that are used to expand and collapse this 
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Rectangle ExpansionBounds
        {
            get
            {
                return this.expansionBounds;
            }
            set
            {
                this.expansionBounds = value;
            }
        }


        /// <summary>
        /// gets or sets the selection index
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectionIndex
        {
            get
            {
                return this.selectionIndex;
            }
            internal set
            {
                this.selectionIndex = value;
            }
        }

		

		/// <summary>
		/// Indicates the position of the (row) relative to the previous (row) in the tree.
		/// This value only counts the expanded elements.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal virtual int PositionY
		{
			get { return this.positionY; }
			set { this.positionY = value; }
		}


		#endregion

		#region Internal selection logic

		/// <summary>
		/// Sets the flag and, only when attached to a view, mirrors it to headers: a row marks
		/// itself if it is an IHeaderElement, and a cell marks its parent column and parent row.
		/// Unlike IsSelected, it never touches SelectedElements.
		/// </summary>
		internal void SetSelection(bool selected)
		{
			this.isSelected = selected;
			if (this.TreeListView != null)
			{
				if (this is TreeListRow)
				{
					// The as cast yields null when the row is not an IHeaderElement, and
					// SetHeaderSelection then does nothing.
					SetHeaderSelection(this as IHeaderElement, selected);
				}
				else if (this is TreeListCell)
				{
					SetHeaderSelection((this as TreeListCell).ParentColumn, selected);
					SetHeaderSelection((this as TreeListCell).ParentRow, selected);
				}
			}
		}

		internal bool IsHovered
		{
			get
			{
				if (this.TreeListView == null)
				{
					return false;
				}
				if (this.TreeListView.SelectionType != SelectionType.Row)
				{
					return false;
				}
				// True only when attached, the selection type is Row, hot tracking is on and this
				// exact instance is the hovered row; the object casts force a reference
				// comparison.
				return this.TreeListView.HotTracking && (object)this == (object)this.TreeListView.HoveredRow;
			}
		}

		#endregion

		#region Public selection logic

		/// <summary>
		/// returns true if the  is selected, otherwise false
		/// setting this property to true selects the  ...
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsSelected
		{
			get { return this.isSelected; }
			set
			{
				// Assigning the current value again does nothing, so no duplicate add or remove
				// reaches SelectedElements.
				if (this.isSelected != value)
				{
					//now set the selected property
					SetSelection(value);

					if (this.TreeListView != null)
					{
						// Any exception from the collection is caught and discarded; the flag and
						// header state set above stay as they are.
						try
						{
							if (value == true)
							{
								this.TreeListView.SelectedElements.Add(this);
							}
							else
							{
								this.TreeListView.SelectedElements.Remove(this);
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		#endregion
		//make sure that a column and a row header cell is selected
		private void SetHeaderSelection(IHeaderElement headerElement, bool value)
		{
			// A null header element is skipped.
			if (headerElement != null)
			{
				headerElement.IsHeaderSelected = value;
			}
		}

		#region Internal Properties

		/// <summary>
		/// Gets or sets a value indicating the TreeListView this  is attached to
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract TreeListView TreeListView { get; set; }

		#endregion
	}
}
