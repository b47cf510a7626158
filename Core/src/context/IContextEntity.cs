namespace Core.solmeren.context
{
  /// <summary>
  /// An entity known to the context service (a person, a place, a calendar...) and its context items.
  /// </summary>
  public interface IContextEntity
  {
    string Id { get; }
    string Type { get; }

    /// <summary>
    /// Returns the value of a context item, or null if the entity has no such item.
    /// </summary>
    string getItem(string name);
  }
}
