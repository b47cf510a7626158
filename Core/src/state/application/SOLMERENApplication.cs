using System;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Core.solmeren.activity.presentation;
using Core.solmeren.state.application.remoting;
using Core.solmeren.utilities;
using log4net;

namespace Core.solmeren.state.application {
	/// <summary>
	/// Summary description for SOLMERENApplication.
	/// </summary>
	public abstract class SOLMERENApplication : System.Windows.Forms.Form {
		#region Delegates
		private delegate void setDelegate( string id, string value );
		protected delegate IntPtr IntPtrDefaultDelegate();
		protected delegate void IntraActivityEventHandler( IntraActivityEvent iaevent );
		private delegate void closeDelegate();

		#endregion
		// Log4Net
		private static readonly ILog log =
			       LogManager.GetLogger( typeof( SOLMERENApplication ) );
		private setDelegate setStateComponentDelegate;
		private closeDelegate close;
		protected IntPtrDefaultDelegate _GetHandleDelegate;

		private IntraActivityEventHandler aa;
		// variables for short message handling
		private char[] sm_buffer;

		private bool sm_in_progess = false;
		private int sm_counter;
		private int sm_length;

		/// <summary>
		/// Application name
		/// </summary>
		public abstract String FriendlyApplicationName {
			get;
		}
		/// <summary>
		/// Application screen
		/// </summary>
		public virtual Image FriendlyImage {
			get {
                 Image ret;
                 try
                 {
                     ret = new WindowProxy(Handle.ToInt32()).Screenshot;
                 }
                 catch (InvalidOperationException)
                 {
                     this.Handle.ToInt32();
                     ret = new WindowProxy(Handle.ToInt32()).Screenshot;
                 }
                 return ret;
			}
		}
		private void closeMethod() {
			base.Close();
		}
		public new void Close() {
			if( InvokeRequired ) {
				this.Invoke( close );
			} else {
				close();
			}
		}
		/// <summary>
		/// Event signalling cross-activity inpt
		/// </summary>
		protected event IntraActivityEventHandler IntraEvent {
			add {
				lock( this ) {
					aa += value;
				}
			}
			remove {
				lock( this ) {
					aa -= value;
				}
			}
		}
		// re-structured, internal variables are grouped in remote_application
		// can be accessed through method getRemotingApplication()
		private RemotingApplication ra;

		/// <summary>
		/// The remote access object, can be null if it is not possible to connect
		/// to a RemotingHost
		/// </summary>
		public RemotingApplication RemotingApplication { get { return ra; } }

		/// <summary>
		/// indicates if the remote registration is missing, and the application is
		/// running on its own - any events to publish are therefore not published
		/// to the others.
		/// </summary>
		protected bool IsAlone = true;

		/// <summary>
		/// the thread that is used to register the application with the fgcl framework
		/// </summary>
		private Thread _tRegistering;
		/// <summary>
		/// reference to the registry
		/// </summary>
		private RemotingRegistry areg;


		/// <summary>
		/// application state is represented through "stateful components": components that
		/// can be queried for their current state, and - if necessary - updated with a new state.
		/// They are identified through an id (string) and a value (string).
		/// </summary>
		private Hashtable stateful_components;
		
		public SOLMERENApplication()
        {
			setStateComponentDelegate =
				new setDelegate( this.setStateComponent );
			initialize();
		}
		/// <summary>
		/// Call this method in the constructor of your application
		/// </summary>
	
		protected void initialize() {

			close = new closeDelegate( this.closeMethod );

			_GetHandleDelegate = new IntPtrDefaultDelegate( this.handle );
			lock( this ) {
				// check that nothing misbehaves
				if( !initialized ) {
					// The framework will look for these components to provide the user with information 
					// about the state of the application component
					this.discoverStatefulComponents();


					// start heartbeat thread, that regularly checks if the remoting registry is
					// alive
					_tRegistering = new Thread( new ThreadStart( this.register_thread ) );
					_tRegistering.Start();

					this.Disposed += new EventHandler( SOLMERENApplication_Disposed );
					initialized = true;
				}
			}
		}
		private bool initialized = false;


