/*
 * Serves localized strings from the executing assembly's Global resources through one static
 * ResourceManager that is shared by every caller.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;


namespace Autodesk.Civil.TwelveDExport
{
  public sealed class Localizer
  {
    /// <summary>
    /// The private constructor blocks instances, so callers use only the static members.
    /// </summary>
    Localizer() { }

    public static ResourceManager Manager
    {
      get
      {
        return manager;
      }
    }

    static ResourceManager manager
      = new ResourceManager(
        "Autodesk.Civil.TwelveDExport.Resources.Global",
        Assembly.GetExecutingAssembly()
      );

    // convenience for getting a localized string

    public static String GetString(String name)
    {
      // Looks up by the current formatting culture, not the UI culture, and returns null for an
      // unknown name.
      return manager.GetString(name, CultureInfo.CurrentCulture);
    }
  }
}
