/*
 * A data-free marker attribute for classes only; its presence on a class is all it conveys.
 */
using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DoNotSupportTagObjectAttribute : Attribute
    {
        public DoNotSupportTagObjectAttribute()
        {
        }
    }
}
