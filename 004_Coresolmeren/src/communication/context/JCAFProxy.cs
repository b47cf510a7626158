namespace Core.solmeren.communication.context
{
  using System;
  using System.Collections.Generic;
  using System.IO;

  using Core.solmeren.context;

  using System.Xml.Schema;
  using System.Runtime.CompilerServices;

  public class JCAFProxy : ISimpleContextAwarenessProvider
  {
    static XmlSchema SCAPProtocol = XmlSchema.Read(new FileStream(@"solmeren/context/SCAPProtocol.xsd",FileMode.Open), 
      new ValidationEventHandler(SCAPXsdValidationHandler));

    #region private_members
    private SCAPConnection _scapcon = null;
    private string _name;
    private string _localhost;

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
    #endregion
    #region ISimpleContextAwarenessProvider implementation

    public List<IContextEntity> getAllEntities()
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ALL_ENTITIES, new string[] { });
      _scapcon.sendRequest(request, "");

      throw new Exception("The method or operation is not implemented.");
    }

    public List<string> getAllEntitiesByIds()
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ALL_ENTITY_IDS, new string[] { });
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    public List<IContextEntity> getAllEntitiesByType(string type)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ENTITIES_BY_TYPE, new string[] { type });
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    public IContextEntity getEntity(string entity_id)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.GET_ENTITY, new string[] { entity_id });
      _scapcon.sendRequest(request, "");

      throw new Exception("The method or operation is not implemented.");
    }

    public string callMethod(ContextService.PublicMethod method, params string[] args)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.CALL_METHOD, args);
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    public void subscribe(string entity_id, ContextService.ContextEventHandler eventhandler)
    {
      int port = 0;
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.SUBSCRIBE, new string[] { entity_id, this._localhost, port.ToString() });
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    public void unsubscribe(string entity_id, ContextService.ContextEventHandler eventhandler)
    {
      int port = 0;
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.UNSUBSCRIBE, new string[] { entity_id, this._localhost, port.ToString() });
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    public void notify(string entity_id)
    {
      SCAPRequest request = new SCAPRequest(SCAPRequest.REQUEST_TYPE.NOTIFY, new string[] { entity_id });
      _scapcon.sendRequest(request, "");
      throw new Exception("The method or operation is not implemented.");
    }

    #endregion
  }
}
