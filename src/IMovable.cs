namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// This interface to move a selected component
    /// </summary>
    public interface IMovable
    {
        /// <summary>
        /// This method to check if the target object can be move or not
        /// </summary>
        /// <param name="obj">Target object</param>
        /// <returns>Whether the object can be moved</returns>
        bool CanMove(object obj);
    }
}
