/*
 * Provides a search box: a borderless TextBox hosted inside a bordered control, with a clickable
 * icon at the right and gray placeholder text while the box is empty and unfocused. Typing either
 * restarts a 250 ms timer whose tick sets State, or, when ApplyOnTextChange is off, quietly resets
 * the state until Return is pressed. Setting State raises SearchStateChanged and repaints the icon
 * for Search or Searching, and clicking the icon switches between the two states. A locked flag
 * makes the TextChanged handler skip text the control writes itself. UpdateLayout sizes the
 * TextBox, the icon area and the control height from the offsets and the icon size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Properties;
using SYSALIN.Controls.Grid.Filter;

namespace SYSALIN.Controls.Grid.Filter
{
  [ToolboxBitmap(typeof(FilterTextBox), "SYSALIN.Controls.Grid.Filter.FilterTextBox.bmp")]
  public class FilterTextBox : Control
  {

    private System.ComponentModel.IContainer components;
    private TextBox textBox;
    SearchState state;
    Rectangle buttonBounds;
    Timer timer;
    string emptyText;
    /// <summary>
    /// This is set before the control writes the text itself, so the next TextChanged neither
    /// starts the timer nor resets the state; that handler clears it again.
    /// </summary>
    bool locked;
    Image imageSearch;
    Image imageSearching;
    Point offsetText;
    Point offsetIcon;
    Color emptyTextForeColor;
    bool applyOnTextChange;


    protected override void Dispose(bool disposing)
    {
      // The timer is created directly rather than added to components, so it has to be disposed
      // here on its own.
      if (disposing && timer != null) timer.Dispose();
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    public FilterTextBox()
    {
      buttonBounds = Rectangle.Empty;
      timer = new Timer();
      emptyText = "";
      imageSearch = Resources.SearchBox_Glass;
      imageSearching = Resources.SearchBox_Finished;
      offsetText = new Point(3, 4);
      offsetIcon = new Point(1, 1);
      emptyTextForeColor = Color.Gray;
      applyOnTextChange = true;

      InitializeComponent();

      SetStyle(ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

      BackColor = Color.White;

      textBox = new TextBox();
      textBox.Name = "txtFilter";
      textBox.Size = new Size(150, 25);
      textBox.Location = new Point(3, 4);
      textBox.BorderStyle = BorderStyle.None;

      timer.Tick += new EventHandler(timer_Tick);
      // Each text change restarts this timer, so State changes only after typing has paused for
      // 250 ms.
      timer.Interval = 250;
      timer.Enabled = false;

      textBox.GotFocus += new EventHandler(FilterTextBox_GotFocus);
      textBox.LostFocus += new EventHandler(FilterTextBox_LostFocus);
      textBox.TextChanged += new EventHandler(textBox_TextChanged);
      textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);

      // These are starting bounds for the icon; UpdateLayout later sets its real size and position
      // from ImageSearch and OffsetIcon.
      buttonBounds = new Rectangle(0, 1, 18, 18);
      this.Controls.Add(textBox);
    }

    public string EmptyText
    {
      get { return emptyText; }
      set
      {
        if (emptyText != value)
        {
          emptyText = value;
          Invalidate(); //repaint control
        }
      }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      // Once the handle exists the placeholder can be shown, unless the box already has focus.
      UpdateText(EmptyText);
    }

    public Color EmptyTextForeColor
    {
      get { return emptyTextForeColor; }
      set
      {
        if (emptyTextForeColor != value)
        {
          emptyTextForeColor = value;
          Invalidate(); //repaint control
        }
      }
    }

    public Point OffsetText
    {
      get { return offsetText; }
      set
      {
        if (offsetText != value)
        {
          offsetText = value;
          UpdateLayout();
          Invalidate(); //repaint control
        }
      }
    }

    public Point OffsetIcon
    {
      get { return offsetIcon; }
      set
      {
        if (offsetIcon != value)
        {
          offsetIcon = value;
          UpdateLayout();
          Invalidate(); //repaint control
        }
      }
    }

    public Image ImageSearch
    {
      get { return imageSearch; }
      set
      {
        if (imageSearch != value)
        {
          imageSearch = value;
          UpdateLayout();
          Invalidate(); //repaint control
        }
      }
    }

    public Image ImageSearching
    {
      get { return imageSearching; }
      set
      {
        if (imageSearching != value)
        {
          imageSearching = value;
          UpdateLayout();
          Invalidate(); //repaint control
        }
      }
    }

    /// <summary>
    /// Clears the inner text under the lock so no search is started, then shows the placeholder.
    /// </summary>
    public override void ResetText()
    {
      //Internal reset
      locked = true;
      textBox.Text = "";
      UpdateText(EmptyText);
    }

    /// <summary>
    /// Rewrites the text only when IsEmpty holds: a focused box is blanked for typing, an unfocused
    /// one shows EmptyText, and user text is left alone. The lock keeps this write from counting as
    /// typing.
    /// </summary>
    void UpdateText(string text)
    {
      if (GetTextBox() != null)
      {
        if (IsEmpty)
        {
          locked = true;
          //set empty text
          string s = textBox.Focused ? "" : EmptyText;
          GetTextBox().Text = s;
          locked = false;
        }

        UpdateForeColor();
      }
    }

    void UpdateForeColor()
    {
      if (IsEmpty)
      {
        GetTextBox().ForeColor = EmptyTextForeColor;
      }
      else
      {
        GetTextBox().ForeColor = ForeColor;
      }
    }

    public TextBox GetTextBox()
    {
      return textBox;
    }

    /// <summary>
    /// Runs once per pause in typing: the timer stops itself, then State raises SearchStateChanged.
    /// The state becomes Search when the box is empty or shows the placeholder, and Searching
    /// otherwise.
    /// </summary>
    void timer_Tick(object sender, EventArgs e)
    {
      timer.Enabled = false;
      if (IsEmpty)
      {
        State = SearchState.Search;
      }
      else
      {
        State = SearchState.Searching;
      }
    }

    void textBox_TextChanged(object sender, EventArgs e)
    {
      if (!locked)
      {
        if (ApplyOnTextChange)
        {
          // Stopping and then starting the timer resets its interval, so rapid typing keeps
          // postponing the tick.
          timer.Enabled = false;
          timer.Enabled = true;
        }
        else
        {
          // Without live filtering, editing the text drops the icon back to Search without raising
          // SearchStateChanged; Return then applies the search.
          SetStateInternal(SearchState.Search);
        }
      }
      locked = false;
    }

    void textBox_KeyUp(object sender, KeyEventArgs e)
    {
      UpdateForeColor();

      // Return applies the search only when live filtering is off; when it is on, the timer does
      // this instead.
      if (!ApplyOnTextChange && e.KeyCode == Keys.Return)
      {
        State = IsEmpty ? SearchState.Search : SearchState.Searching;
        e.Handled = true;
      }
    }

    public bool ApplyOnTextChange
    {
      get { return applyOnTextChange; }
      set { applyOnTextChange = value; }
    }

    public event EventHandler SearchGotFocus;
    public event EventHandler SearchLostFocus;
    public event EventHandler<SearchFilterEventArgs> SearchStateChanged;


    void FilterTextBox_LostFocus(object sender, EventArgs e)
    {
      UpdateText(EmptyText);
      if (SearchLostFocus != null)
      {
        // While the pointer is over the icon, SearchLostFocus is not raised.
        if (!this.hoverButton)
        {
          SearchLostFocus(this, EventArgs.Empty);
        }
      }
    }

    void FilterTextBox_GotFocus(object sender, EventArgs e)
    {
      UpdateText("");
      if (SearchGotFocus != null)
      {
        SearchGotFocus(this, EventArgs.Empty);
      }
    }

    public bool IsEmpty
    {
      // Text equal to EmptyText counts as empty, so typing exactly the placeholder is treated the
      // same as no filter.
      get { return String.IsNullOrEmpty(textBox.Text) || textBox.Text == EmptyText; }
    }

    Color borderColor = Color.FromArgb(165, 172, 181);
    public Color BorderColor
    {
      get { return borderColor; }
      set
      {
        borderColor = value;
      }
    }

    public SearchState State
    {
      get { return state; }
      // Raises SearchStateChanged on every set, even when the state is unchanged; SetStateInternal
      // changes the state without the event.
      set
      {
        state = value;

        if (SearchStateChanged != null)
        {
          SearchFilterEventArgs args = new SearchFilterEventArgs(this.State);
          SearchStateChanged(this, args);
        }

        Invalidate();//repaint control
      }
    }

    internal void SetStateInternal(SearchState state)
    {
      this.state = state;
      Invalidate();//repaint control
    }

    protected override void OnResize(EventArgs e)
    {
      UpdateLayout();

      base.OnResize(e);
      Invalidate();//repaint control
    }

    void UpdateLayout()
    {
      // The icon box takes its size from ImageSearch, and the Searching image is drawn at the same
      // position.
      buttonBounds.Width = ImageSearch.Width;
      buttonBounds.Height = ImageSearch.Height;

      if (textBox != null)
      {
        // For a 200-pixel control with OffsetText.X 3, OffsetIcon.X 1 and an 18-pixel icon, the
        // TextBox gets 200 - 3 - 3 - 1 - 18 = 175 pixels and the icon starts at x 181.
        textBox.Width = Width - offsetText.X - 3 - OffsetIcon.X - buttonBounds.Width;
        textBox.Location = OffsetText;
        // Height becomes the taller of the text line and the icon, each padded by its Y offset at
        // top and bottom.
        Height = Math.Max(OffsetText.Y + textBox.Height + OffsetText.Y, OffsetIcon.Y + buttonBounds.Height + offsetIcon.Y);
      }
      buttonBounds.X = Width - OffsetIcon.X - buttonBounds.Width;
      buttonBounds.Y = OffsetIcon.Y;
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      ControlPaint.DrawBorder(pe.Graphics, ClientRectangle, BorderColor, 1, ButtonBorderStyle.Solid,
                                                               BorderColor, 1, ButtonBorderStyle.Solid,
                                                               BorderColor, 1, ButtonBorderStyle.Solid,
                                                               BorderColor, 1, ButtonBorderStyle.Solid);


      Graphics g = pe.Graphics;
      switch (State)
      {
        case SearchState.Search:
          DrawSearchIcon(g, ImageSearch);
          break;
        case SearchState.Searching:
          DrawSearchIcon(g, ImageSearching);
          break;
      }

      base.OnPaint(pe);
    }

    private void DrawSearchIcon(Graphics g, Image image)
    {
      int x = buttonBounds.X;
      int y = OffsetIcon.Y;
      //Draw Search Image
      g.DrawImage(image, x, y);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      hoverButton = false;

      base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      mousePressed = true;
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      mousePressed = false;
      SetButtonHover(e);

      // A click counts only when the button is released over the icon. From Search the state moves
      // to Searching if there is text; from Searching it returns to Search. UpdateText brings back
      // the placeholder only if the text is already empty.
      if (hoverButton)
      {
        if (State == SearchState.Search)
        {
          State = IsEmpty ? SearchState.Search : SearchState.Searching;
        }
        else
        {
          UpdateText(EmptyText);
          State = SearchState.Search;
        }
      }

      base.OnMouseUp(e);
    }

    public override string Text
    {
      get
      {
        // While the placeholder is shown, reads return an empty string, so callers never get
        // EmptyText as a filter.
        if (IsEmpty)
        {
          return String.Empty;
        }
        else
        {
          return textBox.Text;
        }
      }
      set
      {
        // Writes straight to the inner TextBox, so the change passes through TextChanged just like
        // typing.
        textBox.Text = value;
      }
    }

    bool mousePressed;
    bool hoverButton;
    protected override void OnMouseMove(MouseEventArgs e)
    {
      // While a button is held the hover state stays fixed; OnMouseUp recomputes it.
      if (!mousePressed)
      {
        SetButtonHover(e);
      }

      base.OnMouseMove(e);
    }

    private void SetButtonHover(MouseEventArgs e)
    {
      // Shows the hand cursor over the icon and records hoverButton, which OnMouseUp and the
      // lost-focus handler read.
      if (buttonBounds.Contains(e.Location))
      {
        hoverButton = true;
        this.Cursor = Cursors.Hand;
      }
      else
      {
        hoverButton = false;
        this.Cursor = Cursors.Default;
      }
    }
  }
}
