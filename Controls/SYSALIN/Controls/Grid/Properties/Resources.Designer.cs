namespace SYSALIN.Controls.Grid.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The images are blank placeholders kept in Resources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SYSALIN.Controls.Grid.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
                internal static System.Drawing.Bitmap BusyWait { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("BusyWait", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_Metro { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_Metro", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_Metro_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_Metro_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_Metro_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_Metro_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_Metro_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_Metro_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_XP { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_XP", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_XP_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_XP_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_XP_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_XP_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Checked_XP_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Checked_XP_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2007_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2007_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2007_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2007_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010Light { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010Light", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010Light_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010Light_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010Light_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010Light_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseBtn2010_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseBtn2010_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseButtonBlack { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseButtonBlack", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseButtonGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseButtonGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseButtonLightGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseButtonLightGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap CloseButtonWhite { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CloseButtonWhite", resourceCulture))); } }
        internal static System.Drawing.Bitmap Collapse_Office2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Collapse_Office2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap Collapsed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Collapsed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Collapsed_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Collapsed_Vista", resourceCulture))); } }
        internal static System.Drawing.Icon ColumnFilter_Applied_XP { get { return ((System.Drawing.Icon)(ResourceManager.GetObject("ColumnFilter_Applied_XP", resourceCulture))); } }
        internal static System.Drawing.Icon ColumnFilter_XP { get { return ((System.Drawing.Icon)(ResourceManager.GetObject("ColumnFilter_XP", resourceCulture))); } }
        internal static System.Drawing.Bitmap Expanded { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Expanded", resourceCulture))); } }
        internal static System.Drawing.Bitmap Expanded_Office2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Expanded_Office2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap Expanded_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Expanded_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Office_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Office_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Office_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Office_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Vista_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Vista_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Vista_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Vista_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap False_Vista_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("False_Vista_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap FilterRow { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("FilterRow", resourceCulture))); } }
        internal static System.Drawing.Bitmap Filter_Office { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Filter_Office", resourceCulture))); } }
        internal static System.Drawing.Bitmap Filter_Office_Applied { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Filter_Office_Applied", resourceCulture))); } }
        internal static System.Drawing.Bitmap GroupCollapsed_Outlook2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GroupCollapsed_Outlook2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap GroupExpanded_Outlook2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GroupExpanded_Outlook2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap Group_Collapsed_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Group_Collapsed_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap Group_Expanded_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Group_Expanded_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Metro { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Metro", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Metro_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Metro_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Metro_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Metro_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Metro_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Metro_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Office { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Office", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Office_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Office_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Office_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Office_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Office_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Office_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Vista_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Vista_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Vista_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Vista_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_Vista_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_Vista_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_XP { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_XP", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_XP_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_XP_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_XP_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_XP_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Intermediate_XP_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Intermediate_XP_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ItemPanel_Down { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ItemPanel_Down", resourceCulture))); } }
        internal static System.Drawing.Bitmap ItemPanel_Up { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ItemPanel_Up", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2007_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2007_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2007_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2007_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010Light { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010Light", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010Light_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010Light_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010Light_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010Light_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxBtn2010_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxBtn2010_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxButtonBlack { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxButtonBlack", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxButtonGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxButtonGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxButtonLightGray { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxButtonLightGray", resourceCulture))); } }
        internal static System.Drawing.Bitmap MaxButtonWhite { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MaxButtonWhite", resourceCulture))); } }
        internal static System.Drawing.Bitmap MetroArrow_White_Fixed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MetroArrow_White_Fixed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MetroArrow_White_Left { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MetroArrow_White_Left", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2007_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2007_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2007_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2007_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010Light { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010Light", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010Light_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010Light_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010Light_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010Light_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinBtn2010_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinBtn2010_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinButtonBlack { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinButtonBlack", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinButtonGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinButtonGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinButtonLightGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinButtonLightGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap MinButtonWhite { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("MinButtonWhite", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Collapse { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Collapse", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Collapse_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Collapse_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Collapse_XP { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Collapse_XP", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Expand { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Expand", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Expand_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Expand_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap NavBar_Expand_XP { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NavBar_Expand_XP", resourceCulture))); } }
        internal static System.Drawing.Icon NavBar_Large { get { return ((System.Drawing.Icon)(ResourceManager.GetObject("NavBar_Large", resourceCulture))); } }
        internal static System.Drawing.Icon NavBar_Small { get { return ((System.Drawing.Icon)(ResourceManager.GetObject("NavBar_Small", resourceCulture))); } }
        internal static System.Drawing.Bitmap Office2010_Sort_Down { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Office2010_Sort_Down", resourceCulture))); } }
        internal static System.Drawing.Bitmap Office2010_Sort_Up { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Office2010_Sort_Up", resourceCulture))); } }
        internal static System.Drawing.Bitmap Outlook2007_Sort_Down { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Outlook2007_Sort_Down", resourceCulture))); } }
        internal static System.Drawing.Bitmap Outlook2007_Sort_Up { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Outlook2007_Sort_Up", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2007 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2007", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2007_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2007_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2007_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2007_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010 { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010Light { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010Light", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010Light_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010Light_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010Light_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010Light_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResBtn2010_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResBtn2010_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResButtonBlack { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResButtonBlack", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResButtonGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResButtonGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResButtonLightGrey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResButtonLightGrey", resourceCulture))); } }
        internal static System.Drawing.Bitmap ResButtonWhite { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ResButtonWhite", resourceCulture))); } }
        internal static System.Drawing.Bitmap ScrollDown { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScrollDown", resourceCulture))); } }
        internal static System.Drawing.Bitmap ScrollLeft { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScrollLeft", resourceCulture))); } }
        internal static System.Drawing.Bitmap ScrollRight { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScrollRight", resourceCulture))); } }
        internal static System.Drawing.Bitmap ScrollUp { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScrollUp", resourceCulture))); } }
        internal static System.Drawing.Bitmap SearchBox_Finished { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SearchBox_Finished", resourceCulture))); } }
        internal static System.Drawing.Bitmap SearchBox_Glass { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SearchBox_Glass", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star_Grey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star_Grey", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star_Small { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star_Small", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star_Small_Grey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star_Small_Grey", resourceCulture))); } }
        internal static System.Drawing.Bitmap Star_Small_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Star_Small_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007Both { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007Both", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007BothHover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007BothHover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007BothPressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007BothPressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007Top { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007Top", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007TopHover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007TopHover", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOffice2007TopPressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOffice2007TopPressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOfficeBlackBoth { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOfficeBlackBoth", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOfficeBlackTop { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOfficeBlackTop", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOfficeRedBoth { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOfficeRedBoth", resourceCulture))); } }
        internal static System.Drawing.Bitmap ThumbOfficeRedTop { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ThumbOfficeRedTop", resourceCulture))); } }
        internal static System.Drawing.Bitmap Tile { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tile", resourceCulture))); } }
        internal static System.Drawing.Bitmap Tile_CloseBtn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tile_CloseBtn", resourceCulture))); } }
        internal static System.Drawing.Bitmap Tile_HelpBtn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tile_HelpBtn", resourceCulture))); } }
        internal static System.Drawing.Bitmap Tile_SettingsBtn { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Tile_SettingsBtn", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Office_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Office_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Office_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Office_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Vista { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Vista", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Vista_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Vista_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Vista_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Vista_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap True_Vista_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("True_Vista_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_Metro { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_Metro", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_Metro_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_Metro_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_Metro_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_Metro_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_Metro_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_Metro_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_XP { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_XP", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_XP_Disabled { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_XP_Disabled", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_XP_Hover { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_XP_Hover", resourceCulture))); } }
        internal static System.Drawing.Bitmap Unchecked_XP_Pressed { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Unchecked_XP_Pressed", resourceCulture))); } }
        internal static System.Drawing.Bitmap Vista_Sort_Down { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Vista_Sort_Down", resourceCulture))); } }
        internal static System.Drawing.Bitmap Vista_Sort_Down_Grey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Vista_Sort_Down_Grey", resourceCulture))); } }
        internal static System.Drawing.Bitmap Vista_Sort_Up { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Vista_Sort_Up", resourceCulture))); } }
        internal static System.Drawing.Bitmap Vista_Sort_Up_Grey { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Vista_Sort_Up_Grey", resourceCulture))); } }
        internal static System.Drawing.Bitmap XL_RowColHeader_Blue { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("XL_RowColHeader_Blue", resourceCulture))); } }
        internal static System.Drawing.Bitmap XL_RowColHeader_Gray { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("XL_RowColHeader_Gray", resourceCulture))); } }
        internal static System.Drawing.Bitmap XPColumnLeftBottom { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("XPColumnLeftBottom", resourceCulture))); } }
        internal static System.Drawing.Bitmap XPColumnRightBottom { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("XPColumnRightBottom", resourceCulture))); } }
        internal static System.Drawing.Bitmap Xp_Sort_Asc { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Xp_Sort_Asc", resourceCulture))); } }
        internal static System.Drawing.Bitmap Xp_Sort_Desc { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Xp_Sort_Desc", resourceCulture))); } }
        internal static System.Drawing.Bitmap tick { get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("tick", resourceCulture))); } }
    }
}
