using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Core.solmeren.utilities
{
    /// <summary>
    /// A file type bound to a program: the extension's key names the ProgId, whose key holds the
    /// description, the icon and a shell command for each verb. Written to the current user's
    /// classes, which needs no administrator rights.
    /// </summary>
    public class FileAssociation
    {
        public string Extension;
        public string MimeType;
        public string Icon;
        public string Description;
        public string ProgId;
        public Dictionary<string, string> Verbs;

        public void Register()
        {
            using (RegistryKey ext = RegistryUtil.Classes.CreateSubKey("." + Extension))
            {
                ext.SetValue("", ProgId);
                ext.SetValue("Content Type", MimeType);
            }
            using (RegistryKey prog = RegistryUtil.Classes.CreateSubKey(ProgId))
            {
                prog.SetValue("", Description);
                using (RegistryKey icon = prog.CreateSubKey("DefaultIcon"))
                    icon.SetValue("", Icon);
                foreach (KeyValuePair<string, string> verb in Verbs)
                    using (RegistryKey command = prog.CreateSubKey("shell\\" + verb.Key + "\\command"))
                        command.SetValue("", verb.Value);
            }
        }
    }
}
