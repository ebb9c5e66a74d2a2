namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Interfaces
{
    /// <summary>
    /// The interfaces will be implemented by the view components which needs graphic view extention functionalities.
    /// </summary>
    public interface IRequireGraphicViewEx
    {
        /// <summary>
        /// Property injector for Graphic View Extention functionalities.
        /// </summary>
        IGraphicViewEx GraphicViewEx
        {
            // Set only, so the implementer receives the view through injection; it may not be set
            // yet while the component is being constructed.
            set;
        }
    }
}
