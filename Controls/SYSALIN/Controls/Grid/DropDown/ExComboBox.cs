/*
 * Pairs a text box with one button that opens a separate drop-down form holding an IDropDownList
 * control, and writes the user's pick back into the text box. The form is built when the window
 * handle is created and shown under the control when the button is clicked. It is hidden, not
 * closed, on focus loss, on hiding, or when the top-level window moves or minimizes, and it is
 * closed only when the handle is destroyed. The list calls back through the host set in
 * SetDropDownControl and reaches DoSelection, which updates Text and Tag and raises ItemSelected.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Buttons;

using SYSALIN.Controls.Grid.Text;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Util;

namespace SYSALIN.Controls.Grid.DropDown
{
    public class ExComboBox : ButtonTextBox, IDropDownHost
    {
        private ExButton button;
        private DropDownForm ddForm;
        private DropDownParent parent;

        private int dropDownWidth;
        private int dropDownHeight;
        /// <summary>
        /// Defaults to DoubleClick. It is copied to the list only when ApplyDropDownRenderer runs,
        /// so a later change reaches the list only after RenderType or MetroColorScheme is set
        /// again or the handle is recreated.
        /// </summary>
        private EnMouseSelectionType mouseSelectionType;

        private IDropDownList dropDownList;

        public ExComboBox()
            : base()
        {
            mouseSelectionType = EnMouseSelectionType.DoubleClick;
            InitializeComponent();
            // Exactly one button is added; the AddButton override below wires its Click to open
            // the drop-down.
            TextButtonDescriptor td = new TextButtonDescriptor("__PF_ComboBox___");
            td.CornerRadius = 0;
            AddButton(td);
        }

        public EnMouseSelectionType MouseSelectionType
        {
            get { return mouseSelectionType; }
            set
            {
                if (mouseSelectionType != value)
                {
                    mouseSelectionType = value;
                }
            }
        }

        public override EnRenderType RenderType
        {
            get
            {
                return base.RenderType;
            }

            set
            {
                base.RenderType = value;
                // Pushes the new render type onto the drop-down list's tree view; this does
                // nothing if the list is not a DropDownList.
                ApplyDropDownRenderer();
            }
        }

        public override MetroScheme MetroColorScheme
        {
            get
            {
                return base.MetroColorScheme;
            }

            set
            {
                base.MetroColorScheme = value;
                // Like RenderType, this keeps the drop-down's tree view on the control's current
                // scheme.
                ApplyDropDownRenderer();
            }
        }

        public override ExButton AddButton(TextButtonDescriptor buttonDescriptor)
        {
            // Existing buttons are cleared first so the new button ends up at index 0, which is
            // where the next lines pick it up.
            if (panButtons.Controls.Count > 0)
                RemoveButtons();

            base.AddButton(buttonDescriptor);

            button = panButtons.Controls[0] as ExButton;
            button.Click += new EventHandler(Button_Click);

            return button;
        }

        /// <summary>
        /// Zero, the default, means the drop-down takes this control's width when shown.
        /// </summary>
        public int DropDownWidth
        {
            get { return dropDownWidth; }
            set { dropDownWidth = value; }
        }

        /// <summary>
        /// Zero, the default, means the drop-down form keeps its own current height.
        /// </summary>
        public int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }

        /// <summary>
        /// Call this before the handle is created, because the list is placed into the drop-down
        /// form only in CreateDropDown, which runs from OnHandleCreated. The list must also be a
        /// Control, since it is cast to one to set Dock. SetHost lets the list call DoSelection
        /// back.
        /// </summary>
        public void SetDropDownControl(IDropDownList control)
        {
            dropDownList = control;
            dropDownList.SetHost(this);
        }

        public IDropDownList GetDropDownList()
        {
            return dropDownList;
        }

        #region IDropDownHost

        /// <summary>
        /// Builds a fresh form each time the handle is created and docks the list so it fills the
        /// form.
        /// </summary>
        private void CreateDropDown()
        {
            ddForm = new DropDownForm();

            if (dropDownList != null)
            {
                Control ctrl = dropDownList as Control;
                ctrl.Dock = DockStyle.Fill;
                // The form is cleared before adding, so the list is its only child.
                ddForm.Controls.Clear();
                ddForm.Controls.Add(ctrl);

                ApplyDropDownRenderer();
            }

            // Hooks the top-level window so that moving or minimizing it hides the drop-down.
            parent = FindParent(this.Handle);

            if (parent != null)
            {
                parent.WindowMove += new EventHandler(parent_ParentWndMove);
                parent.WindowMinimize += new EventHandler(parent_ParentWndMinimizing);
            }
        }

        /// <summary>
        /// Only a DropDownList receives the settings; any other IDropDownList, or none, is left
        /// untouched.
        /// </summary>
        private void ApplyDropDownRenderer()
        {
            Control ctrl = dropDownList as Control;
            if (ctrl is DropDownList)
            {
                DropDownList ddl = ctrl as DropDownList;
                TreeListView tlv = ddl.GetTreeListView();
                ddl.MouseSelectionType = MouseSelectionType;
                tlv.RenderType = RenderType;
                tlv.MetroColorScheme = MetroColorScheme;
            }
        }

        private bool IsDropDownOpened()
        {
            return (ddForm != null && ddForm.Visible);
        }

        private void parent_ParentWndMinimizing(object sender, EventArgs e)
        {
            HideDropDown();
        }

        private void parent_ParentWndMove(object sender, EventArgs e)
        {
            HideDropDown();
        }

        /// <summary>
        /// Requires a created handle, so that ddForm is set, and a parent control. The parent's
        /// client area is converted to screen coordinates and this control's bounds are added, so
        /// the form opens just below it. For example, a parent client origin at screen (100, 200)
        /// and Bounds (10, 20, 213, 24) give the location (110, 244).
        /// </summary>
        public void ShowDropDownForm()
        {
            // Does nothing while the form is visible, so repeated clicks do not move it.
            if (!IsDropDownOpened())
            {
                Rectangle rect = this.Parent.RectangleToScreen(this.Parent.ClientRectangle);
                ddForm.Location = new Point(rect.Left + this.Bounds.Left, rect.Top + this.Bounds.Bottom);
                ddForm.Width = (this.DropDownWidth == 0) ? this.Width : this.DropDownWidth;
                ddForm.Height = (this.DropDownHeight == 0) ? ddForm.Height : this.DropDownHeight;
                // The top-level window found by FindParent is passed as the owner.
                ddForm.Show(parent);
            }
        }

        /// <summary>
        /// Hides rather than closes, so the same form and list are reused on the next open. Does
        /// nothing before the form exists.
        /// </summary>
        public void HideDropDown()
        {
            if (ddForm != null)
            {
                ddForm.Hide();
            }
        }

        /// <summary>
        /// Called only from OnHandleDestroyed; a later handle creation builds a new form.
        /// </summary>
        private void DestroyDropDown()
        {
            if (ddForm != null)
            {
                ddForm.Controls.Clear();
                ddForm.Close();
                ddForm = null;
            }

            if (parent != null)
            {
                parent.WindowMove -= new EventHandler(parent_ParentWndMove);
                parent.WindowMinimize -= new EventHandler(parent_ParentWndMinimizing);
                parent.ReleaseHandle();
                parent = null;
            }
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Leaving, losing focus, or this control or its parent becoming hidden all hide the open
        /// list.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            HideDropDown();
            base.OnLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            HideDropDown();
            base.OnLostFocus(e);
        }

        protected override void OnParentVisibleChanged(EventArgs e)
        {
            if (!this.Parent.Visible)
            {
                HideDropDown();
            }

            base.OnParentVisibleChanged(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!this.Visible)
            {
                HideDropDown();
            }

            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Walks GetParent up from this handle until it returns zero. The last non-zero handle is
        /// the top-level window, which is wrapped in a new DropDownParent, so the result is never
        /// null.
        /// </summary>
        private DropDownParent FindParent(IntPtr handle)
        {
            DropDownParent ddParent = null;
            IntPtr ph = IntPtr.Zero;
            IntPtr h = handle;
            while (h != IntPtr.Zero)
            {
                ph = h;
                h = WinAPI.GetParent(h);
            }

            ddParent = new DropDownParent();
            ddParent.AssignHandle(ph);

            return ddParent;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Runs after the base so that this.Handle exists for FindParent to walk from.
            CreateDropDown();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            DestroyDropDown();
            base.OnHandleDestroyed(e);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            ShowDropDownForm();
        }

        private void InitializeComponent()
        {
            this.panText.SuspendLayout();
            this.SuspendLayout();
            // 
            // textbox
            // 
            this.textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textbox_KeyDown);
            // 
            // ExComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExComboBox";
            this.Size = new System.Drawing.Size(213, 24);
            this.panText.ResumeLayout(false);
            this.panText.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Backing delegate for ItemSelected, raised in DoSelection.
        /// </summary>
        private EventHandler<DropDownSelectionEventArgs> _EventHandler;

        public event EventHandler<DropDownSelectionEventArgs> ItemSelected
        {
            add { _EventHandler += value; }
            remove { _EventHandler -= value; }
        }

        /// <summary>
        /// Entry point for the list once an item is picked. The form is hidden first, then Text and
        /// Tag take the selection's values before ItemSelected fires, so handlers already see the
        /// new text.
        /// </summary>
        public virtual void DoSelection(DropDownSelection selection)
        {
            HideDropDown();

            textbox.Text = selection.Text;
            this.Tag = selection.Tag;

            if (_EventHandler != null)
            {
                _EventHandler(this, new DropDownSelectionEventArgs(selection));
            }
        }

        /// <summary>
        /// Forwards key presses from the inner text box so KeyDown handlers attached to the combo
        /// box itself receive them.
        /// </summary>
        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        #endregion
    }
}
