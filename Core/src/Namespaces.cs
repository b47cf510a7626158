// Namespaces that files of Core import but that hold no type in this part of the program.
namespace Core.solmeren.basics { }
namespace Core.solmeren.com { }
namespace Core.solmeren.activity.presentation { }
namespace Core.solmeren.activity.state { }
namespace Core.solmeren.activity.manager { }
namespace Core.solmeren.xml.engine { }
namespace Core.solmeren.logging { }
namespace Core.solmeren.exceptions { }
