/*
 * One resource (such as a screenshot) of an ad hoc activity, shared with the peers as a distributed
 * object: the activity id, the resource id, the MIME type and the bytes. A resource made here is
 * announced to the peers, which then find it through AdHocCollaborationController.getAdHocResource.
 */
using DOLCLAN;

namespace Core.solmeren.activity.collaboration.adhoc
{
    public class AdHocResource : DistributedObject
    {
        public string _activity_id;
        public string activity_id
        {
            get { return _activity_id; }
            set
            {
                string old = _activity_id;
                _activity_id = value;
                _distribute_variable("activity_id", old, value, "accountable");
            }
        }

        public string _id;
        public string id
        {
            get { return _id; }
            set
            {
                string old = _id;
                _id = value;
                _distribute_variable("id", old, value, "accountable");
            }
        }

        public string _mime_type;
        public string mime_type
        {
            get { return _mime_type; }
            set
            {
                string old = _mime_type;
                _mime_type = value;
                _distribute_variable("mime_type", old, value, "accountable");
            }
        }

        public byte[] _data;
        public byte[] data
        {
            get { return _data; }
            set
            {
                byte[] old = _data;
                _data = value;
                _distribute_variable("data", old, value, "accountable");
            }
        }

        public AdHocResource(string activity_id, string resource_id, string mime_type, byte[] data)
        {
            this.activity_id = activity_id;
            this.id = resource_id;
            this.mime_type = mime_type;
            this.data = data;
            _initialize_ditributed_object();
        }

        public AdHocResource()
        {
            _initialize_ditributed_object();
        }
    }
}
