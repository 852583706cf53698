// Stand-in for the Microsoft.AspNet.Web.Optimization package, which can't be had here: it keeps each bundle's virtual path and files.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public string Path { get; private set; }
        public List<string> Files { get; private set; }

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Files = new List<string>();
        }

        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle> { }

    public static class BundleTable
    {
        public static BundleCollection Bundles = new BundleCollection();
    }
}
