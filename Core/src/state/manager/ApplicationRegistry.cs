namespace Core.solmeren.state.manager;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Text;
using Core.solmeren.activity.controller;
using Core.solmeren.state;
using Core.solmeren.state.application;
using Core.solmeren.state.application.remoting;
using log4net;


public class ApplicationRegistry : IRemoteApplicationRegistry {

    public static readonly ILog log = log4net.LogManager.GetLogger(typeof(ApplicationRegistry));
    delegate void AsyncPinHandler(int hwnd);
    private delegate void AsyncEventHandler(ApplicationEvent appevent);
    private IApplicationListener _defaultListener;
    private Dictionary<String, List<WindowsItem>> _classname_to_hwnds;
    private Dictionary<String, Queue<KeyValuePair<long, IWindowListener>>> _classname_to_listeners;
    private Dictionary<IntPtr, List<IApplicationListener>> _hwnd_to_listener;
    private TitlebarParasite _parasite;
    private ApplicationMonitor _monitor;
    
    private static ApplicationRegistry _instance;
    public static ApplicationRegistry Instance {
        get { if (_instance == null) { new ApplicationRegistry(); } return _instance; }
    }

    public IRemotingManager RemotingManager {
        get { return this._remotingManager; }
    }

    private bool _allowDefaultListener = true;
    public bool AllowDefaultEvents {
        get { return _allowDefaultListener; }
        set { _allowDefaultListener = value; }
    }

    public IApplicationFactory ApplicationFactory {
        get { return this._applicationFactory; }
    }

    public IApplicationListener DefaultListener {
        get { return _defaultListener; }
        set { _defaultListener = value; }
    }
    
    private bool _autoCapture;
    public bool AutoCapture {
        get { return _autoCapture; }
        set { _autoCapture = value; }
    }

    public ApplicationRegistry() {
        _instance = this;

        _classname_to_hwnds = new Dictionary<string, List<WindowsItem>>();
        _classname_to_listeners = new Dictionary<string, Queue<KeyValuePair<long, IWindowListener>>>();
        _hwnd_to_listener = new Dictionary<IntPtr, List<IApplicationListener>>();
        _parasite = new TitlebarParasite();
        _parasite.ChangeRequestEvent += new TitlebarParasite.ChangeRequestHandler(_parasite_ChangeRequestEvent);

        _monitor = new ApplicationMonitor();
        _monitor.Settings.PollingInterval = 500;
        // set the polling interval to 500 ms
        _monitor.Start();
        _monitor.WindowEvent += new ApplicationMonitor.WindowEventHandler(this._monitor_WindowEvent);

        _applicationFactory = new ApplicationFactory();
        _remotingManager = (IRemotingManager)_applicationFactory;

        _pinHandler = new AsyncPinHandler(delegated_pinhandler);

        this.registeredClients = new Hashtable();
        this.StartHttpListener();
        RemotingRegistry.Serve();
    }

    public ActivityController ActivityController {
        get {
            return _controller;
        }
        set {
            _controller = value;
        }
    }

    public Dictionary<String, List<WindowsItem>> ClassnameToWindowsDict {
        get { return this._classname_to_hwnds; }
    }

    public Dictionary<IntPtr, List<IApplicationListener>> HwndToListenersDict {
        get { return this._hwnd_to_listener; }
    }

    public Dictionary<String, Queue<KeyValuePair<long,IWindowListener>>> ClassnameToListenersDict {
        get { return this._classname_to_listeners; }
    }

    private void notifyListeners(List<IApplicationListener> listeners, ApplicationEvent.TYPE event_type, IntPtr window_handle) {
        foreach (IApplicationListener al in listeners) {
            this.notifyListener(al, event_type, window_handle);
        }
    }

    private void notifyListeners(List<IApplicationListener> listeners, ApplicationEvent e) {
        foreach (IApplicationListener al in listeners) {
            this.notifyListener(al, e);
        }
    }

