#region XMLObject interface

namespace Core.solmeren {
    /// <summary>
    /// Base interface for all the classes that can valiadate themself as
    /// xml documents.
    /// </summary>
    public interface IXMLObject {

        /// <summary>
        /// Returns an XML representation of the instance.
        /// </summary>
        string XML { get; }
    }
}
#endregion

namespace Core.solmeren.communication {
    using System;
    using System.Drawing;

    using Core.solmeren.state;
    using Core.solmeren.context;

    /// <summary>
    /// Manages access to the Activity Service Management Service.
    /// </summary>
    /// <remarks>
    /// Two use cases exists:
    /// 
    /// (1) Clients of the Activity Service Management Service: 
    ///     Client applications e.g. the Activity Service Explorer uses the ISManager
    ///     and ISStorage interface to access the Activity Service Management Service
    ///     and ask for Activity Service states.
    /// 
    /// (2) User Activity Management Services: A User Activity Management Service
    ///     only uses this interface and not ISStorage for accessing the 
    ///     Activity Service Management Service. 
    ///     The idea behind this is that the startup of a User Activity Management Service
    ///     is done by the Activity Service Management Service which means that the
    ///     Activity Service Management Service also injects its reference of ISStorage
    ///     which the User Activity Management Services uses when creating and managing an 
    ///     Activity Services State.
    /// </remarks>
    public interface IManager {

        /// <summary>
        /// Invoked when a person "arrives" somewhere.
        /// </summary>
        /// <remarks>
        /// Note: if unsure about a place then post the "Unknown place".
        /// </remarks>
        /// <param name="user_id">Person arriving</param>
        /// <param name="host_name">The hostname of his/hers own personal component</param>
        /// <param name="place">A building</param>
        void Login(string user_id, string host_name, string place);

        /// <summary>
        /// Invoked when a person "leaves" somewhere.
        /// </summary>
        /// <param name="user_id">Person leaving</param>
        /// <param name="host_name">The hostname of his/hers own personal component</param>
        /// <param name="place">A building</param>
        void Logout(string user_id, string host_name, string place);

        /// <summary>
        /// Publishes the specified activity.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="action"></param>
        void Publish( string activity_id, ServerProxy.ACTION action);

        /// <summary>
        /// Suspends the specified Activity.
        /// </summary>
        /// <param name="activity_id">ActivityID to suspend.</param>
        /// <param name="user_id">UserID to respond to.</param>
        /// <param name="host_name">HostName of the requestor's Activity Service Instance.</param>
        /// <returns>OK I it worked, NONE if it didn't. </returns>
        ABCPReply Suspend( string activity_id, string user_id, string host_name);

        /// <summary>
        /// Registers Activity Service Instance on the Activity Service server. 
        /// </summary>
        /// <param name="host_name">The host name identifing the user's own component.</param>
        /// <param name="platform">The kind of device e.g. PC or mobile.</param>
        /// <param name="os">The Operating System e.g. Windows XP</param>
        /// <param name="net">The network connection type currently in use.</param>
        /// <param name="display">The available display size.</param>
        void Register( string host_name, ServerProxy.PLATFORM platform, ServerProxy.OS os, ServerProxy.NET net, Size display);


        /// <summary>
        /// Resumes the specified Activity.
        /// </summary>
        /// <param name="activity_id">ActivityID to resume.</param>
        /// <param name="user_id">UserID to respond to.</param>
        /// <param name="host_name">HostName of the requestor's Activity Service Instance.</param>
        /// <returns>OK I it worked, NONE if it didn't. </returns>
        ABCPReply Resume( string activity_id, string user_id, string host_name);


        /// <summary>
        /// Subscribe to events happening related to an activity
        /// </summary>
        /// <param name="host_name">The host name identifing the user's own component.</param>
        /// <param name="port">Port on the host name component</param>
        /// <param name="activity_id">The activity ID to subscribe to.</param>
        /// <param name="scope">This enum tells the activity service what events to send to the client.</param>
        void Subscribe(string host_name, string port, string activity_id, ServerProxy.SCOPE scope);


        /// <summary>
        /// Unregisters an Activity Service Instance from the Activity Service server. 
        /// </summary>
        /// <param name="host_name">The host name identifing the user's own component.</param>
        void UnRegister( string host_name);


