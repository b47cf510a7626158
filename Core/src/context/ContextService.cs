namespace Core.solmeren.context
{
  /// <summary>
  /// The context service's event signature and the methods that it offers to be called.
  /// </summary>
  public static class ContextService
  {
    /// <summary>
    /// A context event: its name (the type of the entity that changed) and its value (the entity's XML).
    /// </summary>
    public delegate void ContextEventHandler(string event_name, string event_value);

    /// <summary>
    /// GET_ITEM(entity_id, item) returns the item's value; SET_ITEM(entity_id, item, value) changes it.
    /// </summary>
    public enum PublicMethod
    {
      GET_ITEM,
      SET_ITEM
    };
  }
}