    private void notifyWindowListener(IWindowListener listener, ApplicationEvent.TYPE type, IntPtr intPtr) {
        log.Debug(String.Format("Notifying window-listener {0} of {1} on {2}", listener, type, intPtr));
        listener.handleWindowEvent(intPtr, type);
    }

    private void notifyListener(IApplicationListener listener, ApplicationEvent e) {
        listener.handleEvent(e);
    }

    private void notifyListener(IApplicationListener listener, ApplicationEvent.TYPE event_type, IntPtr window_handle) {
        log.Debug("Calling _applicationFactory.FromWindowHandle(window_handle);");
        IApplication app = this._applicationFactory.FromWindowHandle(window_handle);
        
        ApplicationEvent e = new ApplicationEvent(event_type, app);
        log.Debug(String.Format("Notifying application-listener {0} of {1} on {2}", listener, event_type, window_handle));
        listener.handleEvent(e);
    }

    private void addHwndListener(LocalApplication a, IApplicationListener listener) {
        IntPtr intPtr = new IntPtr(a.getWindowHandle());
        if (!_hwnd_to_listener.ContainsKey(intPtr)) {
            _hwnd_to_listener.Add(intPtr, new List<IApplicationListener>());
        }

        foreach (IApplicationListener al in _hwnd_to_listener[intPtr]) {
            if (al.Equals(listener)) {
                return;
            }
        }

        _hwnd_to_listener[intPtr].Add(listener);
    }

    public void freeWindow(int hwnd) {
        lock (_hwnd_to_listener) {
        foreach (String classname in _classname_to_hwnds.Keys) {
            foreach (WindowsItem wi in _classname_to_hwnds[classname]) {
                if (wi.Handle.ToInt32() == hwnd) {
                    wi.State = WindowsItem.SOLMERENState.Free;
                }
            }
        }
        }
    }
    
    /// <summary>
    /// Registers a listener that is notified when a new native application
    /// with the given classname becomes available. This means, that as soon
    /// as the application with the associated window handle is found, it is
    /// given over to the listener with the handleWindowEvent() method.
    /// </summary>
    public void ListenForHandle(String classname, IWindowListener listener) {
        lock (_hwnd_to_listener) {
                bool foundnotice = false;
                if (_classname_to_hwnds.ContainsKey(classname) && !_classname_to_listeners.ContainsKey(classname)) {
                    foreach (WindowsItem wi in _classname_to_hwnds[classname]) {
                        if (wi.State == WindowsItem.SOLMERENState.Free) {
                            wi.State = WindowsItem.SOLMERENState.Taken;
                            try {
                                notifyWindowListener(listener, ApplicationEvent.TYPE.STARTED, wi.Handle);
                                foundnotice = true;
                                break;
                            }
                            catch (Exception e) {
                                log.Error(String.Format("Notifying {0} of free window {1} failed", listener, wi.Handle), e);
                                wi.State = WindowsItem.SOLMERENState.Free;
                                break;
                            }
                        }
                    }
                }

                if (!foundnotice) {
                    if (!_classname_to_listeners.ContainsKey(classname)) {
                        _classname_to_listeners.Add(classname, new Queue<KeyValuePair<long,IWindowListener>>());
                    }
                    log.Debug(String.Format("{0} listening for handles on {1}", listener, classname));
                    _classname_to_listeners[classname].Enqueue(new KeyValuePair<long,IWindowListener>(DateTime.Now.Ticks, listener));
                }
            }
    }

    public void ListenForEvents(LocalApplication a, IApplicationListener listener) {
        log.Debug(String.Format("{0} listening for events on {1}", listener, a.getWindowHandle()));
        lock (_hwnd_to_listener) {
            this.addHwndListener(a, listener);
        }
    }

    public void Pin(int hwnd) {
        this._parasite_ChangeRequestEvent(hwnd);
    }

