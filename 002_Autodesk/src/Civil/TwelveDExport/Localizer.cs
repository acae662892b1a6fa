using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Collections;              // for ArrayList
using Autodesk.Civil.DatabaseServices;

using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.GraphicsInterface;
using WinForms = System.Windows.Forms;
using WinDraw = System.Drawing;


namespace Autodesk.Civil.TwelveDExport
{
  public sealed class Localizer
  {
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
      return manager.GetString(name, CultureInfo.CurrentCulture);
    }
  }
}
