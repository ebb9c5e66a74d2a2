/*
 * Receives one favorite color from the configuration manager. Color holds the parsed value, Name
 * the color text as written in the file, and CustomName a localized label or, without one, that
 * same text. The properties are virtual, so subclasses can override them.
 */
using System.Windows.Media;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class FavoriteColorConfigData
    {
        #region Fields
        protected string name;
        protected string customName;
        protected Color color;
        #endregion

        #region Constructors
        public FavoriteColorConfigData()
        {
        }
        #endregion

        #region Properties
        public virtual Color Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public virtual string CustomName
        {
            get
            {
                return customName;
            }

            set
            {
                customName = value;
            }
        }
        #endregion
    }
}