    private void _parasite_ChangeRequestEvent(int hWnd) {
        // Start a new Thread to handle these events
        this._pinHandler.BeginInvoke(hWnd, new AsyncCallback(pinHandlerDone), null);
    }

    private void pinHandlerDone(IAsyncResult ar) {
        try {
            this._pinHandler.EndInvoke(ar);
        } catch (Exception e) {
            log.Error("Pin handler failed", e);
        }
    }

    private void delegated_pinhandler(int hWnd) {
        if (this._controller == null) { return; }
        ApplicationEvent.TYPE eventType;
        if (!this._controller.isPartOfActivity(hWnd)) {
            eventType = ApplicationEvent.TYPE.PINNED;
        } else {
            eventType = ApplicationEvent.TYPE.UNPINNED;
        }

        String classname = WindowsItem.ResolveClassname(new IntPtr(hWnd));
        IntPtr intPtr = new IntPtr(hWnd);
        lock (_hwnd_to_listener) {
        if (this._classname_to_hwnds.ContainsKey(classname)) {
            foreach (WindowsItem wi in this._classname_to_hwnds[classname]) {
                if (wi.Handle.ToInt32() == hWnd) {
                    wi.State = (eventType == ApplicationEvent.TYPE.PINNED)
                        ? WindowsItem.SOLMERENState.Taken : WindowsItem.SOLMERENState.Free;
                }
            }
        }
        
        if (_hwnd_to_listener.ContainsKey(intPtr)) {
            this.notifyListeners(_hwnd_to_listener[intPtr], eventType, intPtr);
        }
        }
        if (DefaultListener != null && AllowDefaultEvents) {
            this.notifyListener(DefaultListener, eventType, intPtr);
        }
    }
    /// <summary>
    /// Handles window events.
    /// </summary>
    private void _monitor_WindowEvent(IntPtr window, ApplicationMonitor.WindowEventType et) {
        lock (_hwnd_to_listener) {
            switch (et) {
                case ApplicationMonitor.WindowEventType.FOUND:
                    WindowsItem wi = new WindowsItem(window);
                    log.Debug(String.Format("FOUND {0}({1})", wi.ClassName, wi.Handle));

                    if (_hwnd_to_listener.ContainsKey(wi.Handle)) {
                        notifyListeners(_hwnd_to_listener[wi.Handle], ApplicationEvent.TYPE.STARTED, wi.Handle);
                    }
                    else if (_classname_to_listeners.ContainsKey(wi.ClassName) && _classname_to_listeners[wi.ClassName].Count > 0) {
                        KeyValuePair<long, IWindowListener> pair = _classname_to_listeners[wi.ClassName].Dequeue();
                        IWindowListener first = pair.Value;
                        if (_classname_to_listeners[wi.ClassName].Count == 0) {
                            _classname_to_listeners.Remove(wi.ClassName);
                        }
                        wi.State = WindowsItem.SOLMERENState.Taken;
                        notifyWindowListener(first, ApplicationEvent.TYPE.STARTED, window);
                        
                    }
                    else if (DefaultListener != null && _autoCapture && AllowDefaultEvents) {
                        notifyListener(DefaultListener, ApplicationEvent.TYPE.STARTED, window);
                    }
                    else if (Properties.Settings.Default.ApplicationRegistry_DiscoverNewestApplication) {
                        long smallest = long.MaxValue;
                        IWindowListener smallestL = null;
                        String smallestClassname = String.Empty;
                        long now = System.DateTime.Now.Ticks;
                        foreach (String classname in _classname_to_listeners.Keys) {
                            foreach (KeyValuePair<long, IWindowListener> p in _classname_to_listeners[classname]) {
                                if ((now - p.Key) < smallest) {
                                    smallest = now - p.Key;
                                    smallestL = p.Value;
                                    smallestClassname = classname;
                                }
                            }
                        }
                        if (smallestL != null) {
                            log.Warn(String.Format("Dispatching window {0} with class {1} to {2}. Has waited for {3} ticks for class {4}.",
                                wi.Handle, wi.ClassName, smallestL.ToString(), smallest, smallestClassname));
                            Queue<KeyValuePair<long, IWindowListener>> remaining = new Queue<KeyValuePair<long, IWindowListener>>();
                            bool removed = false;
                            foreach (KeyValuePair<long, IWindowListener> p in _classname_to_listeners[smallestClassname]) {
                                if (!removed && p.Value == smallestL && (now - p.Key) == smallest) {
                                    removed = true;
                                    continue;
                                }
                                remaining.Enqueue(p);
                            }
                            if (remaining.Count == 0) {
                                _classname_to_listeners.Remove(smallestClassname);
                            } else {
                                _classname_to_listeners[smallestClassname] = remaining;
                            }
                            wi.State = WindowsItem.SOLMERENState.Taken;
                            notifyWindowListener(smallestL, ApplicationEvent.TYPE.STARTED, wi.Handle);
                        }
                    }

                    if (!_classname_to_hwnds.ContainsKey(wi.ClassName)) {
                        _classname_to_hwnds.Add(wi.ClassName, new List<WindowsItem>());
                    }

                    _classname_to_hwnds[wi.ClassName].Add(wi);
                    break;

                case ApplicationMonitor.WindowEventType.LOST:
                    log.Debug(String.Format("LOST ({0})", window));
                    if (_hwnd_to_listener.ContainsKey(window)) {
                        notifyListeners(_hwnd_to_listener[window], ApplicationEvent.TYPE.CLOSED, window);
                    }
                    bool okay = false;

                    foreach (String classname in _classname_to_hwnds.Keys) {
                        foreach (WindowsItem item in _classname_to_hwnds[classname]) {
                            if (item.Handle == window) {
                                if(_classname_to_hwnds[classname].Count == 1) {
                                    _classname_to_hwnds.Remove(classname);
                                } else {
                                    _classname_to_hwnds[classname].Remove(item);
                                }
                                okay = true;
                            }
                            if (okay) { break; }
                        }
                        if (okay) { break; }
                    }

                    _hwnd_to_listener.Remove(window);
                    this._remotingManager.RemotingApplicationLost(window);
                    break;
            }
        }
    }


