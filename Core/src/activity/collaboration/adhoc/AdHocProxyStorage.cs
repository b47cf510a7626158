/*
 * Serves the storage interface for ad hoc activities by forwarding each call to the shared
 * AdHocCollaborationController instance, so nothing is stored here. Reads convert controller
 * objects into the storage types: an ad hoc activity becomes its master ActivityState, a peer
 * becomes a User, and a resource yields its bytes. Most lookups catch every exception and return
 * null, so callers see a missing activity, a missing resource or a controller failure as null
 * rather than as an error. Creation and several participant and user operations throw instead, and
 * invitations, user updates and activity posts do nothing.
 */
using System;
using System.Collections.Generic;
using Core.solmeren.communication;
using Core.solmeren.state;

namespace Core.solmeren.activity.collaboration.adhoc {
    class AdHocProxyStorage : IStorage {
        public ActivityState CreateActivity(User user) {
            throw new Exception("AdHocProxyStorage.CreateActivity() - Should not be used");
        }
        /// <summary>
        /// Any failure, such as an unknown id, is swallowed, so deleting a missing activity
        /// silently does nothing.
        /// </summary>
        public void DeleteActivity(string activity_id) {
            try {
                AdHocCollaborationController.getInstance().getAdHocActivity(activity_id).delete();
            } catch (Exception) {
            }
        }
        public void DeleteParticipant(string activity_id, string user_id) {
            throw new Exception("The method or operation is not implemented.");
        }
        public void DeleteResource(string activity_id, string resource_id) {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Any lookup failure is rethrown as a new exception that names the id. The returned master
        /// can still be null for an activity that was built without one.
        /// </summary>
        public ActivityState GetActivity(string activity_id) {
            try {
                ActivityState activity = AdHocCollaborationController.getInstance().getAdHocActivity(activity_id).getMaster();
                return activity;
            } catch (Exception) {
                throw new Exception("AdHocProxyStorage.GetActivity(): Activity not found :" + activity_id);
            }
        }
        /// <summary>
        /// Returns null when the controller cannot supply a proxy for the id.
        /// </summary>
        public ActivityProxy GetActivityProxy(string activity_id) {
            try {
                return AdHocCollaborationController.getInstance().getAdHocActivityProxy(activity_id);
            } catch (Exception) {
            }
            return null;
        }
        /// <summary>
        /// Builds an array parallel to the controller's list, with one master state per ad hoc
        /// activity. An entry is null where that activity has no master yet, and the whole result
        /// is null if the controller call fails.
        /// </summary>
        public ActivityState[] GetAllActivities(User user) {
            try {
                AdHocActivity[] act = AdHocCollaborationController.getInstance().getAllAdHocActivity();
                ActivityState[] activities = new ActivityState[act.Length];
                int i = 0;
                foreach (AdHocActivity activity in act) {
                    activities[i] = activity.getMaster();
                    i++;
                }
                return activities;
            } catch (Exception) {
            }
            return null;
        }
        public ActivityProxy[] GetAllActivityProxies(User user, ILocation location) {
            try {
                return AdHocCollaborationController.getInstance().getAllAdHocActivityProxy();
            } catch (Exception) {
            }
            return null;
        }
        /// <summary>
        /// Unlike the other reads this method has no catch, so a controller failure reaches the
        /// caller. Each peer's id, username and location become a User.
        /// </summary>
        public User[] GetAllUsers() {
            Peer[] peers = AdHocCollaborationController.getInstance().getAllPeers();
            User[] users = new User[peers.Length];
            int i = 0;
            foreach (Peer peer in peers) {
                users[i] = new User(peer.id, peer.username, peer.location, true);
                i++;
            }
            return users;
        }
        public ActivityState GetLastActivity(User user) {
            throw new Exception("The method or operation is not implemented.");
        }
        public byte[] GetResource(string activity_id, string resource_id) {
            try {
                return AdHocCollaborationController.getInstance().getAdHocResource(activity_id, resource_id).data;
            } catch (Exception) {
            }
            return null;
        }
        public User GetUser(string user_id) {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Participants are known only by name, so each User gets the fixed id "unknown". Null is
        /// returned if the activity or its master is missing.
        /// </summary>
        public List<User> GetUsers(string activity_id) {
            try {
                List<User> users = new List<User>();
                foreach (string username in AdHocCollaborationController.getInstance().getAdHocActivity(activity_id).getMaster().getParticipants()) {
                    users.Add(new User("unknown", username));
                }
                return users;
            } catch (Exception) {
            }
            return null;
        }
        public void InviteParticipant(string activity_id, Participant p) {
        }
        public void UpdateUser(User user) {
        }
        public void PostActivity(ActivityState state) {
        }
        /// <summary>
        /// Updates the MIME type and bytes of the resource that the controller already holds for
        /// this activity and resource id.
        /// </summary>
        public void PostResource(string activity_id, string resource_id, string mime_type, byte[] resource_data) {
            try {
                AdHocResource res = AdHocCollaborationController.getInstance().getAdHocResource(activity_id, resource_id);
                res.mime_type = mime_type;
                res.data = resource_data;
            } catch (Exception) {
                AdHocResource res = new AdHocResource(activity_id, resource_id, mime_type, resource_data);
            }
        }
        public void PostBookmark(ActivityState state, string service_id, string bookmark_id) {
            throw new Exception("The method or operation is not implemented. Robin, implement me.");
        }
    }
}
