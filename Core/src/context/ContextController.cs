using System;
using Core.solmeren.communication.context;
using Core.solmeren.state;
using Properties = Core.Properties.Settings;
using Core.solmeren.communication;
using System.Collections.Generic;
namespace Core.solmeren.context
{
	/// <summary>
	/// Interface for SOLMEREN to perform calls to context. 
	/// The aims is to create Enterprise Context Service :)  
	/// </summary>
	public class ContextController
	{
		
		public ContextController()
		{
            _provider = new JCAFProxy(Properties.Settings.Default.SCAP_Host, Properties.Settings.Default.SCAP_Port, "ContextController");
            _provider.ContextChanged += new ContextService.ContextEventHandler(provider_ContextChanged);
        }


        public delegate void ContextEventHandler(IContextEvent e, IContextEntity entity);
        private ContextEventHandler calendarEventHandler;
        public event ContextEventHandler CalendarEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                lock (this)
                {
                    this.calendarEventHandler += value;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                lock (this)
                {
                    this.calendarEventHandler -= value;
                }
            }
        }

        private ContextEventHandler locationEventHandler;
        public event ContextEventHandler LocationEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                lock (this)
                {
                    this.locationEventHandler += value;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                lock (this)
                {
                    this.locationEventHandler -= value;
                }
            }
        }

        public IEnumerable<User> GetUsersAtLocation(string location)
        { 
            return new User[0]; 
        }

		private ISimpleContextAwarenessProvider _provider;
		public ISimpleContextAwarenessProvider Provider
		{
			get
			{
				return _provider; 
			}
		}

        private void provider_ContextChanged(string event_name, string event_value)
        {
            ContextEventHandler handler = event_name == "calendar" ? calendarEventHandler : event_name == "location" ? locationEventHandler : null;
            if (handler != null)
                handler(new ContextEvent(event_name), ContextEntity.Parse(event_value));
        }
    }
}