		/// <summary>
		/// An internal method that returns the form's handle.
		/// This method has to be public because it becomes a delegate method of a delegate,
		/// but it must not be called since it is only used internally.
		/// </summary>
		/// <returns>this form's window handle</returns>
		public IntPtr handle() {
			return this.Handle;
		}
		/// <summary>
		/// this method uses reflection to discover the stateful components of the
		/// application which are then registered as such with the remoting registry
		/// </summary>
		private void discoverStatefulComponents() {
			stateful_components = new Hashtable();

			Type thistype = this.GetType();
			FieldInfo[] fields = thistype.GetFields( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
			object[] attrs;
			foreach( FieldInfo finfo in fields ) {
				attrs = finfo.GetCustomAttributes( typeof( StatefulComponent ), true );
				foreach( StatefulComponent astatecomp in attrs ) {
					log.Info(String.Format("Found stateful component with id={0}", astatecomp.Id));
					stateful_components.Add( astatecomp.Id, finfo );
				}
			}
		}

		private int external_handle;


		protected void initialize( int external_handle ) {
			this.discoverStatefulComponents();
			this.external_handle = external_handle;
			// the constructor's initialize() has started the registration thread already; it
			// registers with this handle
			if( _tRegistering != null ) {
				return;
			}
			// start heartbeat thread, that regularly checks if the remoting registry is
			// alive
			_tRegistering = new Thread( new ThreadStart( this.register_thread ) );
			_tRegistering.Name = "RemotingRegisterThread";
			_tRegistering.Start();
		
			this.Disposed += new EventHandler( SOLMERENApplication_Disposed );
		}

		/// <summary>
		/// This method returns the winform handle using the standard windows form invoking mechanism
		/// It is essential to use the invoke method, otherwise an cross-thread invocation error occurs,
		/// since the windows form belongs to a different thread than the calling thread.
		/// </summary>
		/// <returns>the winform handle</returns>
		public IntPtr GetHandle(){
			return (IntPtr)this.Invoke(_GetHandleDelegate);
		}

		/// <summary>
		/// the method running within the registration thread. If the connection to the remoting
		/// registry has failed, it will attempt to re-establish it.
		/// </summary>
		private void register_thread() {
			// make sure that the config file exists...
			this.writeRemotingConfigFile( false );
			// configure the application
			RemotingConfiguration.Configure( Path.Combine( Application.StartupPath, "remoting_client.config" ) );
			while( true ) {
				Thread.Sleep( 2000 );
				log.Info( "Trying to register with SOLMEREN framework" );
				try {
					// if not already registered, create a proxy
					if( areg != null ) {
						// check if the registry is still alive, and reporting on its
						// services - for now just ping it
						try {
							areg.ping();
						} catch( Exception ) {
							// if an exception is thrown during the ping method,
							// set the registry proxy to null to reconnect during the
							// next interval
							log.Debug( "Connection to RemotingHost lost, re-registering." );
							areg = null;
							continue;
						}
					} else {
						// create a connection with the remoting registry on the local host
						areg = new RemotingRegistry();
						// create a proxy for this application
						ra = new RemotingApplication( this );
						if( this.external_handle != 0 ) {
							ra.setWindowId( external_handle );
						}
						// register the application with the remoting registry
						areg.RegisterApplication( ra );
						IsAlone = false;
						log.Info( "Registered!" );
					}
					// cannot register with the remoting registry for some reason
				} catch( Exception e1 ) {
					log.Error( String.Format( "Registering {0} failed. Trying again in 2 secs.", this ), e1 );
					// set the registry proxy to null to re-try next interval
					areg = null;
					IsAlone = true;
				}
			}
		}
		/// <summary>
		/// This method writes a remoting configuration file for the application
		/// </summary>
		/// <param name="overwrite">if true, the configuration file will be overwritten. 
		/// Otherwise only written if it does not exist</param>

		private void writeRemotingConfigFile( bool overwrite ) {
			String remoting_config = Path.Combine( Application.StartupPath, "remoting_client.config" );
			// the application does not know what port the registry is running on
			// use a standard for now.
			if( !File.Exists( remoting_config ) || overwrite ) {
				FileInfo fi = new FileInfo( remoting_config );
				StreamWriter sw = fi.CreateText();
				String config =
					"<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
				    "<configuration>" +
				    "<system.runtime.remoting><application>" +
				    "<client>" +
				    "<wellknown type=\"Core.solmeren.state.application.remoting.RemotingRegistry, Core\" url=\"tcp://localhost:888/RemotingRegistry.rem\" />" +
				    "</client>" +
				    "<channels>" +
				    "<channel ref=\"tcp\" port=\"0\" rejectRemoteRequests=\"true\">" +
				    "<clientProviders>" +
				    "<formatter ref=\"binary\" />" +
				    "</clientProviders>" +
				    "<serverProviders>" +
				    "<formatter ref=\"binary\" typeFilterLevel=\"Low\" />" +
				    "</serverProviders>" +

				    "</channel></channels></application></system.runtime.remoting></configuration>";
				sw.Write( config );
				sw.Close();
			}
		}
		/// <summary>
		/// This method is used to get the state of the application, i.e. the state of the
		/// elements that are marked as stateful components. It is called by the remoting
		/// registry.
		/// </summary>
		/// <param name="finfo"></param>
		/// <returns></returns>
		protected String getDefaultState( FieldInfo finfo ) {
			if( finfo.FieldType.IsPrimitive || finfo.FieldType == typeof( String ) ) {
				return finfo.GetValue( this ).ToString();
			} else if( finfo.FieldType == typeof( TextBox ) ) {
				return ( (TextBox)finfo.GetValue( this ) ).Text;
			} else if( finfo.FieldType == typeof( RichTextBox ) ) {
				// NB. The rtf string has to be zero terminated for XPs listview
				return ( (RichTextBox)finfo.GetValue( this ) ).Rtf.TrimEnd( new Char[] { '\0' } );
			}
			return "";
		}
		/// <summary>
		/// This method is used to set the state of the given component.
		/// This method becomes a delegate, but it must not be called
		/// as it is used internally.
		/// </summary>
		/// <param name="id">The id identifying the component</param>
		/// <param name="value">The value that the component is set to</param>
		protected virtual void setStateComponent( String id, String value ) {
				FieldInfo finfo = (FieldInfo)stateful_components[id];
				setDefaultState( finfo, value );
		}
		/// <summary>
		/// This method is used to set the state of the application, i.e. to set the state of the
		/// elements that are stateful components. It is called by the remoting registry.
		/// </summary>
		/// <param name="component"></param>
		/// <param name="state"></param>
		protected void setDefaultState( FieldInfo finfo, String state ) {
			// set state only uses the string type to transfer information. It is up to the monkey
			// application to parse the string, until it can be set on the correct element
			if( finfo.FieldType == typeof( String ) ) {
				finfo.SetValue( this, state );
			} else if( finfo.FieldType == typeof( int ) ) {
				finfo.SetValue( this, int.Parse( state ) );
			} else if( finfo.FieldType == typeof( bool ) ) {
				finfo.SetValue( this, bool.Parse( state ) );
			} else if( finfo.FieldType == typeof( TextBox ) ) {
				( (TextBox)finfo.GetValue( this ) ).Text = state;
			} else if( finfo.FieldType == typeof( RichTextBox ) ) {
				( (RichTextBox)finfo.GetValue( this ) ).Rtf = state + "\0";
			}
		}
		/// <summary>
		/// This method is used by the framework to query the state of this application.
		/// It synchronously retrieves the value of the component with the given id.
		/// </summary>
		/// <param name="id">The id of the component to retrieve</param>
		/// <returns>returns the string value of the component with the given id</returns>
		public virtual String getStateComponent( String id ) {
			FieldInfo store = (FieldInfo)stateful_components[id];
			return getDefaultState( store );
		}
		internal void _setStateComponent( String id, String val ) {
			this.Invoke( setStateComponentDelegate, new object[] { id, val } );
		}
		/// <summary>
		/// this method is used by the framework to query this application and its
		/// stateful components for their associated identities
		/// </summary>
		public virtual String[] getAllStateIds() {
			String[] ids = new String[this.stateful_components.Count];
			int count = 0;
			foreach( String id in this.stateful_components.Keys ) {
				ids[count] = id;
				count++;
			}
			return ids;
		}

		/// <summary>
		/// returns the command line used to launch this very application instance
		/// </summary>
		/// <returns></returns>
		public virtual String getCommand() {
			return System.Windows.Forms.Application.ExecutablePath;
		}
		/// <summary>
		/// Called just before the application shuts down. Override this method to do
		/// any last cleanup.
		/// </summary>
		public virtual void beforeClose() { }

		private void SOLMERENApplication_Disposed( object sender, EventArgs e ) {
			this._tRegistering.Abort();
		}
		private void InitializeComponent() {
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 292, 266 );
			this.Name = "SOLMERENApplication";

		}
		/// <summary>
		/// publishes a server event which is received by the host that created and launched this
		/// application and forwarded to the SOLMERENServer.
		/// </summary>
		/// <param name="component_id">the stateful component that was changed by this application</param>
		/// <param name="component_value">the state it was changed to</param>
		protected void publishServerEvent( String component_id, String component_value ) {
			// get the service id used by this application
			String service_id = ( ra != null ) ? ra.getServiceID() : null;
			if( areg != null ) {
				areg.publishServerEvent( service_id, component_id, component_value );
			}
		}

