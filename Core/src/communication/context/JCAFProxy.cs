namespace Core.solmeren.communication.context
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.Sockets;
  using System.Threading;
  using System.Xml;

  using Core.solmeren.context;

  using System.Xml.Schema;
  using System.Runtime.CompilerServices;

  public class JCAFProxy : ISimpleContextAwarenessProvider
  {
    static XmlSchema SCAPProtocol = XmlSchema.Read(new MemoryStream(File.ReadAllBytes(@"solmeren/context/SCAPProtocol.xsd")), 
      new ValidationEventHandler(SCAPXsdValidationHandler));

    #region private_members
    private SCAPConnection _scapcon = null;
    private string _name;
    private string _localhost;
    private TcpListener _listener;
    private Dictionary<string, ContextService.ContextEventHandler> _handlers = new Dictionary<string, ContextService.ContextEventHandler>();

    #endregion
    private static void SCAPXsdValidationHandler(object sender, ValidationEventArgs e)
    {
      Console.WriteLine("Error in SCAPProtocol.xsd");
    }

    public JCAFProxy(SCAPConnection connection, string name)
    {
      _scapcon = connection;
      _name = name;
    }

    public JCAFProxy(string host, int port, string name)
    {
      _scapcon = new SCAPConnection(host, port);
      _name = name;
    }
    #region eventhandler_stuff
    private ContextService.ContextEventHandler ah;

    public event ContextService.ContextEventHandler ContextChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.ah += value;
      }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.ah -= value;
      }
    }

    /// <summary>
    /// Starts, once, the listener that the context server sends the events of subscribed entities to.
    /// </summary>
    private int listen()
    {
      lock (_handlers)
      {
        if (_listener == null)
        {
          _localhost = _scapcon.LocalAddress;
          _listener = new TcpListener(IPAddress.Parse(_localhost), 0);
          _listener.Start();
          new Thread(acceptEvents) { IsBackground = true }.Start();
        }
        return ((IPEndPoint)_listener.LocalEndpoint).Port;
      }
    }

    private void acceptEvents()
    {
      while (true)
      {
        TcpClient client = _listener.AcceptTcpClient();
        new Thread(() => readEvents(client)) { IsBackground = true }.Start();
      }
    }

    /// <summary>
    /// Each event is sent like a reply whose body is the entity that changed; it is named after the entity's type.
    /// </summary>
    private void readEvents(TcpClient client)
    {
      try
      {
        while (true)
        {
          string xml = new SCAPReply(client.GetStream())._response_msg;
          IContextEntity entity = ContextEntity.Parse(xml);
          ContextService.ContextEventHandler handler;
          lock (_handlers)
            _handlers.TryGetValue(entity.Id, out handler);
          if (handler != null)
            handler(entity.Type, xml);
          if (ah != null)
            ah(entity.Type, xml);
        }
      }
      catch (Exception)
      {
        client.Close();
      }
    }

    private static List<IContextEntity> entities(SCAPReply reply)
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(reply._response_msg);
      return doc.DocumentElement.SelectNodes("entity").Cast<XmlElement>().Select(e => (IContextEntity)new ContextEntity(e)).ToList();
    }
    #endregion
    #region ISimpleContextAwarenessProvider implementation

    public List<IContextEntity> getAllEntities()
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ALL_ENTITIES, new string[] { });
      return entities(_scapcon.sendRequest(request, ""));
    }

    public List<string> getAllEntitiesByIds()
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ALL_ENTITY_IDS, new string[] { });
      return entities(_scapcon.sendRequest(request, "")).Select(e => e.Id).ToList();
    }

    public List<IContextEntity> getAllEntitiesByType(string type)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ENTITIES_BY_TYPE, new string[] { type });
      return entities(_scapcon.sendRequest(request, ""));
    }

    public IContextEntity getEntity(string entity_id)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ENTITY, new string[] { entity_id });
      string xml = _scapcon.sendRequest(request, "")._response_msg;
      return xml == "" ? null : ContextEntity.Parse(xml);
    }

    public string callMethod(ContextService.PublicMethod method, params string[] args)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.CALL_METHOD, new string[] { method.ToString() }.Concat(args).ToArray());
      return _scapcon.sendRequest(request, "")._response_msg;
    }

    public void subscribe(string entity_id, ContextService.ContextEventHandler eventhandler)
    {
      int port = listen();
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.SUBSCRIBE, new string[] { entity_id, this._localhost, port.ToString() });
      _scapcon.sendRequest(request, "");
      lock (_handlers)
      {
        ContextService.ContextEventHandler handler;
        _handlers.TryGetValue(entity_id, out handler);
        _handlers[entity_id] = handler + eventhandler;
      }
    }

    public void unsubscribe(string entity_id, ContextService.ContextEventHandler eventhandler)
    {
      int port = listen();
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.UNSUBSCRIBE, new string[] { entity_id, this._localhost, port.ToString() });
      _scapcon.sendRequest(request, "");
      lock (_handlers)
      {
        ContextService.ContextEventHandler handler;
        if (_handlers.TryGetValue(entity_id, out handler))
          _handlers[entity_id] = handler - eventhandler;
      }
    }

    public void notify(string entity_id)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.NOTIFY, new string[] { entity_id });
      _scapcon.sendRequest(request, "");
    }

    #endregion
  }
}
