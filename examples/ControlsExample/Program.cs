/*
 * Example program of the control library: one tabbed window that creates the library's controls
 * as a caller would. On Windows the window is an ExForm (its own caption and border); elsewhere a
 * plain Form, because ExForm's chrome needs user32.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using SYSALIN.Controls.Common;
using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Buttons;
using SYSALIN.Controls.Grid.Checkbox;
using SYSALIN.Controls.Grid.Container;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.DropDown;
using SYSALIN.Controls.Grid.Export;
using SYSALIN.Controls.Grid.Filter;
using SYSALIN.Controls.Grid.Forms;
using SYSALIN.Controls.Grid.Render;
using SYSALIN.Controls.Grid.Repeater;
using SYSALIN.Controls.Grid.Slider;
using SYSALIN.Controls.Grid.Summary;
using SYSALIN.Controls.Grid.Text;
using SYSALIN.Controls.Misc;
using SYSALIN.Controls.NavigationBar;

namespace ControlsExample
{
    /// <summary>
    /// Builds one window with seven tabs, one per group of controls, and reports what the user does
    /// in a shared status label.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Set in Main after the pages are built. Show is only called from event handlers, which
        /// run once the window is up, so by then it is set.
        /// </summary>
        private static ExLabel status;

        /// <summary>
        /// Windows Forms and its modal dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Form form = Environment.OSVersion.Platform == PlatformID.Win32NT ? new ExForm() : new Form();
            form.Text = "Control library example";
            form.Size = new Size(900, 620);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(GridPage());
            tabs.TabPages.Add(ButtonsPage(form));
            tabs.TabPages.Add(SliderPage());
            tabs.TabPages.Add(TilesPage());
            tabs.TabPages.Add(PanelsPage());
            tabs.TabPages.Add(NavigationPage());
            tabs.TabPages.Add(TextPage());

            status = new ExLabel { Dock = DockStyle.Bottom, Height = 22, Text = "Ready" };
            ComboBox theme = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
            theme.Items.AddRange(new object[] { EnRenderType.Office2007, EnRenderType.Office2010, EnRenderType.Office2010Light, EnRenderType.Metro });
            // Each selection creates a new RenderManager and applies the chosen render type to the
            // whole form. The Metro colour scheme passed is Blue in every case.
            theme.SelectedIndexChanged += (s, e) =>
                new RenderManager { Host = form, RenderType = (EnRenderType)theme.SelectedItem, MetroColorScheme = MetroScheme.Blue }.ApplyRenderSupport();
            // Windows Forms docks from the end of the collection, so status and theme take the
            // bottom and top strips first, and tabs fill what remains.
            form.Controls.AddRange(new Control[] { tabs, theme, status });
            // Set after the handler is attached, so the first render type is applied before the
            // window is shown.
            theme.SelectedIndex = 0;
            Application.Run(form);
        }

        private static void Show(string text)
        {
            status.Text = text;
        }

        /// <summary>A round image of one colour, for the controls that show the caller's images.</summary>
        private static Bitmap Swatch(Color color, int size)
        {
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The circle is inset by one pixel and drawn size - 3 wide, so its anti-aliased
                // edge stays inside the bitmap. For size 16, that is a 13-pixel circle at (1, 1).
                g.FillEllipse(brush, 1, 1, size - 3, size - 3);
            }
            return bitmap;
        }

        private static TabPage Page(string text, params Control[] controls)
        {
            TabPage page = new TabPage(text);
            // The order matters for docked controls: the first control added is docked last, so a
            // Fill control passed first gets the space the others leave.
            page.Controls.AddRange(controls);
            return page;
        }

        private static TreeListRow Row(TreeListView grid, params object[] values)
        {
            // The row is created through the grid, and each value becomes one cell in argument
            // order, matching the column order.
            TreeListRow row = grid.CreateRow();
            foreach (object value in values)
                row.Cells.Add(new TreeListCell(value));
            return row;
        }

        private static TabPage GridPage()
        {
            TreeListView grid = new TreeListView { Dock = DockStyle.Fill, AllowSort = true, ShowGroupBox = true };
            grid.Columns.Add(new TreeListColumn { Text = "Subject", Name = "Subject", Width = 260, AllowEdit = true });
            grid.Columns.Add(new TreeListColumn { Text = "Size (KB)", Name = "Size", Width = 90 });
            grid.Columns.Add(new TreeListColumn { Text = "Folder", Name = "Folder", Width = 120 });
            string[] folders = { "Inbox", "Sent", "Archive" };
            // Six top-level rows, each with one reply child. Sizes run 12, 24, ... 72, and folders
            // cycle Inbox, Sent, Archive, with each child one folder further on: for i = 2 the row
            // is in Archive and its reply in Inbox.
            for (int i = 0; i < 6; i++)
            {
                TreeListRow row = Row(grid, "Project status " + (i + 1), 12 * (i + 1), folders[i % 3]);
                row.Children.Add(Row(grid, "RE: Project status " + (i + 1), 4 + i, folders[(i + 1) % 3]));
                grid.Rows.Add(row);
            }
            grid.Rows[0].IsExpanded = true;
            grid.AddSummarizer(grid.Columns[1], new MaxSummarizer());
            grid.ShowSummaryRow = true;
            // Called after all rows are added and the summary row is switched on.
            grid.ApplyColumnSummarizers();

            GlobalTextFilterControl filter = new GlobalTextFilterControl { TreeList = grid, Dock = DockStyle.Top };
            // Captured by the button lambdas below, so they last as long as the page and are
            // shared between Save layout and Load layout.
            string layout = null;
            bool layoutTreeMode = true;
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            bar.Controls.Add(Button("Group by folder", () =>
            {
                // The reverse of Ungroup, which switches both back on after clearing the grouping.
                grid.TreeMode = false;
                grid.ShowRowHeaders = false;
                grid.GroupByColumns(new List<TreeListColumn> { grid.Columns[2] });
            }));
            bar.Controls.Add(Button("Ungroup", () =>
            {
                grid.GroupByColumns(null);
                grid.TreeMode = grid.ShowRowHeaders = true;
            }));
            bar.Controls.Add(Button("Save layout", () => { layout = grid.SaveSettings(); layoutTreeMode = grid.TreeMode; Show("Layout saved"); }));
            bar.Controls.Add(Button("Load layout", () =>
            {
                if (layout == null)
                {
                    Show("No layout saved yet");
                    return;
                }
                // The layout keeps the grouping but not the tree mode, which grouping needs off.
                grid.TreeMode = layoutTreeMode;
                // Tree mode is restored before LoadSettings, so a saved grouping is applied to a
                // grid that is already in the matching mode.
                grid.LoadSettings(layout);
                Show("Layout loaded");
            }));
            bar.Controls.Add(Button("Export .xls", () =>
            {
                // Every export targets the same file name in the user's temp folder.
                // OpenAfterExport is false, so it isn't opened after export.
                string path = Path.Combine(Path.GetTempPath(), "controls-example.xls");
                new XLExport { OpenAfterExport = false }.ExportFile(grid, path, "Mails");
                Show("Exported to " + path);
            }));
            // The grid is passed first so it fills the space left under the filter and the button
            // bar; the bar, passed last, is docked topmost.
            return Page("Grid", grid, filter, bar);
        }

        private static ExButton Button(string text, Action action)
        {
            ExButton button = new ExButton { Text = text, Size = new Size(110, 26) };
            // The Click handler runs the action without passing on the sender or event arguments.
            button.Click += (s, e) => action();
            return button;
        }

        private static TabPage ButtonsPage(Form owner)
        {
            ExButton dialog = Button("Ask...", () =>
            {
                // ShowDialog(owner) with CenterParent centres the question on the main window. The
                // using block disposes the dialog once ShowDialog returns.
                using (Form ask = new Form { Text = "Question", Size = new Size(260, 120), StartPosition = FormStartPosition.CenterParent })
                {
                    ExButton ok = new ExButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(20, 20) };
                    ExButton cancel = new ExButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(130, 20) };
                    ask.Controls.AddRange(new Control[] { ok, cancel });
                    // AcceptButton makes Enter press OK. Cancel's DialogResult closes the dialog
                    // with Cancel, and closing the window also returns Cancel.
                    ask.AcceptButton = ok;
                    Show("Dialog result: " + ask.ShowDialog(owner));
                }
            });
            dialog.Location = new Point(20, 20);

            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (string item in new[] { "Reply", "Reply all", "Forward" })
                menu.Items.Add(item, null, (s, e) => Show(((ToolStripItem)s).Text));
            ExButton split = Button("Reply", () => Show("Reply"));
            split.IsSplitButton = true;
            split.ContextMenuStrip = menu;
            split.Location = new Point(150, 20);

            ExHyperlink link = new ExHyperlink { Text = "Open the archive", Image = Swatch(Color.SteelBlue, 16), LinkUnderline = EnLinkUnderline.OnHover, Location = new Point(280, 22), Size = new Size(160, 23) };
            link.Click += (s, e) => Show("Link clicked");

            ReflectedImageButton reflected = new ReflectedImageButton { Image = Swatch(Color.OrangeRed, 64), ImageSize = new Size(64, 64), MaxReflectionHeight = 30, Location = new Point(20, 80), Size = new Size(90, 120) };
            reflected.Click += (s, e) => Show("Reflected image button clicked");

            // A triangle pointing right, drawn on a 42-pixel bitmap that matches the size of the
            // fixed swatch.
            Bitmap arrow = new Bitmap(42, 42);
            using (Graphics g = Graphics.FromImage(arrow))
                g.FillPolygon(Brushes.DimGray, new[] { new Point(12, 8), new Point(32, 21), new Point(12, 34) });
            RotatingImageButton rotating = new RotatingImageButton { Image = arrow, FixedImage = Swatch(Color.LightGray, 42), AngleRange = 90, Location = new Point(150, 90) };
            rotating.StateChanged += (s, e) => Show("Rotating button: " + e.State);

            List<Control> controls = new List<Control> { dialog, split, link, reflected, rotating };
            CheckBoxStyle[] styles = { CheckBoxStyle.XP, CheckBoxStyle.Vista, CheckBoxStyle.Office, CheckBoxStyle.Metro };
            for (int i = 0; i < styles.Length; i++)
            {
                // Four boxes spaced 30 pixels apart from y = 80. Only the first (XP) allows the
                // indeterminate third state.
                ExCheckBox box = new ExCheckBox { Text = styles[i] + " style", Style = styles[i], ThreeState = i == 0, Location = new Point(280, 80 + 30 * i), Size = new Size(160, 24) };
                // The sender is cast back to read its own text and state, so the handler doesn't
                // rely on the loop variable.
                box.CheckedChanged += (s, e) => Show(((ExCheckBox)s).Text + ": " + ((ExCheckBox)s).CheckState);
                controls.Add(box);
            }
            return Page("Buttons", controls.ToArray());
        }

        private static TabPage SliderPage()
        {
            List<Control> controls = new List<Control>();
            SliderRendererBase[] sliders = { new SliderRendererBase(), new SliderRendererGradient { ColorType = SliderColorType.Red }, new SliderRendererVolume() };
            ProgressBarRendererBase[] bars = { new ProgressBarRendererXP(), new ProgressBarRendererGradient(), new ProgressBarRendererBattery() };
            // Each slider is paired with the progress bar of the same index, and both start at 30.
            for (int i = 0; i < 3; i++)
            {
                ExSlider slider = new ExSlider { Renderer = sliders[i], Location = new Point(20, 20 + 60 * i), Size = new Size(250, 45), Value = 30 };
                ExProgressBar bar = new ExProgressBar { Renderer = bars[i], Location = new Point(300, 28 + 60 * i), Size = new Size(250, 26), Value = 30 };
                // slider and bar are declared inside the loop body, so each lambda captures its
                // own pair and each slider updates only its own bar.
                slider.ValueChanged += (s, e) => bar.Value = slider.Value;
                controls.Add(slider);
                controls.Add(bar);
            }
            RatingControl rating = new RatingControl { Location = new Point(20, 210), RatedImage = Swatch(Color.Gold, 24), RatedHoverImage = Swatch(Color.Orange, 24), UnratedImage = Swatch(Color.LightGray, 24) };
            // SelectedStarIndex is zero-based, hence the + 1 in the message.
            rating.StarSelected += (s, e) => Show("Rated " + (rating.SelectedStarIndex + 1) + " stars");
            SwitchControl toggle = new SwitchControl { Location = new Point(300, 215), Size = new Size(70, 24) };
            // Shows the switch's own text for the state it has just entered.
            toggle.StateChanged += (s, e) => Show("Switch: " + (e.State == SwitchState.State1 ? toggle.TextState1 : toggle.TextState2));
            controls.Add(rating);
            controls.Add(toggle);
            return Page("Slider", controls.ToArray());
        }

        private static TabPage TilesPage()
        {
            Tile tile = new Tile { Title = "Inbox", IconicText = "Inbox", Icon = Swatch(Color.White, 32), TileColor = EnTileColor.Green, ShowCloseButton = true, Size = new Size(150, 150) };
            tile.CloseClick += (s, e) => Show("Tile close clicked");

            TextImageTile textTile = new TextImageTile { Title = "Calendar", Description = "Team meeting at 10:00", Image = Swatch(Color.Gold, 48), IconicText = "Calendar", Size = new Size(310, 150), TileColor = EnTileColor.Orange, AnimateParts = true };
            textTile.Parts.Add(new TilePart { Title = "Tomorrow", Description = "<b>Review</b> of the <i>export</i>", IsHtmlDescription = true });

            HtmlTile htmlTile = new HtmlTile { Content = "<h2>Notes</h2><p><b>Bold</b>, <i>italic</i> and <font color=\"yellow\">coloured</font> text.</p>", Size = new Size(230, 150), TileColor = EnTileColor.Violet };

            TileFlowLayoutPanel panel = new TileFlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { tile, textTile, htmlTile });
            TileSlide slide = new TileSlide { Dock = DockStyle.Right, Width = 110, BackColor = Color.FromArgb(40, 40, 40), ForeColor = Color.White };
            slide.TileButtonClick += (s, e) => Show("Slide button: " + e.Tile.IconicText);
            // The slide gets two of the three tiles; the HTML tile has no button on it.
            slide.AddTile(tile);
            slide.AddTile(textTile);
            return Page("Tiles", panel, slide);
        }

        private static TabPage PanelsPage()
        {
            StackPanel stack = new StackPanel { Dock = DockStyle.Left, Width = 220, ControlOrientation = Orientation.Vertical, ControlDistance = 6, PaintGradient = true, BackColorFrom = Color.White, BackColorTo = Color.LightSteelBlue };
            foreach (string name in new[] { "Inbox", "Sent items", "Drafts", "Archive", "Deleted items" })
                stack.Controls.Add(new StackPanelItem { Caption = name, Height = 70 });

            ExRepeater repeater = new ExRepeater { Dock = DockStyle.Fill, ItemWidth = 56, ItemHeight = 56 };
            Color[] colors = { Color.Red, Color.Orange, Color.Gold, Color.Green, Color.Teal, Color.Blue, Color.Indigo, Color.Violet };
            for (int i = 0; i < 24; i++)
                repeater.Items.Add(new RepeaterImageItem(Swatch(colors[i % colors.Length], 40)) { Data = i });
            repeater.SelectionChanged += (s, e) => Show("Repeater item " + e.Item.Data);
            // The repeater is passed first so it fills the space left beside the left-docked
            // stack.
            return Page("Panels", repeater, stack);
        }

        private static TabPage NavigationPage()
        {
            ItemPanel items = new ItemPanel { Dock = DockStyle.Fill, FullSelect = true };
            foreach (string name in new[] { "Inbox", "Sent", "Drafts" })
                items.AddItem(new Item(name, name + " folder", Swatch(Color.CornflowerBlue, 32)));
            items.ItemClicked += (s, e) => Show("Item: " + e.Item.Text);

            ExNavigationPanel mail = new ExNavigationPanel { Text = "Mail" };
            mail.Controls.Add(items);
            ExNavigationPanel calendar = new ExNavigationPanel { Text = "Calendar" };
            calendar.Controls.Add(new ExPanel { HeaderText = "Today", Dock = DockStyle.Fill });
            ExNavigationBar navigation = new ExNavigationBar { Dock = DockStyle.Left, Width = 200, Renderer = new Office2007NavigationBarRenderer() };
            navigation.AddPanel(mail);
            navigation.AddPanel(calendar);
            navigation.AddPanel(new ExNavigationPanel { Text = "Contacts" });
            navigation.ExpansionStateChanged += (s, e) => Show("Navigation bar expanded: " + navigation.Expanded);

            // The splitter is linked to the navigation bar it collapses and expands. Its state
            // changes are reported in the status label.
            ExSplitter splitter = new ExSplitter { Dock = DockStyle.Left, ExpandingControl = navigation };
            splitter.StateChanged += (s, e) => Show("Splitter: " + splitter.State);
            ExPanel content = new ExPanel { HeaderText = "Reading pane (click the splitter's grip to collapse the bar)", Dock = DockStyle.Fill };
            // The last control passed docks first, so the navigation bar takes the leftmost strip,
            // the splitter sits beside it and the content fills the rest.
            return Page("Navigation", content, splitter, navigation);
        }

        private static TabPage TextPage()
        {
            ButtonTextBox search = new ButtonTextBox { Location = new Point(20, 20), Size = new Size(260, 24), Text = "search text" };
            search.AddButton(new TextButtonDescriptor("find") { Image = Swatch(Color.SeaGreen, 16) });
            search.AddButton(new TextButtonDescriptor("clear") { Image = Swatch(Color.IndianRed, 16) });
            search.ButtonClicked += (s, e) => Show("Button '" + e.Descriptor.Name + "' with text '" + search.Text + "'");

            DropDownList list = new DropDownList();
            list.AddColumn(new TreeListColumn { Text = "Folder", Width = 200 });
            // The drop-down's list is a TreeListView with the one Folder column, and each folder
            // name below becomes a one-cell row.
            TreeListView folders = list.GetTreeListView();
            foreach (string name in new[] { "Inbox", "Sent items", "Drafts", "Archive" })
                folders.Rows.Add(Row(folders, name));
            ExComboBox combo = new ExComboBox { Location = new Point(20, 70), Size = new Size(260, 24), DropDownHeight = 130 };
            // The combo box opens this list as its drop-down, 130 pixels high.
            combo.SetDropDownControl(list);
            combo.ItemSelected += (s, e) => Show("Picked " + e.Selection.Text);
            return Page("Text", search, combo);
        }
    }
}
