namespace SYSALIN.Controls.NavigationBar {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows.Forms;

	using SYSALIN.Controls.NavigationBar.Design;

	/// <summary>
	/// Subitems are contained in <see cref="NavigationBar.ButtonList"/>s.
	/// Representing links, on clicking a sub item raises the <see cref="NavigationBar.Item.Click"/> event.
	/// </summary>
	/// <remarks>The image must be set!</remarks>
	[ToolboxItem(false)]
	[System.ComponentModel.Designer(typeof(ItemDesigner))]
	public class Item : System.Windows.Forms.ContainerControl {
		private Rectangle imageBounds;
		private Rectangle textBounds;

		private bool hoverText;		// is set when mouse is over the item text area
		private bool hoverImage;	// is set when mouse is over the item image area
		private bool mousePressed;	// is set when mouse button is pressed down

		private Image image;
		private string description;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public bool HoverText {get{return hoverText;} set{hoverText = value;}}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public bool HoverImage {get{return hoverImage;} set{hoverImage = value;}}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public bool MousePressed {get{return mousePressed;} set{mousePressed = value;}}

		/// <summary>
		/// Gets or sets the node text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public override string Text {
            get {
                return base.Text;
            }
            set {
                if(base.Text!=value) {
                    base.Text = value;
                    if(this.Parent != null)
                        this.Parent.Refresh();
                }
            }
        }

		

		/// <summary>
		/// Initializes a new instance of the <see cref="Item"/> class.
		/// </summary>
		/// <param name="text">Text of the new item.</param>
		/// <param name="image">An image that can be displayed with the new item.</param>

      public Item(string text, string description, Image image) {
			Text =text;
			this.description = description;
			Image = image;
			imageBounds = Rectangle.Empty;
			textBounds = Rectangle.Empty;

			hoverImage = false;
			hoverText = false;
			mousePressed = false;
		}

		public Image Image {
			get{return image;}
			set{  
				if(value == null) {
					throw new ArgumentException("Image can't be null");
				}
				image = value;
				if(this.Parent != null)
					this.Parent.Refresh();
			}
		}

		public string Description {
			get{return description;}
			set{description = value;}
		}
		
		public override string ToString() {
			return this.Text;
		}  
		
		
		#region Image
		[System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle ImageBounds {
			get {
				return imageBounds;
			}
			internal set {
				imageBounds = value;
			}
		}
		#endregion
		#region Text
		[System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle TextBounds {
			get {
				return textBounds;
			}
			internal set {
				textBounds = value;
			}
		}
		#endregion
	}
}
