namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Interfaces
{
    /// <summary>
    /// The interface will be implemented by the view components which needs Binary file generation.
    /// </summary>
    public interface IBinaryGenerator
    {
        /// <summary>
        /// Method that can be used by view components for binary file generation
        /// </summary>
        void GenerateBinaryFiles(string graphicFileName);
    }
}
