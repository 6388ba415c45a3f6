// Stand-in for the Silverlight plug-in's System.Windows.Application: only Current.Host.Source,
// the address of the .xap package. Whoever plays the host creates it with that address.
namespace System.Windows
{
    public class Application
    {
        public Application(Uri source)
        {
            Host = new SilverlightHost { Source = source };
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; private set; }
    }

    public class SilverlightHost
    {
        public Uri Source { get; set; }
    }
}
