/*
 * Exposes the grid's public events and the virtual methods that raise them. Each event's add and
 * remove accessors store handlers in a private delegate field, and the matching On method reads
 * that same field. Each On method copies the field into a local before the null check, so a
 * handler removed between the check and the call cannot cause a null invocation.
 * OnAfterCellValueChange first writes the new value back into the bound list item through the
 * currency manager and only then notifies handlers. OnRowDetailsPaint works out where a row's
 * details strip and details area lie, then lets subscribers draw the area.
 */
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Render;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid
{
    public partial class TreeListView : Control, IRenderSupport
    {
        #region event handler fields
        private AfterRowDisplayEventHandler afterRowDisplayHandler;
        private BeforeRowDisplayEventHandler beforeRowDisplayHandler;
        private BeforeRowAddEventHandler beforeRowAddHandler;
        private BeforeRowExpandEventHandler beforeRowExpandHandler;
        private BeforeRowRemoveEventHandler beforeRowRemoveHandler;
        private AfterCellValueChangeEventHandler afterCellValueChangeHandler;
        private BeforeCellValueChangeEventHandler beforeCellValueChangeHandler;
        private EditorInitializedEventHandler editorInitializedHandler;
        private KeyEventHandler editorKeyDownHandler;
        private KeyEventHandler editorKeyUpHandler;
        private BeforeSelectionChangeEventHandler beforeSelectionChangeHandler;
        private AfterSelectionChangeEventHandler afterSelectionChangeHandler;
        private DoubleClickEventHandler doubleClickElementHandler;
        private RowDetailsPaintEventHandler rowDetailsPaintHandler;
        private ClickEventHandler clickElementHandler;
        #endregion

        /// <summary>
        /// Handlers subscribed here are kept in afterRowDisplayHandler, which OnAfterRowDisplay reads;
        /// the other events below follow the same pairing between accessor field and On method.
        /// </summary>
        [Description("Event is raised after a row is displayed")]
        public event AfterRowDisplayEventHandler AfterRowDisplay
        {
            add { this.afterRowDisplayHandler += value; }
            remove { this.afterRowDisplayHandler -= value; }
        }

        [Description("Event is raised before a row is displayed")]
        public event BeforeRowDisplayEventHandler BeforeRowDisplay
        {
            add { this.beforeRowDisplayHandler += value; }
            remove { this.beforeRowDisplayHandler -= value; }
        }

        [Description("Event is raised before a row is added")]
        public event BeforeRowAddEventHandler BeforeRowAdd
        {
            add { this.beforeRowAddHandler += value; }
            remove { this.beforeRowAddHandler -= value; }
        }

        [Description("Event is raised before a row is expanded")]
        public event BeforeRowExpandEventHandler BeforeRowExpand
        {
            add { this.beforeRowExpandHandler += value; }
            remove { this.beforeRowExpandHandler -= value; }
        }

        [Description("Event is raised before a row is removed")]
        public event BeforeRowRemoveEventHandler BeforeRowRemove
        {
            add { this.beforeRowRemoveHandler += value; }
            remove { this.beforeRowRemoveHandler -= value; }
        }

        [Description("Event is raised after a cell-value has changed")]
        public event AfterCellValueChangeEventHandler AfterCellValueChange
        {
            add { this.afterCellValueChangeHandler += value; }
            remove { this.afterCellValueChangeHandler -= value; }
        }

        [Description("Event is raised before a cell-value is changed")]
        public event BeforeCellValueChangeEventHandler BeforeCellValueChange
        {
            add { this.beforeCellValueChangeHandler += value; }
            remove { this.beforeCellValueChangeHandler -= value; }
        }

        [Description("Event is raised when the editor is initialized")]
        public event EditorInitializedEventHandler EditorInitialized
        {
            add { this.editorInitializedHandler += value; }
            remove { this.editorInitializedHandler -= value; }
        }

        [Description("KeyDown is raised from editor")]
        public event KeyEventHandler EditorKeyDown
        {
            add { this.editorKeyDownHandler += value; }
            remove { this.editorKeyDownHandler -= value; }
        }

        [Description("KeyUp is raised from editor")]
        public event KeyEventHandler EditorKeyUp
        {
            add { this.editorKeyUpHandler += value; }
            remove { this.editorKeyUpHandler -= value; }
        }

        [Description("Event is raised before the selection changes")]
        public event BeforeSelectionChangeEventHandler BeforeSelectionChange
        {
            add { this.beforeSelectionChangeHandler += value; }
            remove { this.beforeSelectionChangeHandler -= value; }
        }

        [Description("Event is raised before the selection has changed")]
        public event AfterSelectionChangeEventHandler AfterSelectionChange
        {
            add { this.afterSelectionChangeHandler += value; }
            remove { this.afterSelectionChangeHandler -= value; }
        }

        [Description("Event is raised when an element is doubleclicked")]
        public event DoubleClickEventHandler DoubleClickElement
        {
            add { this.doubleClickElementHandler += value; }
            remove { this.doubleClickElementHandler -= value; }
        }

        [Description("Event is raised when row-details are painted")]
        public event RowDetailsPaintEventHandler RowDetailsPaint
        {
            add { this.rowDetailsPaintHandler += value; }
            remove { this.rowDetailsPaintHandler -= value; }
        }

        public event ClickEventHandler ClickElement
        {
            add { this.clickElementHandler += value; }
            remove { this.clickElementHandler -= value; }
        }

        /// <summary>
        /// Handlers are raised even when DataSource is null; when the write-back fails, the edit
        /// is rolled back and they see e.Cancel set, as for a vetoed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAfterCellValueChange(CellCancelEventArgs e)
        {
            // Rows without a bound index (the filter row) have no list item to write to, and a
            // vetoed value is not written.
            if (this.DataSource != null && !e.Cancel && e.Cell.ParentRow.BoundIndex.HasValue)
            {
                object item = this.dataBindingMgr.CurrencyManager.List[e.Cell.ParentRow.BoundIndex.Value];
                // Find is case-sensitive here (ignoreCase false); if no property matches
                // DataPropertyName, descriptor is null, nothing is written, but EndCurrentEdit
                // still runs.
                PropertyDescriptor descriptor = this.dataBindingMgr.CurrencyManager.GetItemProperties().Find(e.Cell.ParentColumn.DataPropertyName, false);
                try
                {
                    if ((item != null) && (descriptor != null))
                    {
                        descriptor.SetValue(item, e.NewValue);
                    }
                    // Commits the pending edit; an exception from SetValue or from the commit
                    // lands in the catch, which rolls the edit back and swallows the exception.
                    this.dataBindingMgr.CurrencyManager.EndCurrentEdit();
                }
                catch (Exception)
                {
                    this.dataBindingMgr.CurrencyManager.CancelCurrentEdit();
                    e.Cancel = true;
                }
            }
            // The local copy keeps the null check and the call on the same delegate instance.
            AfterCellValueChangeEventHandler handler = this.afterCellValueChangeHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// RowEventArgs is allocated only when someone has subscribed, so rows shown with no
        /// listeners cost no allocation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAfterRowDisplay(TreeListRow row)
        {
            AfterRowDisplayEventHandler handler = this.afterRowDisplayHandler;
            if (handler != null)
            {
                RowEventArgs e = new RowEventArgs(row);
                handler(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAfterSelectionChanged(TreeListElementEventArgs e)
        {
            AfterSelectionChangeEventHandler handler = this.afterSelectionChangeHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The method returns nothing; whatever a handler sets on the cancel arguments stays in e
        /// for the code that passed it in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeCellValueChange(CellCancelEventArgs e)
        {
            BeforeCellValueChangeEventHandler handler = this.beforeCellValueChangeHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// As with the other cancel events, the decision is left in e and is not acted on here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeRowAdd(RowCancelEventArgs e)
        {
            BeforeRowAddEventHandler handler = this.beforeRowAddHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeRowDisplay(TreeListRow row)
        {
            BeforeRowDisplayEventHandler handler = this.beforeRowDisplayHandler;
            if (handler != null)
            {
                RowEventArgs e = new RowEventArgs(row);
                handler(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeRowExpand(RowExpandEventArgs e)
        {
            BeforeRowExpandEventHandler handler = this.beforeRowExpandHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Handlers can mark e to veto removal; this method only delivers it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeRowRemove(RowCancelEventArgs e)
        {
            BeforeRowRemoveEventHandler handler = this.beforeRowRemoveHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Receives cancel arguments; with no handlers, e is returned untouched and the selection
        /// change is not vetoed by this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeSelectionChange(TreeListElementCancelEventArgs e)
        {
            BeforeSelectionChangeEventHandler handler = this.beforeSelectionChangeHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Handlers are those of DataBindingComplete; the arguments carry only the kind of list
        /// change that finished binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDataBindingComplete(System.ComponentModel.ListChangedType listChangedType)
        {
            DataBindingCompleteEventHandler handler = this.DataBindingComplete;
            if (handler != null)
            {
                TreeListBindingCompleteEventArgs args = new TreeListBindingCompleteEventArgs(listChangedType);
                handler(this, args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDoubleClick(TreeListElementEventArgs e)
        {
            DoubleClickEventHandler handler = this.doubleClickElementHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEditorInitialized(EditorEventArgs e)
        {
            EditorInitializedEventHandler handler = this.editorInitializedHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Unlike the other raisers, the editor key events pass on the original sender rather than
        /// this control, so handlers see the editor as sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            KeyEventHandler handler = this.editorKeyDownHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEditorKeyUp(object sender, KeyEventArgs e)
        {
            KeyEventHandler handler = this.editorKeyUpHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Draws only when a subscriber exists, the row is non-null and it has RowDetails;
        /// otherwise DetailsExpansionBounds is left as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRowDetailsPaint(TreeListRow row, Graphics g)
        {
            if ((this.rowDetailsPaintHandler != null) && ((row != null) && (row.RowDetails != null)))
            {
                // The strip starts one pixel inside the row's left edge at its bottom and is
                // indicator height plus one tall; e.g. Bounds Left 10, Right 210, Bottom 100 with
                // indicator height 8 gives (11,100)-(210,109). It is stored on the row even when
                // the indicator height is zero.
                row.DetailsExpansionBounds = Rectangle.FromLTRB(row.Bounds.Left + 1, row.Bounds.Bottom, row.Bounds.Right, (row.Bounds.Bottom + 1) + row.RowDetails.ExpansionIndicatorHeight);
                if (row.RowDetails.ExpansionIndicatorHeight > 0)
                {
                    // The indicator is painted in its hover state only when this row is the one
                    // recorded in hoveredRowDetailsExpansionIndicator.
                    this.Renderer.PaintRowDetailsExpansionIndicator(g, row, row == this.hoveredRowDetailsExpansionIndicator);
                }
                if (row.RowDetails.IsExpanded)
                {
                    Rectangle detailsExpansionBounds = row.DetailsExpansionBounds;
                    // The details area runs from the strip's bottom for RowDetails.Height minus
                    // the indicator height; continuing the example, Height 60 gives top 109 and
                    // bottom 109 + 60 - 8 = 161, a 52-pixel area.
                    Rectangle rectangle2 = Rectangle.FromLTRB(detailsExpansionBounds.Left, row.DetailsExpansionBounds.Bottom, row.DetailsExpansionBounds.Right, (row.DetailsExpansionBounds.Bottom + row.RowDetails.Height) - row.RowDetails.ExpansionIndicatorHeight);
                    RowDetailsEventArgs e = new RowDetailsEventArgs(row, g, rectangle2);
                    // rowDetailsPaintHandler was null-checked on entry, so it is invoked directly; subscribers paint
                    // into the area through the Graphics they are given.
                    this.rowDetailsPaintHandler(this, e);
                }
            }
        }
    }
}
