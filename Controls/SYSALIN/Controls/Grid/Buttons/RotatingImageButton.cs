using System;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SYSALIN.Controls.Grid.Util;
using SYSALIN.Controls.Grid.Slider;
using SYSALIN.Controls.Grid.Events;
using SYSALIN.Controls.Grid.Properties;

namespace SYSALIN.Controls.Grid.Buttons {
    public class RotatingImageButton : Control {

        private System.ComponentModel.IContainer components;
        Timer timerRotate = new Timer();
        Image image = Resources.MetroArrow_White_Left;
        int angle; // The current angle
        int startAngle; // The initial start angle
        int angleRange = 180; // The range from the start angle to the end angle
        SwitchState state;

        Image rotatedImage;
        Image fixedImage = Resources.MetroArrow_White_Fixed;
        SwitchState newState;
        public RotatingImageButton() {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.UserPaint, true);


            this.BackColor = Color.Transparent;
            LicenseCheck.Check();

            this.timerRotate.Tick += new EventHandler(this.TimeRotate_Tick);
            this.timerRotate.Interval = 15;
            this.timerRotate.Enabled = false;
            newState = this.State;
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // RotatingImageButton
            // 
            this.Name = "RotatingImageButton";
            this.Size = new System.Drawing.Size(42, 42);
            this.ResumeLayout(false);
        }

        private void TimeRotate_Tick(object sender, EventArgs e) {

            int newAngle = 0;

            // Check for switch to State2
            if (newState == SwitchState.State2) {
                newAngle = Angle + 10;
                if (newAngle >= StartAngle + AngleRange) {
                    newAngle = StartAngle + AngleRange;
                    timerRotate.Stop();
                    this.state = newState;
                }

            }
            else { // Switch to State1
                newAngle = Angle - 10;
                if (newAngle <= StartAngle) {
                    newAngle = StartAngle;
                    timerRotate.Stop();
                    this.state = newState;
                }
            }

            Angle = newAngle;
        }

        private void SetNewAngle() {
            if (State == SwitchState.State2) {
                Angle = StartAngle + AngleRange;
                return;
            }
            Angle = StartAngle;
        }

        internal Image RotatedImage {
            get {
                if (rotatedImage == null)
                    rotatedImage = this.Image;
                return rotatedImage;
            }
        }

        public event EventHandler<SwitchEventArgs> StateChanged;
        public virtual void OnStateChanged(object sender, SwitchState state) {
            if (StateChanged != null) {
                StateChanged(this, new SwitchEventArgs(state));
            }
        }

        /// <summary>
        /// Returns or sets the amount of time in milliseconds between iterations of the animation.
        /// </summary>
        public int AnimationDelay {
            get {
                return this.timerRotate.Interval;
            }
            set {                
                this.timerRotate.Interval = value;
            }
        }


        /// <summary>
        /// Returns or sets the current state of the Rotated Image Button.
        /// </summary>
        public SwitchState State {
            get {
                return state;
            }
            set {
                if (this.newState != value) {

                    if (this.DesignMode) {
                        this.state = newState = value;
                        SetNewAngle();
                        return;
                    }
                    newState = value;
                    OnStateChanged(this, newState);
                    timerRotate.Stop();
                    timerRotate.Start();
                }
            }
        }
        /// <summary>
        /// Returns or sets the current angle.
        /// </summary>
        internal int Angle {
            get {
                return this.angle;
            }
            set {
                if (this.angle != value) {                    
                    this.angle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Returns or sets the first angle of the rotation where rotation starts.
        /// </summary>
        public int StartAngle {
            get {
                return this.startAngle;
            }
            set {
                if (this.startAngle != value) {
                    this.startAngle = value;
                    SetNewAngle();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Returns or sets the angle range which defines the possible and visible area of the rotation.
        /// </summary>
        public int AngleRange {
            get {
                return this.angleRange;
            }
            set {
                if (this.angleRange != value) {
                    this.angleRange = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns or sets the Image that will be rotated.
        /// </summary>
        [Description("The rotating image")]
        [DefaultValue(null)]
        public Image Image {
            get {
                return this.image;
            }
            set {
                if (this.image != value) {
                    this.image = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Returns or sets the background image that will be the container where the RotatingImage is placed.
        /// </summary>
        [Description("The fixed image")]
        [DefaultValue(null)]
        public Image FixedImage {
            get {
                return this.fixedImage;
            }
            set {
                if (this.fixedImage != value) {
                    this.fixedImage = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Toggles between the two possible states
        /// </summary>
        public void ToggleState() {
            if (newState == SwitchState.State1) {
                State = SwitchState.State2;
            }
            else {
                State = SwitchState.State1;
            }
        }

        /// <summary>
        /// On a mouse up event, toggle the button state.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            ToggleState();
        }

        /// <summary>
        /// Render the image
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            Image roundedImage = GraphicUtil.RotateImage(RotatedImage, Angle);

            if (FixedImage != null)
                g.DrawImage(FixedImage, 0, 0, FixedImage.Width, FixedImage.Height);
            g.DrawImage(roundedImage, 0, 0, RotatedImage.Width, RotatedImage.Height);
            roundedImage.Dispose();
        }
    }
}
