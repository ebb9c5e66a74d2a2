namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Interfaces
{
    /// <summary>
    /// The interface will be implemented by the view components which needs Binary file generation.
    /// </summary>
    public interface IRequireGenerator
    {
        // Property injector for Binary file generation
        IBinaryGenerator Generator
        {
            // Set only, so the implementer receives the generator through injection and callers
            // cannot read it back.
            set;
        }
    }
}
