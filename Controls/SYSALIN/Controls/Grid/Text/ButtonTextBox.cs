/*
 * A composite text box: a borderless TextBox fills the left panel, and a right-docked panel holds
 * a row of ExButton controls made from descriptors. AddButton widens that panel, places each new
 * button after the earlier ones and stores its descriptor in Tag. A click raises ButtonClicked
 * carrying that descriptor. The control paints its own fill and border through a
 * ButtonTextBoxRenderer. Render type and Metro colour scheme pass down to every button, and text,
 * alignment, password and colour settings pass through to the inner TextBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid.Render;

namespace SYSALIN.Controls.Grid.Text
{
    [Designer(typeof(ButtonTextBoxControlDesigner))]
    public class ButtonTextBox : UserControl, IRenderSupport
    {
        #region .  private/protected member(s)  .
        
        private IContainer components;
        protected Panel panButtons;
        protected Panel panText;
        protected TextBox textbox;
        /// <summary>
        /// Counts buttons added since the last RemoveButtons; AddButton uses it to compute each new
        /// button's Left.
        /// </summary>
        private int buttonCount = 0;
        private ButtonTextBoxRenderer renderer = new ButtonTextBoxRenderer();
        private Color borderColor = Color.Black;
        /// <summary>
        /// The fill colour OnPaint uses. It is kept apart from Control.BackColor, which the
        /// constructor sets to Transparent.
        /// </summary>
        private Color backColor = Color.White;
        private StringAlignment buttonAlignment = StringAlignment.Center;
        private EnRenderType renderType;
        private MetroScheme metroColorScheme;
        
        #endregion //.  private member(s)  .
        #region .  Overriden base members  .
        protected override void Dispose(bool disposing)
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.panButtons = new System.Windows.Forms.Panel();
            this.panText = new System.Windows.Forms.Panel();
            this.textbox = new System.Windows.Forms.TextBox();
            this.panText.SuspendLayout();
            this.SuspendLayout();
            // 
            // panButtons
            // 
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panButtons.Location = new System.Drawing.Point(212, 0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.panButtons.Size = new System.Drawing.Size(1, 24);
            this.panButtons.TabIndex = 1;
            // 
            // panText
            // 
            this.panText.Controls.Add(this.textbox);
            this.panText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panText.Location = new System.Drawing.Point(0, 0);
            this.panText.Name = "panText";
            this.panText.Padding = new System.Windows.Forms.Padding(4);
            this.panText.Size = new System.Drawing.Size(212, 24);
            this.panText.TabIndex = 2;
            // 
            // textbox
            // 
            this.textbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textbox.Location = new System.Drawing.Point(4, 4);
            this.textbox.Name = "textbox";
            this.textbox.Size = new System.Drawing.Size(204, 13);
            this.textbox.TabIndex = 1;
            // 
            // ButtonTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panText);
            this.Controls.Add(this.panButtons);
            this.Name = "ButtonTextBox";
            this.Size = new System.Drawing.Size(213, 24);
            this.panText.ResumeLayout(false);
            this.panText.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion //.  Overriden base members  .
        #region .  public event(s)  .
        
        public event EventHandler<ButtonTextBoxEventArgs> ButtonClicked;
        
        #endregion //.  public event(s)  .
        #region .  Construction and Initialization  .
        public ButtonTextBox()
        {
            InitializeComponent();

            // UserPaint with double buffering makes OnPaint do all drawing, and ResizeRedraw
            // repaints the border whenever the size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // This replaces the White background and FixedSingle border set in
            // InitializeComponent, because the fill and border are drawn in OnPaint instead.
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
            // Forwards the inner box's TextChanged, so handlers on this control see edits typed
            // into it.
            this.textbox.TextChanged += (s, e) => OnTextChanged(e);
        }
        #endregion //.  Construction and Initialization  .
        #region .  public method(s) .
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // One pixel smaller in each direction so the right and bottom border lines fall inside
            // the client area; for 213x24 this gives width 212 and height 23.
            Rectangle r = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

            // Fills with the backColor field, not BackColor, which is Transparent.
            using (SolidBrush fillBrush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(fillBrush, ClientRectangle);
            }

            this.renderer.DrawBorder(e.Graphics, r, BorderColor);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            // Keeps the inner TextBox's text colour the same as this control's ForeColor.
            this.textbox.ForeColor = this.ForeColor;
        }

        public void RemoveButtons()
        {
            // Disposing a WinForms control removes it from its parent's Controls, so index 0 moves
            // on to the next button each pass and the loop ends.
            while (this.panButtons.Controls.Count > 0)
            {
                Control button = this.panButtons.Controls[0];
                button.Click -= new EventHandler(Button_Click);
                button.Dispose();
            }
            this.panButtons.Controls.Clear();
            // Width and count go back to zero, so the next AddButton places its button at Left 0.
            this.panButtons.Width = 0;
            this.buttonCount = 0;
        }

        public StringAlignment ButtonAlignment
        {
            get { return this.buttonAlignment;}
            set
            {
                if(this.buttonAlignment != value)
                {
                    this.buttonAlignment = value;
                    // The cast assumes every child of panButtons is an ExButton, which holds while
                    // AddButton alone fills the panel.
                    foreach(ExButton button in this.panButtons.Controls)
                    {
                        SetButtonAlignment(button);
                    }
                }
            }
        }

        public void Clear()
        {
            this.textbox.Clear();
        }

        public TextBox GetTextBox()
        {
            return this.textbox;
        }

        public virtual EnRenderType RenderType
        {
            get { return this.renderType;}
            set
            {
                // Unlike ButtonAlignment, this always updates every button, even when the value is
                // unchanged; choosing Metro also applies the current scheme.
                this.renderType = value;
                foreach (ExButton button in this.panButtons.Controls)
                {
                    button.RenderType = renderType;
                }
                if(renderType == EnRenderType.Metro) ApplyMetroColorScheme();

            }
        }

        public virtual MetroScheme MetroColorScheme
        {
            get { return this.metroColorScheme; }
            set
            {
                if(this.metroColorScheme != value)
                {
                    this.metroColorScheme = value;
                    if(this.RenderType == EnRenderType.Metro) ApplyMetroColorScheme();
                }
            }
        }

        protected virtual void ApplyMetroColorScheme()
        {
            foreach (ExButton button in this.panButtons.Controls)
                button.MetroColorScheme = this.metroColorScheme;
            // Orange, Red and Blue give a gray border, and Black gives dark gray. Any other scheme
            // leaves BorderColor as it is.
            switch (this.metroColorScheme)
            {
                case MetroScheme.Orange:
                    this.BorderColor = Color.Gray;
                    break;
                case MetroScheme.Red:
                    this.BorderColor = Color.Gray;
                    break;
                case MetroScheme.Blue:
                    this.BorderColor = Color.Gray;
                    break;
                case MetroScheme.Black:
                    this.BorderColor = Color.DarkGray;
                    break;
            }
        }

        public virtual ExButton AddButton(TextButtonDescriptor buttonDescriptor)
        {
            ExButton button = new ExButton();
            button.Renderer = this.renderer.GetButtonRenderer();
            button.MetroColorScheme = this.metroColorScheme;
            // For Office2007 the new button keeps its own default render type.
            if (this.renderType != EnRenderType.Office2007) button.RenderType = this.renderType;
            button.Image = buttonDescriptor.Image;
            button.ImageOffset = new Point(0, 0);
            button.CornerRadius = buttonDescriptor.CornerRadius;
            button.Text = "";
            button.DrawFocusRect = false;
            button.Click += new EventHandler(Button_Click);
            button.Width = buttonDescriptor.ButtonSize.Width;
            button.Height = buttonDescriptor.ButtonSize.Height;
            button.ImageSize = buttonDescriptor.ImageSize;
            button.ImageAlign = ContentAlignment.MiddleCenter;

            this.panButtons.Controls.Add(button);
            // Each button takes its width plus a 2-pixel gap. With 20-wide buttons the first goes
            // at Left 0 and the second at Left 22, and the panel grows by 22 for each button. The
            // positions match the panel's growth only while all buttons share one width.
            this.panButtons.Width += button.Width + 2;
            button.Left = this.buttonCount * (button.Width + 2);

            SetButtonAlignment(button);

            // Button_Click reads this descriptor back to tell listeners which button was pressed.
            button.Tag = buttonDescriptor;

            this.buttonCount++;

            return button;
        }

        /// <summary>
        /// Uses this control's Height and Margin, not the panel's. For Center with Height 24 and an
        /// 18-high button, Top becomes 12 - 9 = 3.
        /// </summary>
        private void SetButtonAlignment(ExButton button)
        {
            switch (this.ButtonAlignment)
            {

                case StringAlignment.Near:
                    button.Top = this.Margin.Top;
                    break;
                case StringAlignment.Center:
                    button.Top = (this.Height / 2) - (button.Height / 2);
                    break;
                case StringAlignment.Far:
                    button.Top = this.Height - this.Margin.Bottom - button.Height;
                    break;
            }
        }
        #endregion //.  public method(s) .
        #region .  Properties  .
        public ButtonTextBoxRenderer Renderer
        {
            get { return this.renderer; }
            set 
            {
                this.renderer = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return this.borderColor; }
            set 
            {
                this.borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Changes the painted fill and the inner TextBox background together, so the text area
        /// blends with the frame.
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.backColor;}
            set
            {
                this.backColor = value;
                this.textbox.BackColor = value;
                Invalidate();
            }
        }

        #endregion //.  Properties  .
        #region .  Private method(s) .

        private void Button_Click(object sender, EventArgs e)
        {
            // The event is raised only when it has handlers. If the sender's Tag is not a
            // TextButtonDescriptor, Descriptor is null.
            if (this.ButtonClicked != null)
            {
                ButtonTextBoxEventArgs args = new ButtonTextBoxEventArgs();

                args.Descriptor = (sender as Control).Tag as TextButtonDescriptor;

                this.ButtonClicked(this, args);

            }

        }
       
        #endregion //.  Private method(s) .
        #region .  TextBox delegates .
        public bool MultiLine
        {
            get { return this.textbox.Multiline; }
            set { this.textbox.Multiline = value; }
        }
        public char PasswordChar
        {
            get { return this.textbox.PasswordChar; }
            set { this.textbox.PasswordChar = value; }
        }
        public bool UseSysmtemPasswordChar
        {
            get { return this.textbox.UseSystemPasswordChar; }
            set { this.textbox.UseSystemPasswordChar = value; }
        }
        /// <summary>
        /// Reads and writes the inner TextBox, so the control's Text is always the edited text.
        /// </summary>
        public override string Text
        {
            get { return this.GetTextBox().Text; }
            set { this.GetTextBox().Text = value; }
        }
        public HorizontalAlignment TextAlign
        {
            get { return textbox.TextAlign; }
            set { this.textbox.TextAlign = value; }
        }
        #endregion //.  TextBox delegates .
    }
}
