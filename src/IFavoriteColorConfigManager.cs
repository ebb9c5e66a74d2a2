using Welbetor.IA.iPCS.Platform.View.Graphic.Common;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Interface for getting all color combo value definition
    /// </summary>
    public interface IFavoriteColorConfigManager
    {
        /// <summary>
        /// Initialize 
        /// </summary>
        void Initialize();
        /// <summary>
        /// Get next color and its hotkey for selection component
        /// </summary>
        /// <param name="data">Also is return value. If not meet, return null</param>
        /// <returns>Whether a next color is found</returns>
        bool GetNextFavoriteColor(FavoriteColorConfigData data);

    }
}
