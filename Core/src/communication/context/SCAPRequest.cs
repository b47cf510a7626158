/*
 * Turns a request type and its string arguments into a SCAP/1.0 request line, which
 * SCAPConnection.sendRequest reads through toString before it adds the optional body.
 */
namespace Core.solmeren.communication.context
{
  using System;

  /// <summary>
  /// A SCAP/1.0 request: "SCAP/1.0 VERB path", values escaped as URI data.
  /// </summary>
  public class SCAPRequest
  {
    private string command;
    public REQUEST_TYPE request_type;

    public enum REQUEST_TYPE
    {
      GET_ALL_ENTITIES,
      GET_ALL_ENTITY_IDS,
      GET_ENTITIES_BY_TYPE,
      GET_ENTITY,
      CALL_METHOD,
      SUBSCRIBE,
      UNSUBSCRIBE,
      NOTIFY
    };

    /// <summary>
    /// Each type reads args by position, so a missing argument throws IndexOutOfRangeException and
    /// escaping a null one throws ArgumentNullException; GET_ALL_ENTITIES and GET_ALL_ENTITY_IDS
    /// ignore args.
    /// </summary>
    public SCAPRequest(REQUEST_TYPE type, string[] args)
    {
      request_type = type;
      switch (type)
      {
        case REQUEST_TYPE.GET_ALL_ENTITIES:
          command = "GET /entities";
          break;
        case REQUEST_TYPE.GET_ALL_ENTITY_IDS:
          command = "GET /entity_ids";
          break;
        case REQUEST_TYPE.GET_ENTITIES_BY_TYPE:
          command = "GET /entities?type=" + Uri.EscapeDataString(args[0]);
          break;
        case REQUEST_TYPE.GET_ENTITY:
          command = "GET /entity?id=" + Uri.EscapeDataString(args[0]);
          break;
        case REQUEST_TYPE.CALL_METHOD:
          command = "CALL /method?name=" + Uri.EscapeDataString(args[0]);
          // Every argument after the method name becomes its own escaped arg pair, in order:
          // {"SET_ITEM", "a b", "x"} gives "SCAP/1.0 CALL /method?name=SET_ITEM&arg=a%20b&arg=x".
          for (int i = 1; i < args.Length; i++)
            command += "&arg=" + Uri.EscapeDataString(args[i]);
          break;
        case REQUEST_TYPE.SUBSCRIBE:
        case REQUEST_TYPE.UNSUBSCRIBE:
          // The enum name itself is the verb, so the line starts with SUBSCRIBE or UNSUBSCRIBE;
          // args hold the entity id, host and port in that order.
          command = type + " /entity?id=" + Uri.EscapeDataString(args[0]) + "&host=" + Uri.EscapeDataString(args[1]) + "&port=" + args[2];
          break;
        case REQUEST_TYPE.NOTIFY:
          command = "NOTIFY /entity?id=" + Uri.EscapeDataString(args[0]);
          break;
      }
      command = SCAPConnection.protocol + SCAPConnection.version + " " + command;
    }

    public string toString()
    {
      return command;
    }
  }
}
