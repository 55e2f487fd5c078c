/*
 * Defines two enums for the grid controls: ColorPresetType for colour presets, with None as its
 * zero default, and EnRenderType for render styles.
 */
namespace SYSALIN.Controls.Common
{
    using SYSALIN.Controls.Grid.Buttons;
    using SYSALIN.Controls.Grid.Checkbox;
    using SYSALIN.Controls.Grid.Columns;
    using SYSALIN.Controls.Grid.Common;
    using SYSALIN.Controls.Grid.Container;
    using SYSALIN.Controls.Grid.Editor;
    using SYSALIN.Controls.Grid.Events;
    using SYSALIN.Controls.Grid.Filter;
    using SYSALIN.Controls.Grid.Input;
    using SYSALIN.Controls.Grid.Render;
    using SYSALIN.Controls.Grid.Util;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public enum ColorPresetType
    {
        None,
        Blue,
        Olive,
        Gray
    }

    public enum EnRenderType
    {
        Office2007,
        Office2010,
        Office2010Light,
        Metro,
        /// <summary>
        /// 0x3e7 is 999, which leaves a wide gap after the named styles, numbered 0 to 3 in order.
        /// </summary>
        Custom = 0x3e7
    }
}
