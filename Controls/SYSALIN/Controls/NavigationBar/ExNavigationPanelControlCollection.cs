/*
 * Child-control collection for ExNavigationBar that accepts only ExNavigationPanel instances. It
 * keeps the bar's PanelsVisible count and SelectedPanel in step as panels are added and removed.
 */
namespace SYSALIN.Controls.NavigationBar
  {
  using System;
  using System.Windows.Forms;

  public class ExNavigationPanelControlCollection : Control.ControlCollection
    {
    private ExNavigationBar _navigationBar;

    public ExNavigationPanelControlCollection(ExNavigationBar owner) : base(owner)
      {
      _navigationBar = owner;
      }

    public override void Add(Control value)
      {
      // Any other control type throws before the collection or the count changes.
      if (!(value is ExNavigationPanel))
        {
        throw new ArgumentException("Only instances of type ExNavigationPanel are allowed!");
        }
      ExNavigationPanel panel = value as ExNavigationPanel;

      // Layout is suspended so that adding the panel, updating the count and changing the
      // selection cause one relayout.
      _navigationBar.SuspendLayout();
      base.Add(value);
      _navigationBar.PanelsVisible++;

      // The first panel added becomes the selected panel.
      if (_navigationBar.SelectedPanel == null)
        {
        _navigationBar.SelectedPanel = panel;
        }

      _navigationBar.ResumeLayout();
      }


    public override void Remove(Control value)
      {
      _navigationBar.SuspendLayout();
      base.Remove(value);
      _navigationBar.PanelsVisible--;
      if (_navigationBar.SelectedPanel == value)
        {
        // When the selected panel is removed, the last remaining control becomes selected, or
        // nothing when the bar is empty.
        ExNavigationPanel panel = _navigationBar.Controls.Count > 0 ? _navigationBar.Controls[_navigationBar.Controls.Count - 1] as ExNavigationPanel : null;
        _navigationBar.SelectedPanel = panel;
        }
      _navigationBar.ResumeLayout();
      }
    }
  }
