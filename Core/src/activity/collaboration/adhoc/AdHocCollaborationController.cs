/*
 * Keeps this client's view of the ad hoc (peer-to-peer) network: the activities, service and
 * component states, resources and peers shared over DOLCLAN, whether made here or by a peer. It
 * announces this machine as a Peer (at the activity controller's address when there is one). An object that a peer made arrives without a local master: the
 * controller builds it (createMaster), gives a peer's activity the AdHocProxyStorage, and joins
 * component states to their service and service states to their activity. There is one controller
 * a process (getInstance).
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using DOLCLAN;
using Core.solmeren.state;
using Core.solmeren.activity.controller;

namespace Core.solmeren.activity.collaboration.adhoc
{
    public class AdHocCollaborationController
    {
        /// <summary>
        /// Guards only the creation of the single instance; the five lists below are guarded by
        /// lock(this), which the getters and both DistributedObject handlers share.
        /// </summary>
        private static readonly object sync = new object();
        private static AdHocCollaborationController instance;

        /// <summary>
        /// Each list keeps every object of its kind that objectCreated has received, made here or
        /// by a peer, until objectDeleted removes it; lookups scan these lists in order, so for a
        /// duplicate id the earliest entry wins.
        /// </summary>
        private readonly List<AdHocActivity> activities = new List<AdHocActivity>();
        private readonly List<AdHocServiceState> services = new List<AdHocServiceState>();
        private readonly List<AdHocComponentState> components = new List<AdHocComponentState>();
        private readonly List<AdHocResource> resources = new List<AdHocResource>();
        private readonly List<Peer> peers = new List<Peer>();
        private Peer me;

        /// <summary>
        /// The constructor subscribes to the static DistributedObject events, and only getInstance
        /// calls it, inside the lock and only while instance is null, so the handlers are
        /// registered once per process.
        /// </summary>
        private AdHocCollaborationController()
        {
            DistributedObject.objectCreatedEvent += new DistributedObject.DistributedObjectEventDelegate(objectCreated);
            DistributedObject.objectDeletedEvent += new DistributedObject.DistributedObjectEventDelegate(objectDeleted);
        }

        public static AdHocCollaborationController getInstance()
        {
            lock (sync)
            {
                if (instance == null)
                {
                    instance = new AdHocCollaborationController();
                    ActivityController ac = ActivityController.getInstance();
                    // ActivityController.getInstance returns null until an ActivityController has
                    // been constructed, so a controller created before that announces this machine
                    // at the loopback address.
                    instance.me = new Peer(ac != null ? ac.IPAddress : IPAddress.Loopback.ToString());
                    instance.me.id = Environment.UserName;
                    instance.me.username = Environment.UserName;
                    instance.me.location = Environment.MachineName;
                }
                return instance;
            }
        }

        /// <summary>
        /// Throws when no ad hoc activity has that id.
        /// </summary>
        public AdHocActivity getAdHocActivity(string activity_id)
        {
            // This is the same lock that the event handlers take, so the scan cannot run while a
            // DOLCLAN event adds or removes an entry.
            lock (this)
            {
                foreach (AdHocActivity a in activities)
                    if (a.id == activity_id)
                        return a;
            }
            throw new KeyNotFoundException("No ad hoc activity " + activity_id);
        }

        public ActivityProxy getAdHocActivityProxy(string activity_id)
        {
            // Unlike getAllAdHocActivityProxy, this does not skip an activity whose master is
            // null.
            return new ActivityProxy(getAdHocActivity(activity_id).getMaster());
        }

        public AdHocActivity[] getAllAdHocActivity()
        {
            // Returns a copy, so callers can iterate it without holding the lock while events
            // change the list.
            lock (this)
                return activities.ToArray();
        }

        public ActivityProxy[] getAllAdHocActivityProxy()
        {
            List<ActivityProxy> proxies = new List<ActivityProxy>();
            // Iterates the snapshot, so no lock is held while the proxies are built; activities
            // with no master are left out.
            foreach (AdHocActivity a in getAllAdHocActivity())
                if (a.getMaster() != null)
                    proxies.Add(new ActivityProxy(a.getMaster()));
            return proxies.ToArray();
        }

        internal Peer[] getAllPeers()
        {
            lock (this)
                return peers.ToArray();
        }

        internal Peer getMe()
        {
            return me;
        }

        /// <summary>
        /// Throws when the activity has no resource with that id.
        /// </summary>
        public AdHocResource getAdHocResource(string activity_id, string resource_id)
        {
            lock (this)
            {
                // Both ids must match, so one resource id used under two activities gives two
                // separate entries.
                foreach (AdHocResource r in resources)
                    if (r.activity_id == activity_id && r.id == resource_id)
                        return r;
            }
            throw new KeyNotFoundException("No ad hoc resource " + resource_id + " in " + activity_id);
        }

        private void objectCreated(DistributedObject obj)
        {
            lock (this)
            {
                // Objects may arrive in any order, and each branch links the new object only to
                // counterparts already recorded. Whichever object arrives second therefore makes
                // the link: a component that arrives before its service is stored, and the service
                // branch joins it later.
                if (obj is AdHocActivity)
                {
                    AdHocActivity a = (AdHocActivity)obj;
                    activities.Add(a);
                    // An object that already has a master is only recorded and is not linked here.
                    if (a.getMaster() == null)
                    {
                        a.createMaster();
                        // The storage is set before any known service states are attached to the
                        // new master.
                        a.getMaster().Storage = new AdHocProxyStorage();
                        foreach (AdHocServiceState s in services)
                            if (s.activity_id == a.id)
                                a.getMaster().setServiceState(s.getMaster());
                    }
                }
                else if (obj is AdHocServiceState)
                {
                    AdHocServiceState s = (AdHocServiceState)obj;
                    services.Add(s);
                    if (s.getMaster() == null)
                    {
                        s.createMaster();
                        foreach (AdHocComponentState c in components)
                            if (c.activity_id == s.activity_id && c.service_id == s.id)
                                join(s, c);
                        // An activity without a master is skipped; the activity branch attaches
                        // this service state when that activity arrives without one.
                        foreach (AdHocActivity a in activities)
                            if (a.id == s.activity_id && a.getMaster() != null)
                                a.getMaster().setServiceState(s.getMaster());
                    }
                }
                else if (obj is AdHocComponentState)
                {
                    AdHocComponentState c = (AdHocComponentState)obj;
                    components.Add(c);
                    if (c.getMaster() == null)
                    {
                        c.createMaster();
                        foreach (AdHocServiceState s in services)
                            if (c.activity_id == s.activity_id && c.service_id == s.id)
                                join(s, c);
                    }
                }
                else if (obj is AdHocResource)
                    resources.Add((AdHocResource)obj);
                else if (obj is Peer)
                    peers.Add((Peer)obj);
            }
        }

        /// <summary>
        /// Adds a component state to its service unless the service already has one with its id.
        /// </summary>
        private static void join(AdHocServiceState s, AdHocComponentState c)
        {
            // A component state met from both the service branch and the component branch would
            // otherwise be added twice; for the same id, the first one added stays.
            foreach (ComponentState existing in s.getMaster().getComponentStates())
                if (existing.id == c.id)
                    return;
            s.getMaster().addComponentState(c.getMaster());
        }

        private void objectDeleted(DistributedObject obj)
        {
            lock (this)
            {
                // For the four kinds that do not match, obj as X is null, and List.Remove(null)
                // finds nothing because objectCreated never adds null, so only the list of the
                // object's own kind changes.
                activities.Remove(obj as AdHocActivity);
                services.Remove(obj as AdHocServiceState);
                components.Remove(obj as AdHocComponentState);
                resources.Remove(obj as AdHocResource);
                peers.Remove(obj as Peer);
            }
        }
    }
}
