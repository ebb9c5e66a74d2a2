/*
 * Pairs a cached configuration value with the type name of the provider that supplied it. The
 * configuration manager uses that name to tell a provider's own keys from keys another provider
 * owns when it reads again.
 */
namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration
{
    class ConfigurationItem
    {
        private string providerName;
        private object value;

        internal ConfigurationItem(string providerName, object value)
        {
            this.providerName = providerName;
            this.value = value;
        }

        #region Property

        internal object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        internal string ProviderName
        {
            set { providerName = value; }
            get { return providerName; }
        }

        #endregion
    }
}
