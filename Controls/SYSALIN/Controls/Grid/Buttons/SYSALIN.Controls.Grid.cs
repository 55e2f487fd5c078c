/*
 * Declares the shared types of the grid controls across several namespaces. The enums cover link
 * underlining, check box position and style, tile colour and alignment, column sizing, selection,
 * element kinds, drop-down mouse selection, filter and search modes, upper-case state and grid
 * lines. The interfaces cover column choosers, data and header elements, drop-down hosts and
 * lists, cell editors, filter controls and render settings. The delegate types fix the sender and
 * event-args signature of each grid event. None of these types carries logic of its own.
 */
namespace SYSALIN.Controls.Grid.Buttons
{
    using SYSALIN.Controls.Common;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public enum EnLinkUnderline
    {
        Always,
        Never,
        OnHover
    }
}

namespace SYSALIN.Controls.Grid.Checkbox
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public enum CheckBoxPosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum CheckBoxStyle
    {
        XP,
        Vista,
        Office,
        Metro,
        /// <summary>
        /// Custom is pinned to 9, so XP through Metro keep the values 0 to 3 and 4 to 8 have no
        /// name; casting a stored int from that gap gives an unnamed value.
        /// </summary>
        Custom = 9
    }
}

namespace SYSALIN.Controls.Grid.Columns
{
    using SYSALIN.Controls.Grid.Buttons;
    using SYSALIN.Controls.Grid.Util;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// An implementer receives the TreeListView through Create and reports its columns from
    /// GetColumnInfos as an IList of ColumnInfo.
    /// </summary>
    public interface IColumnChooser
    {
        void Create(TreeListView treeListView);
        IList<ColumnInfo> GetColumnInfos();
    }
}

namespace SYSALIN.Controls.Grid.Common
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has the same nine members in the same order as EnTileColor in the Container namespace, so
    /// both run from Cyan 0 to Custom 8 and an int cast between them keeps the name.
    /// </summary>
    public enum EnTileColor
    {
        Cyan,
        Blue,
        Orange,
        Red,
        Green,
        Gray,
        Violet,
        Purple,
        Custom
    }
}

namespace SYSALIN.Controls.Grid.Container
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public enum EnTileAlign
    {
        None,
        Top,
        Right,
        Bottom,
        Left
    }

    /// <summary>
    /// This is a separate type from the Common EnTileColor despite the equal members, so a value of
    /// one is only assignable to the other through a cast.
    /// </summary>
    public enum EnTileColor
    {
        Cyan,
        Blue,
        Orange,
        Red,
        Green,
        Gray,
        Violet,
        Purple,
        Custom
    }
}

namespace SYSALIN.Controls.Grid.Data
{
    using SYSALIN.Controls.Grid;
    using SYSALIN.Controls.Grid.Common;
    using SYSALIN.Controls.Grid.Util;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public enum ColumnAdjustMode
    {
        Absolute,
        Proportional
    }

    public interface IDataElement
    {
        TreeListRow GetRow();
    }

    public interface IHeaderElement
    {
        /// <summary>
        /// Browsable(false) hides IsHeaderSelected from the designer property grid, and
        /// DesignerSerializationVisibility.Hidden keeps it out of designer-generated code, so the
        /// designer does not persist its value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        bool IsHeaderSelected { get; set; }
    }

    public enum SelectionType
    {
        None,
        Row,
        Cell
    }

    /// <summary>
    /// None is 0, so a field of this type left at its default value means no element; the same
    /// holds for SelectionType.
    /// </summary>
    public enum TreeListElementType
    {
        None,
        Row,
        ColumnHeader,
        RowHeader,
        Group,
        GroupHeader,
        HorizontalScrollBar,
        VerticalScrollBar,
        RowColumnHeader,
        RowDetailsExpansionIndicator
    }
}

namespace SYSALIN.Controls.Grid.DropDown
{
    public interface IDropDownHost
    {
        void DoSelection(DropDownSelection selection);
        void HideDropDown();
    }

    /// <summary>
    /// A list receives its IDropDownHost through SetHost; the host side offers DoSelection, which
    /// takes a DropDownSelection, and HideDropDown.
    /// </summary>
    public interface IDropDownList
    {
        void SetHost(IDropDownHost host);
    }

