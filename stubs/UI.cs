// Stand-in of the host SDK (Soneta.Business.UI), not the real one: only the members that the add-on,
// the example host and the tests call. The report renderer is the host's and is not rebuilt.

namespace Soneta.Business.UI
{
    public class MessageBoxInformation
    {
        public MessageBoxInformation(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }

        public string Caption { get; }
        public string Text { get; }
    }

    public class NamedStream
    {
        readonly byte[] data;

        public NamedStream(string fileName, byte[] data)
        {
            FileName = fileName;
            this.data = data;
        }

        public string FileName { get; }

        public byte[] GetData() => data;
    }

    /// <summary>A report to print: it only holds the template and the context it is given.</summary>
    public class ReportResult
    {
        public string TemplateFileName { get; set; }
        public Context Context { get; set; }
    }
}
