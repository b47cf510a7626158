using System;
using System.Collections.Generic;
using System.Net;

namespace Core.solmeren.state.application.remoting {
  public class HttpRemoteApplication : IRemoteApplication {
    WebClient _webclient = null;
    string _url;

    public HttpRemoteApplication(string url){
      _webclient = new WebClient();
      _url = url;
      _webclient.BaseAddress = url;
    }

    public int LocalWindowHandle {
      get { return 0; }
    }

    public string LocalExecutable {
      get { return "";}
    }

    public List<string> StateIds {
      get {
          string downloadstr = _webclient.DownloadString("StateIdList");
          string[] idarr = downloadstr.Split('|');
          List<string> ids = new List<string>(idarr);
          return ids;
      }
    }

    public void setState(string id, string value) {
      _webclient.UploadString(id, "POST", "value=" + value + "\n");
    }

    public string getState(string id) {
      return _webclient.DownloadString(id);
    }

    public string getUrl() {
      return _webclient.BaseAddress;
    }
  }
}
