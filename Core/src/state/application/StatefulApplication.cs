using System;

namespace Core.solmeren.state.application {
  public class StatefulApplication:Attribute {
    public StatefulApplication() {
    }
  }
}
