/*
 * Represents one shared activity as a distributed object whose id, description, status, type,
 * creator and name are replicated to peers, and keeps a local ActivityState, the master, in step
 * with them. Each property setter records the old and new value and hands both to the distribution
 * layer. Changes reported through the state change event are copied onto the master field by
 * field, and a name change is also published to the activity controller. An activity made from an
 * existing state starts with that master. One made empty has no master until createMaster is
 * called, and until then change events are ignored.
 */
using Core.solmeren.state;
using Core.solmeren.activity.controller;

namespace Core.solmeren.activity.collaboration.adhoc {
    public class AdHocActivity : DOLCLAN.DistributedObject {

        /// <summary>
        /// Local state mirrored from the distributed fields. It is null for instances made by the
        /// parameterless constructor until createMaster runs.
        /// </summary>
        private ActivityState master;

        public string _id;
        public string id {
            get { return this._id; }
            set {
                object before = this._id;
                this._id = value;
                // Every shared setter follows this pattern: capture the old value, store the new
                // one, then distribute the change under the variable's name. That name must match
                // a case in the change handler, or the master will not follow the change.
                _distribute_variable("id", before, value, "accountable");
            }
        }
        public string _description;
        public string description {
            get { return this._description; }
            set {
                object before = _description;
                _description = value;
                _distribute_variable("description", before, value, "accountable");
            }
        }

        public string _status;
        public string status {
            get { return this._status; }
            set {
                object before = _status;
                _status = value;
                _distribute_variable("status", before, value, "accountable");
            }
        }

        public string _type;
        public string type {
            get { return this._type; }
            set {
                object before = _type;
                _type = value;
                _distribute_variable("type", before, value, "accountable");
            }
        }

        public string _creator;
        public string creator {
            get { return this._creator; }
            set {
                object before = _creator;
                _creator = value;
                _distribute_variable("creator", before, value, "accountable");
            }
        }

        public string _name;
        public string name {
            get { return this._name; }
            set {
                object before = _name;
                _name = value;
                _distribute_variable("name", before, value, "accountable");
            }
        }

        /// <summary>
        /// Copies the master's fields through the distributing setters before the handler is
        /// attached, so this handler cannot echo these initial assignments back into the master.
        /// Distribution is initialised last, once the handler is in place.
        /// </summary>
        public AdHocActivity(ActivityState master) {
            this.master = master;
            id = master.getActivityId();
            description = master.getDescription();
            status = master.getStatus();
            type = master.getActivityType();
            name = master.getName();
            creator = master.getCreator();
            stateChangeEvent += new StateChangeEventDelegate(AdHocActivity_stateChangeEvent);
            _initialize_ditributed_object();
        }

        public AdHocActivity() {
            stateChangeEvent += new StateChangeEventDelegate(AdHocActivity_stateChangeEvent);
            _initialize_ditributed_object();
        }

        public ActivityState getMaster() {
            return master;
        }

        /// <summary>
        /// Builds a master from the current replicated field values. An empty instance needs this
        /// before change events have any effect on it.
        /// </summary>
        internal void createMaster() {
            master = new ActivityState(this);
        }

        /// <summary>
        /// Variable names that match no case fall through to the default and change nothing.
        /// </summary>
        void AdHocActivity_stateChangeEvent(object sender, string variableName) {
            if (master == null)
                return;

            switch (variableName) {
                case "id":
                    master.overrideActivityId(id);
                    break;
                case "description":
                    master.setDescription(description);
                    break;
                case "status":
                    master.setStatus(status);
                    break;
                case "type":
                    master.setActivityType(type);
                    break;
                case "name":
                    var oldName = master.getName();
                    master.setName(name);
                    // Raised after the master's name has been set, so listeners get the event once
                    // the local state already carries the new name.
                    ActivityController.getInstance().publishActivityEvent(this, new ActivityEventArgs(ActivityEventArgs.MetaComponent.Name, oldName, name));
                    break;
                case "creator":
                    // Creator is assigned to the master's field directly, not through a setter
                    // method.
                    master.creator = creator;
                    break;
                default:
                    break;
            }
        }
    }
}