        /// <summary>
        /// Unsubscribed from events happening to activities.
        /// </summary>
        /// <param name="host_name"></param>
        /// <param name="port"></param>
        /// <param name="activity_id">Activity to unsubscribe for.</param>
        void UnSubscribe( string host_name, string port, string activity_id);

        /// <summary>
        /// Update the User state on the Activity Service Management Server; current location etc.
        /// </summary>
        /// <param name="user"></param>
        void UpdateUser(User user);


        /// <summary>
        /// Get the users objectives - what he wants to do things with.
        /// </summary>
        /// <returns></returns>
        Intention[] GetObjectives();


    }



    /// <summary>
    /// Implemented by the Activity Service Management Service. 
    /// (A User Activity Management Service never uses this interface).
    /// </summary>
    /// <remarks>
    /// Call order: (x) --> Activity Service State.
    /// 
    /// Storage:
    /// 
    ///     (1) (User) --> (Activities)            creation of activities possible and
    ///                                            on the server: the implementation of ISStorage.
    ///                                            
    ///     (4) (Activities) --> (User)            updating an activity possible.
    ///     
    ///     (1) (Activity) --> (Service)           possible to update a service.
    ///     
    ///     (1) (Activity) --> (Participant)       possible to update a participant.
    ///     
    ///     (1) (Activity) --> (Resource)          possible to update a resource.
    ///     
    ///     (4) (Activity) --> (Resource|Participant|Service)
    ///                                            update of a resource|participant|service within an activity possible.
    /// 
    /// Management:
    /// 
    ///     (3)+(x) Activity --> (User, Office)         pushed whenever The Service thinks
    ///                                                 the user should consider 
    ///                                                 resuming his own activity
    /// 
    ///     (3) (ActivityMgmt)                          activity created
    /// 
    ///     (3) (ActivityMgmt)                          activity removed
    ///     
    ///     (5) Activity --> (Client)                   state of client component changes e.g. registered
    /// 
    ///     (4) Activity --> Place                      state of user component changes e.g a logout notice
    ///                                                 (i.e. no clients above this "place"
    /// 
    ///     
    /// </remarks>
    public interface IStorage {

        /// <summary>
        /// Creates a new Activity State for a specific user on the Activity Service Server.
        /// </summary>
        /// <param name="user">the user which owns the Activity State</param>
        /// <returns>a newly created Activity State from the server.</returns>
        ActivityState CreateActivity(User user);

        /// <summary>
        /// Deletes an activity from the Activity Service server.
        /// </summary>
        /// <param name="activity_id">the id of the activity to be deleted</param>
        void DeleteActivity(string activity_id);

        /// <summary>
        /// Deletes a partipant from a specific Activity State on the server.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="user_id"></param>
        void DeleteParticipant(string activity_id, string user_id);

        /// <summary>
        /// Deletes a resource from a specific Activity State on the server.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="resource_id"></param>
        void DeleteResource(string activity_id, string resource_id);

        
        /// <summary>
        /// Returns an Activity State from an Activity ID.
        /// </summary>
        /// <param name="activity_id">the id which identifies the activity state</param>
        /// <returns>the activity state from the given id</returns>
        ActivityState GetActivity(string activity_id);

        /// <summary>
        /// Returns a stripped version of an activity, used for communication with
        /// remote clients.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <returns></returns>
        ActivityProxy GetActivityProxy( string activity_id);


        /// <summary>
        /// Returns all the Activity States which is connected to a specific user.
        /// Ordered by date - latest first.
        /// </summary>
        /// <param name="user">The user which owns the Activity States</param>
        /// <returns></returns>
        ActivityState[] GetAllActivities( User user );


        /// <summary>
        /// Return all the Activity iDs which may be valid at this location,
        /// i.e. which has a user working at it.
        /// </summary>
        /// <returns></returns>
        ActivityProxy[] GetAllActivityProxies(User user, ILocation location );


        /// <summary>
        /// Returns all the users known to the ActivityService.
        /// </summary>
        /// <returns></returns>
        User[] GetAllUsers();



        /// <summary>
        /// Returns the last Activity State from the activity service 
        /// server if the User State ilocates the user.
        /// </summary>
        /// <param name="user">the user of an activity state</param>
        /// <returns>the last activity state from the server.</returns>
        ActivityState GetLastActivity(User user);

