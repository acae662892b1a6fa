/*
 * Looks up localized strings by name in the assembly's embedded Global resources, through one
 * static ResourceManager that both Manager and GetString share.
 */
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Autodesk.CVE.Data.TwelveD
{
    public sealed class Localizer
    {
        private static readonly ResourceManager _manager = new ResourceManager( "Autodesk.CVE.Data.TwelveD.Resources.Global", Assembly.GetExecutingAssembly() );

        public static ResourceManager Manager { get { return _manager; } }

        private Localizer() { }

        public static string GetString( string name )
        {
            // Resolves against the current formatting culture, falling back to neutral resources;
            // an unknown name yields null.
            return _manager.GetString( name, CultureInfo.CurrentCulture );
        }
    } // public class
} // namespace
