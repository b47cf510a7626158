/*
 * A kind of service that the application factory knows: its name, the window class of the
 * windows it is responsible for, an identifier, and the application class that represents it.
 * It makes instances of that class from a window handle or from a service state.
 */
using System;
using System.Reflection;
using Core.solmeren.state.application;

namespace Core.solmeren.state.manager {
    public class ServiceType {
        private string name;
        private string windowClass;
        private string id;
        private Type type;

        public ServiceType(string name, string windowClass, string id, Type type) {
            this.name = name;
            this.windowClass = windowClass;
            this.id = id;
            this.type = type;
        }

        public Type Type { get { return type; } }

        public bool responsibleForClass(string classname) {
            return windowClass == classname;
        }

        public LocalApplication getApplicationInstance(int hwnd) {
            return create(hwnd);
        }

        public LocalApplication getApplicationInstance(ServiceState state) {
            return create(state);
        }

        private LocalApplication create(object argument) {
            try {
                return (LocalApplication)Activator.CreateInstance(type, new object[] { argument });
            } catch (TargetInvocationException e) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public override string ToString() {
            return name;
        }
    }
}
