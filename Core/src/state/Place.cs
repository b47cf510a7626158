namespace Core.solmeren.state;

using System;
using System.Collections.Generic;

public class Place : DefaultLocation {

    protected List<Host> _hosts;
    public Place(String id, String name, String friendly_name)
        : base(id, name, friendly_name) {
        this._hosts = new List<Host>();
    }

    public void AddHost(Host h) {
        _hosts.Add(h);
    }

    public void RemoveHost(Host h) {
        _hosts.Remove(h);
    }
}
