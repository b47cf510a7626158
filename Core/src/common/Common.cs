/*
 * The shared user and context types of DK.Pervasive.SOLMEREN.Common: a user (IUser, implemented by
 * state.User) carries a context (IContext); DefaultContext keeps named lists of context items and
 * named properties; a ContextItem holds the named values of one item, such as one login's host and
 * time.
 */
using System;
using System.Collections.Generic;

namespace DK.Pervasive.SOLMEREN.Common
{
    public interface IUser
    {
        string Id { get; }
        string Name { get; }
        IContext Context { get; set; }
    }

    public interface IContext
    {
        void SetProperty(string name, string value);
    }

    public class DefaultContext : IContext
    {
        private readonly Dictionary<string, List<ContextItem<string>>> lists = new Dictionary<string, List<ContextItem<string>>>();
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public void SetList(string name, List<ContextItem<string>> list)
        {
            lists[name] = list;
        }

        /// <summary>
        /// An unknown name gives an empty list, which is kept under that name.
        /// </summary>
        public List<ContextItem<string>> GetList(string name)
        {
            List<ContextItem<string>> list;
            if (!lists.TryGetValue(name, out list))
                lists[name] = list = new List<ContextItem<string>>();
            return list;
        }

        public void SetProperty(string name, string value)
        {
            properties[name] = value;
        }
    }

    public class ContextItem<T>
    {
        private readonly Dictionary<string, T> values = new Dictionary<string, T>();

        public void Set(string key, T value)
        {
            values[key] = value;
        }

        /// <summary>
        /// An unknown key gives the default value (null for strings).
        /// </summary>
        public T Get(string key)
        {
            T value;
            values.TryGetValue(key, out value);
            return value;
        }
    }
}

namespace DK.Pervasive.SOLMEREN.Common.Applications
{
    // Imported by state/User.cs; none of its types is used in Core.
}
