// Stand-in for DotNetNuke (DNN): the provider configuration that DNN reads from web.config
// (<dotnetnuke><data defaultProvider="..."><providers><add name="..." .../>), and DNN's AJAX helper.
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Xml;

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        private readonly NameValueCollection _attributes = new NameValueCollection();

        public Provider(XmlAttributeCollection attributes)
        {
            foreach (XmlAttribute attribute in attributes)
            {
                _attributes.Add(attribute.Name, attribute.Value);
            }
        }

        public NameValueCollection Attributes
        {
            get { return _attributes; }
        }
    }

    public class ProviderConfiguration
    {
        private readonly Hashtable _providers = new Hashtable();
        private string _defaultProvider;

        public string DefaultProvider
        {
            get { return _defaultProvider; }
        }

        public Hashtable Providers
        {
            get { return _providers; }
        }

        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }

        internal void LoadValuesFromConfigurationXml(XmlNode node)
        {
            _defaultProvider = node.Attributes["defaultProvider"].Value;
            foreach (XmlNode provider in node.SelectNodes("providers/add"))
            {
                _providers.Add(provider.Attributes["name"].Value, new Provider(provider.Attributes));
            }
        }
    }

    /// <summary>Reads a provider section of the dotnetnuke section group in web.config</summary>
    public class ProviderConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object context, XmlNode node)
        {
            ProviderConfiguration config = new ProviderConfiguration();
            config.LoadValuesFromConfigurationXml(node);
            return config;
        }
    }
}

namespace DotNetNuke.Framework
{
    public class AJAX
    {
        /// <summary>
        /// This stub always returns true, while DNN checks whether ASP.NET AJAX is available.
        /// </summary>
        public static bool IsInstalled()
        {
            return true;
        }

        /// <summary>Adds a ScriptManager to the page's form when the page has none</summary>
        public static void RegisterScriptManager()
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page != null && ScriptManager.GetCurrent(page) == null && page.Form != null)
            {
                page.Form.Controls.AddAt(0, new ScriptManager { ID = "ScriptManager" });
            }
        }
    }
}