    public enum EnMouseSelectionType
    {
        None,
        Click,
        DoubleClick
    }
}

namespace SYSALIN.Controls.Grid.Editor
{
    using SYSALIN.Controls.Grid;
    using SYSALIN.Controls.Grid.Data;

    /// <summary>
    /// Initialize takes the EditorController, and BeginEdit, ApplyEdit and CancelEdit take no
    /// arguments; Cell can only be read, while Data can be read and set.
    /// </summary>
    public interface ITreeListEditor
    {
        void ApplyEdit();
        void BeginEdit();
        void CancelEdit();
        void Initialize(EditorController controller);

        SYSALIN.Controls.Grid.Data.TreeListCell Cell { get; }

        object Data { get; set; }
    }
}

namespace SYSALIN.Controls.Grid.Events
{

    /// <summary>
    /// Every delegate takes the sender plus one event-args type; AfterCellValueChange reuses
    /// CellCancelEventArgs, the same type that BeforeCellValueChange uses.
    /// </summary>
    public delegate void AfterCellValueChangeEventHandler(object sender, CellCancelEventArgs e);
    public delegate void AfterRowDisplayEventHandler(object sender, RowEventArgs e);
    public delegate void AfterSelectionChangeEventHandler(object sender, TreeListElementEventArgs e);
    public delegate void BeforeCellValueChangeEventHandler(object sender, CellCancelEventArgs e);
    public delegate void BeforeRowAddEventHandler(object sender, RowCancelEventArgs e);
    public delegate void BeforeRowDisplayEventHandler(object sender, RowEventArgs e);
    public delegate void BeforeRowExpandEventHandler(object sender, RowExpandEventArgs e);
    public delegate void BeforeRowRemoveEventHandler(object sender, RowCancelEventArgs e);
    public delegate void BeforeSelectionChangeEventHandler(object sender, TreeListElementCancelEventArgs e);
    public delegate void ClickEventHandler(object sender, TreeListElementEventArgs e);
    public delegate void ColumnFilterInitializedEventHandler(object sender, ColumnFilterEventArgs e);
    public delegate void DataBindingCompleteEventHandler(object sender, TreeListBindingCompleteEventArgs e);
    public delegate void DoubleClickEventHandler(object sender, TreeListElementEventArgs e);
    public delegate void EditorInitializedEventHandler(object sender, EditorEventArgs e);
    public delegate void ElementEventHandler(object sender, TreeListElementEventArgs e);
    public delegate void RowDataBoundEventHandler(object sender, RowEventArgs e);
    public delegate void RowDetailsPaintEventHandler(object sender, RowDetailsEventArgs e);
}

namespace SYSALIN.Controls.Grid.Filter
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// EnFiltermode and FilterMode are distinct types despite their similar names: this one has
    /// three members and FilterMode has two.
    /// </summary>
    public enum EnFiltermode
    {
        Filter,
        FilterAndTrace,
        Trace
    }

    public enum FilterMode
    {
        GlobalWins,
        GlobalAndColumn
    }

    public interface IFilterControl
    {
        void Initialize(TreeListView treeList, SYSALIN.Controls.Grid.Data.TreeListColumn column);
    }

    public enum SearchState
    {
        Search,
        Searching
    }
}

namespace SYSALIN.Controls.Grid.Input
{
    using SYSALIN.Controls.Grid.Common;
    using SYSALIN.Controls.Grid.DropDown;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.Events;
    using SYSALIN.Controls.Grid.Util;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public enum UpperState
    {
        None,
        Upper,
        UpperPermanent
    }
}

namespace SYSALIN.Controls.Grid.Render
{
    using SYSALIN.Controls.Common;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Both equals Horizontal | Vertical (1 | 2 = 3), so a bitwise test such as (lines &amp;
    /// GridLines.Vertical) != 0 is true for both Vertical and Both.
    /// </summary>
    public enum GridLines
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        Both = 3
    }

    /// <summary>
    /// Both members can be read and set; RenderType takes the EnRenderType values from Common,
    /// including Custom at 999.
    /// </summary>
    public interface IRenderSupport
    {
        EnRenderType RenderType { get; set; }
        MetroScheme MetroColorScheme { get; set; }
    }
}
