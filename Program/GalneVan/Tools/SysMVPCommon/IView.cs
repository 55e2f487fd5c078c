namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// A view of the MVP (Model-View-Presenter) pattern: every list, detail and preview control.
    /// </summary>
    public interface IView
    {
    }

    /// <summary>
    /// How a form view is shown.
    /// </summary>
    public enum ViewDisplayType
    {
        Modeless,
        Modal
    }
}
