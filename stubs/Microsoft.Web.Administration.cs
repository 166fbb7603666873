// Stand-in for IIS and its Microsoft.Web.Administration API, kept in ./applicationHost.config.
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration;

public class ServerManager
{
    private readonly XDocument document = XDocument.Load("applicationHost.config");
    /// <summary>
    /// This stub ignores the host and always edits the local file, while the real call connects to
    /// that machine.
    /// </summary>
    public static ServerManager OpenRemote(string host) => new();
    public ServerManager GetApplicationHostConfiguration() => this;
    public void CommitChanges() => document.Save("applicationHost.config");
    public ConfigurationElementCollection Sites => new(document.Descendants("sites").First(), "site", "name");
    internal static XElement Add(XElement parent, XElement child) { parent.Add(child); return child; }

    public ConfigurationElement GetSection(string sectionPath, string locationPath)
    {
        var element = new ConfigurationElementCollection(document.Root, "location", "path")[locationPath]?.Element ?? Add(document.Root, new XElement("location", new XAttribute("path", locationPath)));
        foreach (var name in sectionPath.Split('/'))
        {
            element = element.Element(name) ?? Add(element, new XElement(name));
        }
        return new(element);
    }
}

public class ConfigurationElement(XElement element)
{
    internal XElement Element = element;
    /// <summary>
    /// This indexer can only be set here, while the real one can also read attribute values.
    /// </summary>
    public object this[string name] { set => Element.SetAttributeValue(name, value); }
    public string ApplicationPoolName { set => this["applicationPool"] = value; }
    public string EnabledProtocols { set => this["enabledProtocols"] = value; }
    public ConfigurationElementCollection Applications => new(Element, "application", "path");
}

public class ConfigurationElementCollection(XElement parent, string tag, string key)
{
    public ConfigurationElement this[string value] => parent.Elements(tag).Where(e => (string)e.Attribute(key) == value).Select(e => new ConfigurationElement(e)).FirstOrDefault();
    public void Remove(ConfigurationElement element) => element.Element.Remove();

    public ConfigurationElement Add(string path, string physicalPath) => this[path] != null ? throw new System.Exception("An application stands at " + path)
        : new(ServerManager.Add(parent, new XElement(tag, new XAttribute(key, path), new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)))));
}
