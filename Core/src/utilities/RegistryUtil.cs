using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Core.solmeren.utilities
{
    /// <summary>
    /// Registers file types and URL protocols for the current user.
    /// </summary>
    public static class RegistryUtil
    {
        internal static RegistryKey Classes
        {
            get { return Registry.CurrentUser.CreateSubKey("Software\\Classes"); }
        }

        public static FileAssociation RegisterFileAssociation(string extension, string mime_type, string icon, string description, string prog_id, Dictionary<string, string> verbs)
        {
            FileAssociation fa = new FileAssociation();
            fa.Extension = extension;
            fa.MimeType = mime_type;
            fa.Icon = icon;
            fa.Description = description;
            fa.ProgId = prog_id;
            fa.Verbs = verbs;
            fa.Register();
            return fa;
        }

        /// <summary>
        /// Links such as abcp:42 start the command, with the link in place of %1.
        /// </summary>
        public static void RegisterProtocolHandler(string protocol, string executable, string command)
        {
            using (RegistryKey key = Classes.CreateSubKey(protocol))
            {
                key.SetValue("", "URL:" + protocol + " Protocol");
                key.SetValue("URL Protocol", "");
                using (RegistryKey icon = key.CreateSubKey("DefaultIcon"))
                    icon.SetValue("", executable);
                using (RegistryKey open = key.CreateSubKey("shell\\open\\command"))
                    open.SetValue("", command);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the protocol is not registered.
        /// </summary>
        public static void UnRegisterProtocolHandler(string protocol)
        {
            Classes.DeleteSubKeyTree(protocol);
        }
    }
}
