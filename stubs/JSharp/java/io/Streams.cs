// Stand-in for J#'s java.io (vjslib): the byte streams and file streams that Core's Zipper uses,
// over System.IO. Bytes are J#'s sbyte[]; read returns -1 at the end, as in Java.
namespace java.io
{
    public abstract class InputStream
    {
        internal System.IO.Stream stream;

        public virtual int read(sbyte[] b)
        {
            byte[] bytes = new byte[b.Length];
            int n = stream.Read(bytes, 0, bytes.Length);
            System.Buffer.BlockCopy(bytes, 0, b, 0, n);
            return n == 0 && b.Length > 0 ? -1 : n;
        }

        public virtual void close()
        {
            stream.Close();
        }
    }

    public abstract class OutputStream
    {
        internal System.IO.Stream stream;

        public virtual void write(sbyte[] b, int off, int len)
        {
            byte[] bytes = new byte[len];
            System.Buffer.BlockCopy(b, off, bytes, 0, len);
            stream.Write(bytes, 0, len);
        }

        public virtual void close()
        {
            stream.Close();
        }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string name)
        {
            stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name)
        {
            stream = new System.IO.FileStream(name, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        }
    }
}
