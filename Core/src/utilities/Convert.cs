using System;
using System.IO;

namespace Core.solmeren.utilities
{
    public static class Convert
    {
        /// <summary>
        /// Turns an activity id into a name that can stand in a file name of the local cache:
        /// characters that a file name can't hold become '_'. A null id gives "".
        /// </summary>
        public static string ActivityIDtoRepositoryID(string activity_id)
        {
            if (activity_id == null)
                return "";
            char[] chars = activity_id.ToCharArray();
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
                if (Array.IndexOf(invalid, chars[i]) >= 0 || chars[i] == ':' || chars[i] == '\\' || chars[i] == '/')
                    chars[i] = '_';
            return new string(chars);
        }
    }
}
