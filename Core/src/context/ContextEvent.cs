/*
 * Holds the name of one context change, fixed at construction.
 */
namespace Core.solmeren.context
{
  public class ContextEvent : IContextEvent
  {
    private string name;

    public ContextEvent(string name)
    {
      this.name = name;
    }

    public string Name
    {
      get { return name; }
    }
  }
}