        /// <summary>
        /// Gets a resource identified by it's id.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="resource_id"></param>
        /// <returns></returns>
        byte[] GetResource(string activity_id, string resource_id);

        /// <summary>
        /// Get a user object
        /// </summary>
        /// <param name="user_id"></param>
        /// <returns></returns>
        User GetUser(string user_id);

        /// <summary>
        /// Get the user list of a specific activity.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <returns></returns>
        System.Collections.Generic.List<User> GetUsers(string activity_id);

        /// <summary>
        /// Adds a partipant to a specific Activity State on the server.
        /// The user is invited to the activity.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="p"></param>
        void InviteParticipant(string activity_id, Participant p);

        /// <summary>
        /// Updates the user state on the server - when a user isn't around for a while, the server
        /// could push him the activityservice to resume.
        /// </summary>
        /// <param name="user"></param>
        void UpdateUser(User user);


        /// <summary>
        /// Posts an entire activty state to the server.
        /// </summary>
        /// <param name="state"></param>
        void PostActivity(ActivityState state);

        /// <summary>
        /// Posts a resource.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="resource_id"></param>
        /// <param name="mime_type"></param>
        /// <param name="resource_data"></param>
        void PostResource(string activity_id, string resource_id, string mime_type, byte[] resource_data);


        /// <summary>
        /// Stores a bookmarkstate
        /// </summary>
        /// <param name="state"></param>
        /// <param name="service_id"></param>
        /// <param name="bookmark_id"></param>
        void PostBookmark(ActivityState state, string service_id, string bookmark_id);

    }

}

namespace Core.solmeren.communication {
    using System;

    using Core.solmeren.communication;
    using Core.solmeren.state;

    /// <summary>
    /// Implemented by the Activity Service Management Service. 
    /// (A User Activity Management Service never uses this interface).
    /// </summary>
    /// <remarks>
    /// ActivityService --> (Service,Resource,Link,Participant)            e.g. used whenever a service is attached
    ///                                                                     to an activity and the Service needs to 
    ///                                                                     notify the parts to the activity.
    /// </remarks>
    public interface IServiceOperations {
        
        /// <summary>
        /// Adds a service to an Activity State.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="s"></param>
        void AddService(string activity_id, ServiceState s);

        /// <summary>
        /// Deletes the service with the specific id.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="service_id"></param>
        void DeleteService(string activity_id, string service_id);


        /// <summary>
        /// Remove a service from an Activity State.
        /// </summary>
        /// <param name="activity_id"></param>
        /// <param name="s"></param>
        void RemoveService(string activity_id, ServiceState s);
    }

}

namespace Core.solmeren.communication {

    using System;

    using Core.solmeren;

    /// <summary>
    /// Implemented by a different components that wants to synchronize
    /// a collections of items of type &lt;T&gt; with others. 
    /// </summary>
    /// <remarks>
    /// Used to synchronize data in a distributed architecture.
    /// </remarks>
    /// <typeparam name="T"></typeparam>
    /// <example>
    /// Example: 
    /// 
    ///   class span:parcipant --> IState&lt;string&gt; IState&lt;span:Participant&gt;
    /// 
    ///   z = x + y 
    ///         x:IState&lt;string&gt; &amp; y:IState(Span)
    ///         z: IState&lt;string&gt;                                                                       
    /// </example>
    public interface ISynchronizable<T> {

        /// <summary>
        /// Returns a GUID for the item &lt;T&gt;
        /// </summary>
        string Guid {get;}

        /// <summary>
        /// Returns an array with all the items in the synchronizable collection.
        /// </summary>
        T[] Items { get;}

        
        /// <summary>
        /// Syncronizes an item into this items&lt;T&gt; collection.
        /// </summary>
        /// <remarks>
        /// e.g.:
        ///     x.Sync( x ) --> nothing
        ///     x.Sync( y ) --> y that is =&lt; x
        ///     
        /// </remarks>
        /// <param name="other_part"></param>
        void Synchronize(ISynchronizable<T> other_part);
    }
}
namespace Core.solmeren.communication.context {

    using Core.solmeren.context;

    public interface ISimpleContextAwarenessProvider {
        
        event ContextService.ContextEventHandler ContextChanged;

        /// <summary>
        /// Returns a list with all the Context Entities.
        /// </summary>
        /// <returns></returns>
        System.Collections.Generic.List<IContextEntity> getAllEntities();
        
