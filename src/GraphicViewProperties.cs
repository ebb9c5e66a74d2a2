/*
 * Defines the inheritable IsSingleClick attached flag, which defaults to false. With Inherits,
 * setting it on an element makes descendants report the same value unless they set their own, and
 * AffectsRender makes a change trigger a new render pass.
 */
using System;
using System.Windows;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class GraphicViewProperties
    {
        public static readonly DependencyProperty IsSingleClickProperty =
            DependencyProperty.RegisterAttached(
                "IsSingleClick",
                typeof(Boolean),
                typeof(GraphicViewProperties),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        
        public static bool GetIsSingleClick(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(IsSingleClickProperty);
        }

        public static void SetIsSingleClick(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSingleClickProperty, value);
        }
    }
}
