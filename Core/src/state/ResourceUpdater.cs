namespace Core.solmeren.state
{
  using Core.solmeren.communication;
  using Core.solmeren.communication.context;
  using Core.solmeren.state.application;
  using Core.solmeren.state.application.remoting;
  using Core.solmeren.state;
  using Core.solmeren.activity.controller;
  using Core.solmeren.utilities;
  using log4net;
  using Core.solmeren.exceptions;
      
  public class ResourceUpdater
  {
    
    private static readonly ILog log = LogManager.GetLogger (typeof (ResourceUpdater));      
    public static void storeApplicationResources(LocalApplication app, ActivityState state) {
      if (app != null && state != null) {
        System.Drawing.Bitmap screenshot = app.Screenshot;
        System.ComponentModel.TypeConverter tconverter = System.ComponentModel.TypeDescriptor.GetConverter(screenshot.GetType());
        byte[] resource = (byte[])tconverter.ConvertTo(screenshot, typeof(byte[]));
        if (resource.Length > 0) {
          state.Storage.PostResource(state.id, "application." + app.ServiceState.getId() + ".screenshot", "image/jpeg", resource);
        }
      }
      else {
        log.Warn("ActivityState or LocalApplication was null");
      }
    }
  }
}
