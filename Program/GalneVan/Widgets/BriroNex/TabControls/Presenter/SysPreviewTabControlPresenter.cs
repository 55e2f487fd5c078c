namespace GalneVan.Widgets.BriroNex.TabControls.Presenter
{
    // Minimal presenters of the preview tab controls: nothing calls them.

    /// <summary>
    /// Presenter of a preview tab control.
    /// </summary>
    public class SysPreviewTabControlPresenter
    {
    }

    /// <summary>
    /// Presenter of the mail preview tab control.
    /// </summary>
    public class SysMailPreviewTabControlPresenter : SysPreviewTabControlPresenter
    {
    }

    /// <summary>
    /// Presenter of the contact preview tab control.
    /// </summary>
    public class SysContactPreviewTabControlPresenter : SysPreviewTabControlPresenter
    {
    }
}
