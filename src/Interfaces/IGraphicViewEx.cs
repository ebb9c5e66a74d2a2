using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Interfaces
{
    /// <summary>
    /// Interface of the extended graphic view functionalities provided for the module development.
    /// </summary>
    public interface IGraphicViewEx
    {
        /// <summary>
        /// Horizontal Zoom Scale.
        /// </summary>
        double HorizontalZoomScale { get; }

        /// <summary>
        /// Vertical Zoom Scale.
        /// </summary>
        double VerticalZoomScale { get; }

        /// <summary>
        /// Extent size of the current scroll view
        /// </summary>
        Size ScrollViewExtentSize { get; }

        /// <summary>
        /// Viewport size of the scroll viewer.
        /// </summary>
        Size ScrollViewerViewPortSize { get; }

        /// <summary>
        /// Current scroll position of the scroll view.
        /// </summary>
        Point ScrollViewerScrollOffsets { get; }

        /// <summary>
        /// Scroll changed event handler.
        /// </summary>
        event ScrollChangedEventHandler ScrollChanged;

        /// <summary>
        /// Translate to top level parent (less one step) which is RootCanvas i.e. 
        /// ContainerView.
        /// </summary>
        /// <param name="point">Point to translate</param>
        /// <param name="component">Component the point is relative to</param>
        /// <returns>Point relative to the root canvas</returns>
        Point TranslatePointToRootCanvas(Point point, UIElement component);

        /// <summary>
        /// Gets called when element in our scroll view is selected. In case the 
        /// GraphicsView is a part of a composite view than the call is given to composite
        /// view for processing.
        /// </summary>
        void OnViewActivateRequest();

        /// <summary>
        /// Gets its clip to bounds enabled ancestors, so that they can be set, during the rendering process, 
        /// to override the focused one children's clip to visible grandchildren 
        /// </summary>
        /// <param name="component">Focused one Component</param>
        /// <returns>Its clip to bounds enabled ancestors</returns>
        IEnumerable<FrameworkElement> GetClipToBoundsParents(FrameworkElement component);
    }
}