    #region "HTTP Stuff"

    public Hashtable RegisteredRemoteClients { get { return this.registeredClients; } }

    public event RemoteApplicationWrapper.RemoteApplicationEventHandler RemoteApplicationRegistered;
    public event RemoteApplicationWrapper.RemoteApplicationEventHandler RemoteApplicationUnregistered;
    private Core.solmeren.activity.controller.ActivityController _controller;
    private System.Net.HttpListener _listener;
    private IApplicationFactory _applicationFactory;
    private IRemotingManager _remotingManager;
    private AsyncPinHandler _pinHandler;
    private Hashtable registeredClients;
    private string raid;

    private void StartHttpListener() {
        if (this._listener == null || !this._listener.IsListening) {
            this._listener = new System.Net.HttpListener();
            this._listener.Prefixes.Add("http://localhost:8182/ActivityBar/");
            this._listener.Prefixes.Add("http://127.0.0.1:8182/ActivityBar/");
            System.Threading.Thread listenThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.BeginListening));
            listenThread.IsBackground = true;
            listenThread.Start();
        }
    }

    private void BeginListening() {
        this._listener.Start();
        while (this._listener.IsListening) {
            System.Net.HttpListenerContext context = this._listener.GetContext();
            try {
            System.Net.HttpListenerRequest request = context.Request;
            string verb = request.HttpMethod;
            switch (verb) {
                case "POST":
                    string url = null;
                    this.raid = null;
                    System.IO.Stream inputStream = request.InputStream;
                    System.Text.Encoding encoding = request.ContentEncoding;
                    System.IO.StreamReader reader = new System.IO.StreamReader(inputStream, encoding);
                    while (!reader.EndOfStream) {
                        string tempValue = reader.ReadLine();
                        string returned = "";
                        for (int i = 0; i < tempValue.Length; ) {

                            if (tempValue.IndexOf('%', i) < 0) {
                                returned = returned + tempValue.Substring(i);
                                break;
                            }

                            int pos = tempValue.IndexOf('%', i);
                            returned = returned + tempValue.Substring(i, pos - i);
                            int htmlCode;
                            if (pos + 5 > tempValue.Length
                                || !int.TryParse(tempValue.Substring(pos + 1, 4), System.Globalization.NumberStyles.HexNumber,
                                    System.Globalization.CultureInfo.InvariantCulture, out htmlCode)
                                || htmlCode < 9472 || htmlCode - 9472 > char.MaxValue) {
                                returned = returned + '%';
                                i = pos + 1;
                                continue;
                            }
                            char converted = (char)(htmlCode - 9472);
                            i = pos + 5;
                            returned = returned + converted;
                        }
                        tempValue = returned;
                        string[] pairs = tempValue.Split(new char[] { '=' }, 2);
                        if (pairs.Length < 2) {
                            continue;
                        }
                        if (pairs[0] == "URL") {
                            url = pairs[1];
                        }
                        if (pairs[0] == "RAID") {
                            this.raid = pairs[1];
                        }
                    } // EOF Reader

                    if (url != null) {
                        HttpRemoteApplication app = new HttpRemoteApplication(url);
                        // We need to Check out the guid which is given for the client ID
                        // if we have an ID then there may be an existing remote application object already
                        // For this we can use Remote Hwnd as a get key for the maintained Hashtable of Objects
                        // Whchenver we get a new ID, we update the Current Object, otherwise we need to add the object
                        RemoteApplicationWrapper ret = null;
                        if (this.raid != "" && this.raid != null) {
                            // check id ok because we might send something empty
                            if (this.registeredClients != null) {
                                ret = this.registeredClients[this.raid] as RemoteApplicationWrapper;
                                if (ret != null) {
                                    ret.setRemotingApplication(app);
                                } else {
                                    ret = new RemoteApplicationWrapper(app);
                                    log.Debug("There was a Remote Application Identification in this request that does not match a registered client");
                                }
                            } else {
                                // Error state: an identification was sent without any registered clients
                                ret = new RemoteApplicationWrapper(app);
                                log.Debug("This is a WARNING, there was a Remote Applicaiton Identification in this request however I did not have any registered clients");
                            }
                        } else {
                            ret = new RemoteApplicationWrapper(app);
                        }

                        if (request.RawUrl.EndsWith("Unregister")) {
                            if (RemoteApplicationUnregistered != null) {
                                this.RemoteApplicationUnregistered(app);
                            }
                            ApplicationEvent ae = new ApplicationEvent(ApplicationEvent.TYPE.CLOSED, ret);
                            if (DefaultListener != null) {
                                notifyListener(DefaultListener, ae);
                            }
                        } else if (request.RawUrl.EndsWith("Register")) {
                            if (RemoteApplicationRegistered != null) {
                                this.RemoteApplicationRegistered(app);
                            }
                            ApplicationEvent ae = new ApplicationEvent(ApplicationEvent.TYPE.STARTED, ret);
                            if (DefaultListener != null) {
                                notifyListener(DefaultListener, ae);
                            }
                        }

                    }

                    System.Net.HttpListenerResponse response = context.Response;
                    response.StatusCode = 200;
                    response.Close();
                    // Finished the Connection
                    break;
                default:
                    System.Net.HttpListenerResponse error_response = context.Response;
                    error_response.StatusCode = 405;
                    error_response.Close();
                    break;

            }
            } catch (Exception e) {
                log.Error("Failed to handle HTTP request", e);
                try {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                } catch (Exception) {
                }
            }
        }
    }

    #endregion
}
