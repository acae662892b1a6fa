/*
 * Looks up localized text by resource name through one ResourceManager, which is created once and
 * shared by all callers.
 */
namespace Autodesk.CVE.Data.TwelveDExport
{
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    public sealed class Localizer
    {
        private Localizer()
        {
        }

        public static string GetString( string name )
        {
            // Uses CurrentCulture rather than CurrentUICulture for the lookup.
            return _manager.GetString( name, System.Globalization.CultureInfo.CurrentCulture );
        }

        /// <summary>Returns the cached ResourceManager instance used by this class.</summary>
        public static global::System.Resources.ResourceManager Manager
        {
            get
            {
                return _manager;
            }
        }

        /// <summary>
        /// Reads the same resource base name as the generated Global class, from the assembly that
        /// contains this code.
        /// </summary>
        private static readonly System.Resources.ResourceManager _manager = new ResourceManager( "Autodesk.CALNORO.Data.TwelveDExport.Resources.Global",   Assembly.GetExecutingAssembly() );
    }
}