        /// <summary>
        /// Returns a  list with all the Context Entitiy ids available.
        /// </summary>
        /// <returns></returns>
        System.Collections.Generic.List<string> getAllEntitiesByIds();

        /// <summary>
        /// Returns a list of all the Context Entities matching a certain type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        System.Collections.Generic.List<IContextEntity> getAllEntitiesByType(string type);

        /// <summary>
        /// Returns a Context Entity with a given id - null is returned if no entity matches the id.
        /// </summary>
        /// <param name="entity_id"></param>
        /// <returns></returns>
        IContextEntity getEntity(string entity_id);


        /// <summary>
        /// Call a method with an arbitrary number of string arguments.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        string callMethod(ContextService.PublicMethod method, params string[] args);


        void subscribe(string entity_id, ContextService.ContextEventHandler eventhandler);
        void unsubscribe(string entity_id, ContextService.ContextEventHandler eventhandler);

        void notify (string entity_id);

    }
}
namespace Core.solmeren.state {

    using System;
    using System.Collections.Generic;

    using Core.solmeren.communication;
    using Core.solmeren.state.span;
    using Core.solmeren.context;

    /// <summary>
    /// Interface for locations retrieved from the Context Service.
    /// Lists the Users located at that location too.
    /// </summary>
    public interface ILocation {

        /// <summary>
        /// Returns the id of the location e.g. ctx1194531491936.
        /// </summary>
        string Id {get;}

        /// <summary>
        /// Returns a friendly name of the location.
        /// </summary>
        string FriendlyName {get;}

        /// <summary>
        /// Returns the technical name of the location.
        /// </summary>
        string Name {get;}

        /// <summary>
        /// Returns a list users located at the location
        /// </summary>
        List<User> Users {get;}

    }

}
namespace Core.solmeren.state.application {
    using System.Drawing;
    using Core.solmeren.state;

    /// <summary>
    /// Interface for the Applications.
    /// </summary>
    public interface IApplication {

        event ImageEvent ImageChanged;

        /// <summary>
        /// Returns Id of the application. i.e. window handle (A.K.A HWND).
        /// </summary>
        int Id { get; }


        Bitmap Screenshot { get; }

        /// <summary>
        /// Access to the application's service state.
        /// </summary>
        ServiceState ServiceState { get;}

        /// <summary>
        /// Get the name of the application which can be displayed to the user.
        /// </summary>
        string FriendlyApplicationName { get; }

        /// <summary>
        /// Get an image representative of the application - could for instance
        /// be an icon.
        /// </summary>
        Image FriendlyImage { get; set; }

        /// <summary>
        /// Get the category of this application.
        /// </summary>
        string Category { get; set; }

    }

    public delegate void ImageEvent(object sender, System.Drawing.Image image);

}
namespace Core.solmeren.state.application {
    
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;

    using Core.solmeren.state.application.remoting;

    /// <summary>
    /// Interface for Remote Applications.
    /// </summary>
    /// <remarks>
    /// Remote Applications is an out-of-process implementation
    /// of various Application IDs.
    /// </remarks>
    public interface IRemoteApplication {

        /// <summary>
        /// Returns the window handle (HWND) of the local wrapper representing 
        /// the remote application.
        /// </summary>
        int LocalWindowHandle { get; }

        /// <summary>
        /// Returns the executable name of the remote application. The remote application
        /// is known by its executable name e.g. ppt.exe is the executable for PowerPoint
        /// and iexplore.exe is the executable for Internet Explorer.
        /// </summary>
        string LocalExecutable { get; }

        List<string> StateIds {get;}

        /// <summary>
        /// Set the state of the remote application. The ID's available
        /// are ... Open, Close, Focus
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        void setState(string id, string value);


        /// <summary>
        /// Get the state of the remote application.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        string getState(string id);


        /// <summary>
        /// Returns the url of the remote application IFF it has one e.g.
        /// IE and Word. PowerPoint cannot return a URL.
        /// 
        /// The method is not defined in the abstract interface but specifically
        /// for those applications that have a URL or URI concept e.g. Internet 
        /// Explorer and Word. The url is a local file:// url
        /// </summary>
        string getUrl();
    }

}
namespace Core.solmeren.state.manager {

    using Core.solmeren.communication;


