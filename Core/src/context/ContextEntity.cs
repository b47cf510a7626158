/*
 * Reads one entity element's id, type and named items into memory, so callers look items up by
 * name without the XML.
 */
namespace Core.solmeren.context
{
  using System.Collections.Generic;
  using System.Xml;

  /// <summary>
  /// A context entity as SCAP sends it: &lt;entity id="" type=""&gt;&lt;item name=""&gt;value&lt;/item&gt;...&lt;/entity&gt;
  /// </summary>
  public class ContextEntity : IContextEntity
  {
    private string id;
    private string type;
    private Dictionary<string, string> items = new Dictionary<string, string>();

    public ContextEntity(XmlElement entity)
    {
      id = entity.GetAttribute("id");
      type = entity.GetAttribute("type");
      // A repeated item name keeps the last value, and InnerText drops any markup inside an item.
      foreach (XmlElement item in entity.SelectNodes("item"))
        items[item.GetAttribute("name")] = item.InnerText;
    }

    /// <summary>
    /// Malformed text makes LoadXml throw XmlException; the root element is taken as the entity
    /// whatever its name.
    /// </summary>
    public static ContextEntity Parse(string xml)
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml);
      return new ContextEntity(doc.DocumentElement);
    }

    public string Id
    {
      get { return id; }
    }

    public string Type
    {
      get { return type; }
    }

    public string getItem(string name)
    {
      string value;
      return items.TryGetValue(name, out value) ? value : null;
    }
  }
}
