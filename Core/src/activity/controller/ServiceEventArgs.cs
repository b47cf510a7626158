using System;
using Core.solmeren;
using Core.solmeren.state;
using Core.solmeren.state.application;

namespace Core.solmeren.activity.controller {
  public class ServiceEventArgs {
    public enum TYPE {SERVICE_ADDED, SERVICE_REMOVED };

    TYPE stype;
    ServiceState sstate;
    int hwnd;
    LocalApplication local_application;//May be NULL

    public TYPE Type { get { return stype; } }
    public ServiceState ServiceState { get { return sstate; } }
    public int WindowHandle { get { return hwnd; } }
    public LocalApplication LocalApplication { get { return local_application; } }

    public ServiceEventArgs(TYPE t, ServiceState s, int hwnd) {
      this.stype = t;
      this.sstate = s;
      this.hwnd = hwnd;
    }

    public ServiceEventArgs(TYPE t, ServiceState s, int hwnd, LocalApplication local_application) {
      this.stype = t;
      this.sstate = s;
      this.hwnd = hwnd;
      this.local_application = local_application;
    }
    public string ServiceId { 
		get {
			return this.sstate.getId();
		} 
	}
  }
}
