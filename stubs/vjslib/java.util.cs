// Stand-in for the java.util part of the J# runtime library (vjslib): the Enumeration that
// java.util.zip.ZipFile.entries() hands back.
namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