    /// <summary>
    /// A factory class for generating Core.solmeren.state.application.IApplication
    /// and Core.solmeren.state.application.remoting.RemotingApplication
    /// objects.
    /// </summary>
    public interface IApplicationFactory {

        /// <summary>
        /// Returns a Core.solmeren.state.application.IApplication object 
        /// based on the Windows HWND.
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        Core.solmeren.state.application.IApplication FromWindowHandle(System.IntPtr hWnd);

        
        /// <summary>
        /// Returns a Core.solmeren.state.application.IApplication object 
        /// based on use of a service state.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        Core.solmeren.state.application.IApplication FromServiceState(Core.solmeren.state.ServiceState state);

    }

}
namespace Core.solmeren.state.manager {
    using System;
    using System.Diagnostics;

    public interface ActivityEventListener  {
        
        /// <summary>
        /// This method is called whenever a class is to call it.
        /// </summary>
        /// <param name="ae"></param>
        void handleActivityEvent(ActivityEvent ae);
    
    }
}
namespace Core.solmeren.state.manager {
    
    using System;
    using System.Diagnostics;

    using Core.solmeren.state.application;
    
    /// <summary>
    /// This interface is implemented when wanting to listen
    /// to application events.
    /// </summary>
    public interface IApplicationListener {
        
        /// <summary>
        /// This method is called whenever a class is to call it.
        /// </summary>
        /// <param name="appevent"></param>
        void handleEvent( ApplicationEvent appevent );
    
    }

}
namespace Core.solmeren.state.manager {
    
    using System;
    using System.Diagnostics;

    using Core.solmeren.state.application;
    
    /// <summary>
    /// This interface is implemented when wanting to include
    /// listeners for remote application registration events.
    /// </summary>
    public interface IRemoteApplicationRegistry {

        event RemoteApplicationWrapper.RemoteApplicationEventHandler RemoteApplicationRegistered;
        event RemoteApplicationWrapper.RemoteApplicationEventHandler RemoteApplicationUnregistered;
    }
}
namespace Core.solmeren.state.manager {

    using Core.solmeren.state.application;
    using Core.solmeren.state.application.remoting;

    /// <summary>
    /// This interface is also implemented by whomever want to listen to 
    /// remote applications being registered.
    /// </summary>
    /// <remarks>
    /// This interface is implemented when wanting to listen to when remoting 
    /// applications are registered and make a corresponding RemoteApplication
    /// which tells the daemon that the remoting application is available.
    /// </remarks>
    public interface IRemotingManager {

        /// <summary>
        /// Registers an application overlay.
        /// </summary>
        /// <param name="wrapper"></param>
        void RegisterWrapper( Core.solmeren.state.application.SOLMERENApplicationWrapper wrapper);

        /// <summary>
        /// Registers a remote application .
        /// </summary>
        /// <param name="ra"></param>
        void RegisterRemotingApplication (Core.solmeren.state.application.remoting.RemotingApplication ra);

        /// <summary>
        /// A communication channel to an application has broken. Remove it!
        /// </summary>
        /// <param name="hWnd">Windows Handle.</param>
        void RemotingApplicationLost( System.IntPtr hWnd);

    }
}
namespace Core.solmeren.state.manager {

    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Diagnostics;

    using Core.solmeren.state.application;

    /// <summary>
    /// This interface is implemented when wanting to listen to 
    /// window events. It is used internally very little.
    /// </summary>
    public interface IWindowListener {

        /// <summary>
        /// Handle an event.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="type"></param>
        void handleWindowEvent( IntPtr window, ApplicationEvent.TYPE type );
    }
}
namespace Core.solmeren.state.manager {

    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;

    using solmeren.state.application;
    using Core.solmeren.state.application.remoting;


    /// <summary>
    /// Callback used when enumerating windows.
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="lparam"></param>
    /// <returns></returns>
    public delegate int WindowEnumProc(IntPtr hwnd, IntPtr lparam);

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT {
        public int left;
        public int top;
        public int right;
        public int bottom;

    }
}
namespace Core.solmeren.utilities {

    using System;
    using System.Collections;

    internal struct CommandList {
        
        public ArrayList Commands;
        public ArrayList Captions;
    }
}
namespace Core.solmeren.utilities.Win32 {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;


    /// <summary>
    /// RECT structure as defined in Win32 SDK.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public struct RECT {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
