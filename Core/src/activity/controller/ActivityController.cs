/*
 * The client's controller. Its constructor wires what nothing else creates: the ABCP connection to
 * the activity server named by the settings ServerHostname and ServerPort, handed to the
 * ServerProxy singleton; the ServerEventManager, whose listener receives the server's events on the
 * settings' ListenerPort; and the CollaborationController. The ApplicationRegistry gets this
 * controller, to tell the windows of resumed activities from others. Logon registers this host
 * with the server and logs the user on. ResumeFromPath resumes the activity of an .aml file or of
 * an abcp:<id> link: it brings the activity to the server, resumes it there, subscribes this client
 * to its events, starts its applications through a StateManager and raises ActivityEvent; Suspend
 * undoes that and posts the applications' state. Events that the server sends become
 * ActivityEvents; participant events also go to the CollaborationController, and the components of
 * a changed service go into the running application of the resumed activity that has it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using Core.solmeren.activity.collaboration;
using Core.solmeren.communication;
using Core.solmeren.state;
using Core.solmeren.state.manager;
using Core.solmeren.state.serverEvents;

using log4net;

namespace Core.solmeren.activity.controller
{
	public class ActivityController
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ActivityController));
		private static ActivityController instance;

		/// <summary>
		/// The folder of the client's own files, such as the local cache.
		/// </summary>
		public static string BaseDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLMEREN");

		public delegate void GenericEventHandler(object sender, string message);
		public static event GenericEventHandler GenericEvent;
		public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs cea);
		public static event ConnectionEventHandler ConnectionEvent;
		public delegate void ActivityEventHandler(object sender, ActivityEventArgs aea);
		public event ActivityEventHandler ActivityEvent;
		public delegate void FileIncludedEventHandler(object sender, FileInfo file, string activity_id);
		public event FileIncludedEventHandler FileIncludedEvent;

		private ABCPConnection connection;
		private ServerEventManager server_event_manager;
		private CollaborationController collaboration_controller;
		private Dictionary<string, StateManager> state_managers = new Dictionary<string, StateManager>();
		private User active_user;
		private string host_name = Environment.MachineName;
		private string ip_address;
		private string unique_id = Guid.NewGuid().ToString();

		public ActivityController()
		{
			instance = this;
			Properties.Settings settings = Properties.Settings.Default;
			ip_address = settings.Localhost;
			if (ip_address == null || ip_address == "" || ip_address == "default")
				ip_address = LocalIPAddress();

			connection = new ABCPConnection(settings.ServerHostname, settings.ServerPort);
			ServerProxy.DefaultServer.Initialize(connection);

			server_event_manager = new ServerEventManager(this);
			ServerEventHandler.ServerOriginatedEvent += new ServerEventHandler.ServerEventHandlerMethod(OnServerEvent);

			collaboration_controller = new CollaborationController(this);
			ApplicationRegistry.Instance.ActivityController = this;
		}

		public static ActivityController getInstance()
		{
			return instance;
		}

		public static void publishGenericEvent(string message)
		{
			log.Info(message);
			GenericEventHandler handler = GenericEvent;
			if (handler != null)
				handler(null, message);
		}

		public static void publishConnectionEvent(object sender, ConnectionEventArgs cea)
		{
			ConnectionEventHandler handler = ConnectionEvent;
			if (handler != null)
				handler(sender, cea);
		}

		public void publishActivityEvent(object sender, ActivityEventArgs aea)
		{
			ActivityEventHandler handler = ActivityEvent;
			if (handler != null)
				handler(sender, aea);
		}

		public CollaborationController CollaborationController
		{
			get { return collaboration_controller; }
		}

		public ABCPConnection ServerConnection
		{
			get { return connection; }
		}

		public ServerEventManager ServerEventManager
		{
			get { return server_event_manager; }
		}

		/// <summary>
		/// The address by which the server and the other clients reach this client.
		/// </summary>
		public string IPAddress
		{
			get { return ip_address; }
		}

		public string UniqueId
		{
			get { return unique_id; }
		}

		/// <summary>
		/// The port that the listener for server events is asked to bind (the settings'
		/// ListenerPort); the listener's Port is the one that it bound.
		/// </summary>
		public int ListenerPort
		{
			get { return Properties.Settings.Default.ListenerPort; }
		}

		public User ActiveUser
		{
			get { return active_user; }
		}

		/// <summary>
		/// Registers this host with the server and logs the user on at it.
		/// </summary>
		public void Logon(User user, string host_name)
		{
			this.active_user = user;
			this.host_name = host_name;
			Size display = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;
			ServerProxy.OS os = Environment.OSVersion.Platform == PlatformID.Unix ? ServerProxy.OS.LINUX : (Environment.OSVersion.Platform == PlatformID.MacOSX ? ServerProxy.OS.MAC : ServerProxy.OS.WIN);
			ServerProxy.DefaultServer.Register(host_name, ServerProxy.PLATFORM.desktop, os, ServerProxy.NET.wired, display);
			ServerProxy.DefaultServer.Login(user.Id, host_name, user.Location);
			publishGenericEvent("Logged on as " + user.Id + " at " + host_name);
		}

		/// <summary>
		/// Resumes the activity of an .aml file, or of a link abcp:id (also abcp://id/).
		/// </summary>
		public void ResumeFromPath(string path)
		{
			ActivityState state;
			if (path.StartsWith("abcp:", StringComparison.OrdinalIgnoreCase))
			{
				string id = path.Substring(5).Trim('/');
				state = ServerProxy.DefaultServer.GetActivity(id);
				if (state == null)
					throw new AMLException("No activity " + id + " on the server.");
			}
			else
			{
				FileInfo file = new FileInfo(path);
				state = new ActivityState(File.ReadAllText(file.FullName));
				state = ServerProxy.DefaultServer.ForcePostActivity(state);
				state.LocalFile = file;
			}
			Resume(state);
		}

		private void Resume(ActivityState state)
		{
			string id = state.getActivityId();
			string user_id = active_user == null ? "" : active_user.Id;
			ServerProxy.DefaultServer.Resume(id, user_id, host_name);
			ServerProxy.DefaultServer.Subscribe(ip_address, server_event_manager.Listener.Port.ToString(), id, ServerProxy.SCOPE.activity);

			StateManager sm = new StateManager(state);
			lock (state_managers)
			{
				StateManager old;
				if (state_managers.TryGetValue(id, out old))
					server_event_manager.unregisterStateManager(old);
				state_managers[id] = sm;
			}
			server_event_manager.registerStateManager(sm);
			sm.resume();

			publishGenericEvent("Resumed activity " + id);
			publishActivityEvent(this, new ActivityEventArgs(ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_RESUMED, id));
		}

		/// <summary>
		/// Suspends a resumed activity: its applications' state goes back into the activity, which
		/// is posted to the server, the applications end, and this client no longer listens to the
		/// activity's events.
		/// </summary>
		public void Suspend(string activity_id)
		{
			StateManager sm;
			lock (state_managers)
			{
				if (!state_managers.TryGetValue(activity_id, out sm))
					return;
				state_managers.Remove(activity_id);
			}
			server_event_manager.unregisterStateManager(sm);
			sm.suspend();
			ServerProxy.DefaultServer.Suspend(activity_id, active_user == null ? "" : active_user.Id, host_name);
			ServerProxy.DefaultServer.UnSubscribe(ip_address, server_event_manager.Listener.Port.ToString(), activity_id);

			publishGenericEvent("Suspended activity " + activity_id);
			publishActivityEvent(this, new ActivityEventArgs(ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_SUSPENDED, activity_id));
		}

		public void FireFileIncludedEvent(FileInfo file, string activity_id)
		{
			FileIncludedEventHandler handler = FileIncludedEvent;
			if (handler != null)
				handler(this, file, activity_id);
		}

		/// <summary>
		/// The users logged on at this client; the active user comes first.
		/// </summary>
		public User[] getCurrentUsers()
		{
			return active_user == null ? new User[0] : new User[] { active_user };
		}

		public StateManager[] getCurrentStateManagers()
		{
			lock (state_managers)
			{
				StateManager[] sms = new StateManager[state_managers.Count];
				state_managers.Values.CopyTo(sms, 0);
				return sms;
			}
		}

		/// <summary>
		/// Where the activity's desktop lies: a resumed activity's windows are in place, those of
		/// any other activity are moved away by 20000 pixels (WindowProxy.Away).
		/// </summary>
		public Point getVirtualOffset(string activity_id)
		{
			lock (state_managers)
			{
				return activity_id != null && state_managers.ContainsKey(activity_id) ? Point.Empty : new Point(20000, 20000);
			}
		}

		/// <summary>
		/// Whether the window belongs to an application of a resumed activity.
		/// </summary>
		public bool isPartOfActivity(int hWnd)
		{
			foreach (StateManager sm in getCurrentStateManagers())
				foreach (Core.solmeren.state.application.LocalApplication app in sm.Applications)
					if (app.getWindowHandle() == hWnd)
						return true;
			return false;
		}

		private void OnServerEvent(object sender, ServerEvent se)
		{
			if (sender != server_event_manager.getServerEventHandler())
				return;
			switch (se.type)
			{
				case ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_ADDED:
				case ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_CHANGED:
				case ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_REMOVED:
					collaboration_controller.handleServerEvent(se);
					break;
				case ServerEvent.ABCP_EVENT_TYPES.STATE_CHANGED:
					UpdateApplications(se);
					break;
			}
			publishActivityEvent(this, new ActivityEventArgs(se));
		}

		/// <summary>
		/// Puts each component of the event's service, as the activity in the event's body holds
		/// it, into the running application of the resumed activity that has that service. A
		/// component that this client holds already with that data, such as its own published
		/// change coming back, is left alone: applied again, an application's answer to it would be
		/// published again, and an older reading would undo a newer change.
		/// </summary>
		private void UpdateApplications(ServerEvent se)
		{
			StateManager sm = server_event_manager.getStateManagerByServiceId(se.service_id);
			if (sm == null)
				return;
			ServiceState held = sm.getCurrentActivityState().getServiceState(se.service_id);
			ServiceState changed = new ActivityState(se.body).getServiceState(se.service_id);
			if (changed == null)
				return;
			foreach (ComponentState component in changed.getComponentStates())
				if (held.getComponentState(component.Id).Data != component.Data)
					sm.updateApp(se.service_id, component.Id, component.Data);
		}

		/// <summary>
		/// The first IPv4 address of a network interface that is up, other than loopback; read from
		/// the interfaces, so that no name lookup leaves the machine. 127.0.0.1 where there is none.
		/// </summary>
		private static string LocalIPAddress()
		{
			try
			{
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
					if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
						foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
							if (address.Address.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(address.Address))
								return address.Address.ToString();
			}
			catch (NetworkInformationException)
			{
			}
			return "127.0.0.1";
		}
	}
}