		protected void publishIntraActivityEvent( IntraActivityEvent iaevent ) {
			if( areg != null && !IsAlone ) {
				try {
					areg.publishIntraActivityEvent( iaevent.SenderId, iaevent.Type, iaevent.Value, iaevent.EndDestination );
				} catch( Exception ) {
				}
			}
		}
		/// <summary>
		/// returns a resource with the given name as a byte array
		/// </summary>
		/// <param name="resourceName">the name of the resource</param>
		/// <returns>the resource as a byte array</returns>

		public byte[] getResource( String resourceName ) {
			if( areg != null && !IsAlone ) {
				return areg.getResource( resourceName );
			} else {
				return null;
			}
		}
		protected void _WndProc( ref Message m ) {
			base.WndProc( ref m );
		}


		protected override void WndProc( ref Message m ) {
			try {
				// 273 WM_COMMAND
				if( m.Msg == Core.solmeren.utilities.Win32.WM.COMMAND ) {
					// start of a message
					if( m.WParam.ToInt32() == 8888 ) {
						sm_buffer = new char[m.LParam.ToInt32()];

						sm_in_progess = true;
						sm_counter = 0;
					} else {
						// and of a message
						if( sm_in_progess && m.WParam.ToInt32() >= 9999 && sm_counter >= sm_buffer.Length - 1 ) {
							string s;
							sm_in_progess = false;
							s = new string( sm_buffer );
							IntraActivityEvent evnt = IntraActivityEvent.ParseEvent( s );
							if( aa != null ) {
								if( evnt.SenderId != this.RemotingApplication.getServiceID() ) {
									aa( evnt );
								}
							}

						} else if( sm_in_progess ) {
							// process
							if( m.WParam.ToInt32() > 8888 ) {
								char c = (char)m.LParam.ToInt32();
								sm_buffer[sm_counter] = c;

								sm_counter++;
							}
						}
					}
				}
			} catch( Exception ) {
			} finally {
				base.WndProc( ref m );
			}
		}
	}
}
