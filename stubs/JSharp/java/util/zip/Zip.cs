// Stand-in for J#'s java.util.zip (vjslib): ZipEntry, ZipInputStream and ZipOutputStream as Core's
// Zipper uses them, handing the work on to SharpZipLib.
namespace java.util.zip
{
    using java.io;
    using SharpZip = ICSharpCode.SharpZipLib.Zip;

    public class ZipEntry
    {
        private string name;

        public ZipEntry(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }

        public bool isDirectory()
        {
            return name.EndsWith("/");
        }
    }

    public class ZipInputStream : InputStream
    {
        public ZipInputStream(InputStream input)
        {
            stream = new SharpZip.ZipInputStream(input.stream);
        }

        /// <summary>The next entry, positioned at the start of its data; null after the last.</summary>
        public ZipEntry getNextEntry()
        {
            SharpZip.ZipEntry entry = ((SharpZip.ZipInputStream)stream).GetNextEntry();
            return entry == null ? null : new ZipEntry(entry.Name);
        }
    }

    public class ZipOutputStream : OutputStream
    {
        public ZipOutputStream(OutputStream output)
        {
            stream = new SharpZip.ZipOutputStream(output.stream);
        }

        public void putNextEntry(ZipEntry entry)
        {
            ((SharpZip.ZipOutputStream)stream).PutNextEntry(new SharpZip.ZipEntry(entry.getName()));
        }

        public void closeEntry()
        {
            ((SharpZip.ZipOutputStream)stream).CloseEntry();
        }
    }
}
