namespace Core.solmeren.context
{
  /// <summary>
  /// A change of context, named after the type of the entity that changed.
  /// </summary>
  public interface IContextEvent
  {
    string Name { get; }
  }
}
