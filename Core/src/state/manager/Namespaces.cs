// Namespaces that files of the state layer import but that hold no types of their own.
namespace Core.solmeren.state.manager.WFBasedOn { }
namespace Core.solmeren.state.eventlogging { }
namespace Core.solmeren.state.span { }
