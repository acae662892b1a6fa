using System;
using System.Text;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;  
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using BelretecDb = Autodesk.BELRETEC.Interop.Land.BelretecDatabase;
using BelretecDoc = Autodesk.BELRETEC.Interop.UiLand.BelretecDocument;
using AcadApp = Autodesk.AutoCAD.Interop.AcadApplication;
using AcadDocument = Autodesk.AutoCAD.Interop.AcadDocument;
using BelretecApp = Autodesk.BELRETEC.Interop.UiLand.BelretecApplication;
using BelretecRoadwayApp = Autodesk.BELRETEC.Interop.UiRoadway.BelretecRoadwayApplication;
using BelretecSurveyApp = Autodesk.BELRETEC.Interop.UiSurvey.BelretecSurveyApplication;
using BelretecPipeApp = Autodesk.BELRETEC.Interop.UiPipe.BelretecPipeApplication;
using Exception = System.Exception;

using Autodesk.CVE.Data.TwelveD;

namespace Autodesk.Civil.TwelveD
{
  public partial class ImportForm : System.Windows.Forms.Form
  {
  }
  public class Commands
  {
    // As macro call
    [CommandMethod("Macro12dImport")]
    public static void Macro12dImport() { RunCommand("12dImport"); }

    [CommandMethod("12dImport")]
    public static void TwelveDImport()
    {
      Editor editor = Application.DocumentManager.MdiActiveDocument.Editor; 

      bool ok = Gio.Initialize(); // Global object initialization
      if (ok == false)
      {
        editor.WriteMessage(Localizer.GetString("ErrFailedToInitializeGlobals") + "\n");
        return;
      }

      ImportForm dialog = new ImportForm();
      Application.ShowModalDialog(dialog);
      dialog.Dispose();

      // After the command is done, you can analyze the memory consumption of the process
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    // Shows the active entity's xrecord info
    [CommandMethod("12dShowXRecord")]  
    public static void TwelveDShowXRecord() // This method can have any name
    {
      Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;

      bool ok = Gio.Initialize(); // Global object initialization
      if (ok == false)
      {
        editor.WriteMessage(Localizer.GetString("ErrFailedToInitializeGlobals") + "\n");
        return;
      }

      Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();
      try
      {
          ObjectId id = editor.GetEntity(Localizer.GetString("AskSelectXRecordEntity")+"\n").ObjectId;
          if (id == ObjectId.Null) return;

          ObjectId idRecord = ((Entity)trans.GetObject(id, OpenMode.ForRead)).ExtensionDictionary;
          DBDictionary xrecordDict = (DBDictionary)trans.GetObject(idRecord,OpenMode.ForRead);
          Xrecord xrecord = (Xrecord)trans.GetObject(xrecordDict.GetAt("12D1"),OpenMode.ForRead);

          editor.WriteMessage(Localizer.GetString("XRecordItems") + "\n");
          foreach (TypedValue t in xrecord.Data)
          {
              editor.WriteMessage(string.Format(Localizer.GetString("XRecordItem"), t.TypeCode, t.Value) + "\n");
          }
      }
      catch (System.Exception ex)
      {
          editor.WriteMessage(ex.Message + "\n");
      }
      finally
      {
          trans.Dispose();
      }
    }

    // Runs the specified command
    private static void RunCommand(string commandString)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      if (!string.IsNullOrEmpty(doc.CommandInProgress))
      {
          AcadDocument acadDoc = (AcadDocument)doc.GetAcadDocument();
          acadDoc.SendCommand("\x03\x03"); // Cancel any outstanding commands
      }
      doc.SendStringToExecute(commandString + "\n", true, false, true); // Run command
    }
  }

  public static class Gio
  {
    internal static ImportOptions OptionsImport; 
    
    internal static string SourceDataFileName;  
    internal static string SelectedFileName;    
    internal static string SelectedFilePath = @"C:\";   
    internal static string SelectedFileType;    
    internal static System.Text.Encoding FileEncoding = System.Text.Encoding.ASCII; 

    internal static Editor ActiveEditor;
    internal static AcadApp AppAcad; 
    internal static BelretecApp AppLand; 
    internal static Autodesk.BELRETEC.Interop.UiRoadway.BelretecRoadwayApplication AppRoad; 
    internal static Autodesk.BELRETEC.Interop.UiSurvey.BelretecSurveyApplication AppSurvey; 
    internal static Autodesk.BELRETEC.Interop.UiPipe.BelretecPipeApplication AppPipe; 

    internal static BelretecDb BelretecDb { get { return AppLand.ActiveDocument.Database as BelretecDb; } }
    internal static BelretecDoc BelretecDoc { get { return AppLand.ActiveDocument as BelretecDoc; } }
    
    internal static AcadDocument AcadDoc { get { return AppLand.ActiveDocument; } }

    internal static Autodesk.BELRETEC.Interop.Roadway.BelretecRoadwayDatabase RoadwayDb { get { return AppRoad.ActiveDocument.Database as Autodesk.BELRETEC.Interop.Roadway.BelretecRoadwayDatabase; } }
    internal static Autodesk.BELRETEC.Interop.UiRoadway.BelretecRoadwayDocument RoadwayDoc { get { return AppRoad.ActiveDocument as Autodesk.BELRETEC.Interop.UiRoadway.BelretecRoadwayDocument; } }

    internal static Autodesk.BELRETEC.Interop.Survey.BelretecSurveyDatabase SurveyDb { get { return AppSurvey.ActiveDocument.Database as Autodesk.BELRETEC.Interop.Survey.BelretecSurveyDatabase; } }
    internal static Autodesk.BELRETEC.Interop.UiSurvey.BelretecSurveyDocument SurveyDoc { get { return AppSurvey.ActiveDocument as Autodesk.BELRETEC.Interop.UiSurvey.BelretecSurveyDocument; } }

    internal static Autodesk.BELRETEC.Interop.UiPipe.BelretecPipeDocument PipeDoc { get { return AppPipe.ActiveDocument as Autodesk.BELRETEC.Interop.UiPipe.BelretecPipeDocument; } }
   
    internal static bool Initialize()
    {
      SelectedFileType = ".12da";
      try
      {
        ActiveEditor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor; 
        if (ActiveEditor == null) return false;

        AppAcad = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication as AcadApp;
        if (AppAcad == null) 
        {
          ActiveEditor.WriteMessage(Localizer.GetString("ErrFailedToInitializeAcadApplication") + "\n");
          return false;
        }

        AppLand = AppAcad.GetInterfaceObject("BelretecXUiLand.BelretecApplication.13.9") as BelretecApp;
        if (AppLand == null) 
        {
          ActiveEditor.WriteMessage(Localizer.GetString("ErrFailedToInitializeBelretecXUiLandBelretecApplication") + "\n");
          return false;
        }
        AppRoad = AppAcad.GetInterfaceObject("BelretecXUiRoadway.BelretecRoadwayApplication.13.9") as Autodesk.BELRETEC.Interop.UiRoadway.BelretecRoadwayApplication;
        if (AppRoad == null) 
        {
          ActiveEditor.WriteMessage(Localizer.GetString("ErrFailedToInitializeBelretecXUiRoadwayApplication") + "\n");
          return false;
        }
        AppSurvey = AppAcad.GetInterfaceObject("BelretecXUiSurvey.BelretecSurveyApplication.13.9") as Autodesk.BELRETEC.Interop.UiSurvey.BelretecSurveyApplication;
        if (AppSurvey == null) 
        {
          ActiveEditor.WriteMessage(Localizer.GetString("ErrFailedToInitializeBelretecXUiSurveyBelretecSurveyApplication") + "\n");
          return false;
        }
        AppPipe = AppAcad.GetInterfaceObject("BelretecXUiPipe.BelretecPipeApplication.13.9") as Autodesk.BELRETEC.Interop.UiPipe.BelretecPipeApplication;
        if (AppPipe == null) 
        {
          ActiveEditor.WriteMessage(Localizer.GetString("ErrFailedToInitializeBelretecXUiPipeBelretecPipeApplication") + "\n");
          return false;
        }
      }
      catch 
      {
        return false;
      }

      return true;
    }
  }
  public class Initialization : IExtensionApplication
  {
    public void Initialize()
    {
    }
    public void Terminate()
    {
    }      
  }
  // ElementNamer provides unique string names for CVE string elements 
  // type of format: [name]AAAA where A is a value from 0-9 followed by A-Z
  // (e.g. 0000, ..., 0009, 000A, ..., 000Z, 0010, ... 0019, 001A, ... )
  internal class ElementNamer
  {
    private readonly int[] _valueSlots;
    private readonly string _baseName;
    private readonly int _numSlots;

    public string BaseName
    {
      get { return _baseName; }
    }
    public int NumSlots
    {
      get { return _numSlots; }
    }
    // Get for the name currently generated
    public string Name
    {
      get
      {
        StringBuilder s = new StringBuilder(_baseName);
        for (int i = 0; i < _numSlots; i++)
        {
          s.Append(Convert.ToChar(_valueSlots[i]));
        }
        return s.ToString();
      }
    }
    // Get for the next name to generate (increments first)
    public string NextName
    {
      get
      {
        if (Increment() == false) return string.Empty;
        StringBuilder s = new StringBuilder(_baseName);
        for (int i = 0; i < _numSlots; i++)
        {
          s.Append(Convert.ToChar(_valueSlots[i]));
        }
        return s.ToString();
      }
    }

    public ElementNamer(string baseName, int numSlots)
    {
      _baseName = baseName;
      _numSlots = numSlots;
      _valueSlots = new int[numSlots];
      Reset();
    }
    
    // Increments current name
    public bool Increment()
    {
      // Check if we can increment 
      int slotToIncrement = -1;
      for (int i = _numSlots - 1; i > -1; i--)
      {
        if (_valueSlots[i] < 90) // i.e. not 'Z'
        {
          // Need to clean-up to the right of where we found the slot we need to increment
          if (i < _numSlots - 1)
          {
            for (int clean = i + 1; clean < _numSlots; clean++)
            {
              _valueSlots[clean] = 48; // i.e. '0'
            }
          }

          slotToIncrement = i;
          break;
        }
      }

      // If we couldn't find a slot to increment return false
      if (slotToIncrement == -1) return false;

      // Otherwise increment that slot
      if (_valueSlots[slotToIncrement] < 90) // i.e. not 'Z' (this should always be true)
      {
        if (_valueSlots[slotToIncrement] == 57) // i.e. was '9' need to go to 'A'
        {
          _valueSlots[slotToIncrement] = 65; // i.e. from '9' to 'A'
        }
        else
        {
          _valueSlots[slotToIncrement]++; // otherwise truely just increment
        }
      }
      return true;
    }

    public void Reset()
    {
      for (int i = 0; i < _numSlots; i++)
      {
        _valueSlots[i] = 48; // i.e '0'
      }
    }
  }
  // Contains the user options for the point group importer, which need over-writing depending on selected import format
  public class ImportOptions
  {  
    private string _sourceDataFileName;
    public string SourceDataFileName      { get { return _sourceDataFileName; } set { _sourceDataFileName = value; } } // 12da file  
    private string _selectedFileName;
    public string SelectedFileName        { get { return _selectedFileName; }      set { _selectedFileName = value; } }
    public string PointFilesPath          { get; set; }       // Path where point files are located 

    private bool _ignoreDuplicateElements = false;
    public bool IgnoreDuplicateElements   {  get { return _ignoreDuplicateElements; } set { _ignoreDuplicateElements = value; }  }  // Whether to ignore duplicate string elements
    
    private bool _ignoreOrphanElements = false;
    public bool IgnoreOrphanElements      {  get { return _ignoreOrphanElements; } set { _ignoreOrphanElements = value; }  }     // Whether to ignore orphance string elements 
    
    private bool _ignoreNamelessElements = false;
    public bool IgnoreNamelessElements    { get { return _ignoreNamelessElements; } set { _ignoreNamelessElements = value; } }   // Whether to ignore nameless string elements
    
    public bool ReportProgressOnCommandLine { get; set; }     // Whether to report progress on command line
    public double DefaultZ { get; set; }                      // When no string elements exist, the z values is used to create a single point group

    public string DefaultModelName  { get; set; }             // If the model does not exist this is name to assign to model
    public string DefaultStringName { get; set; }             // If the string does not exist this is name to assign to string

    private ElementNaming _surfaceNaming = ElementNaming.PostfixUniqueNumber;     
    public ElementNaming SurfaceNaming    { get { return _surfaceNaming; } set { _surfaceNaming = value; } }  // How to apply model naming
    private SurfaceCreationType _surfaceCreation = SurfaceCreationType.Breaklines;
    public SurfaceCreationType SurfaceCreation { get { return _surfaceCreation; } set { _surfaceCreation = value; } }
    public string SurfaceStyleName { get; set; }              // Name of the style to apply to the surface upon creation
        
    private LayerAssignments _layerAssignment;
    public LayerAssignments LayerAssignment { get { return _layerAssignment; } set { _layerAssignment = value; } } // Layer assignment type
    public string LayerToAssign { get; set; }                 // Layer name to assign to point groups
    public string LayerWithVariables { get; set; }            // Layer with variables to assign to point group over-rides LayerToAssign
    private LayerStringLabelMatcher _layerMatcher = new LayerStringLabelMatcher();  
    public LayerStringLabelMatcher LayerMatcher { get { return _layerMatcher; } set { _layerMatcher = value; } } // String label to layer matcher
    public bool AddXRecordData { get; set; }  
                       
    private SiteAssignments _siteAssignment;                
    public SiteAssignments SiteAssignment { get { return _siteAssignment; } set { _siteAssignment = value; } }     // Site assignment type
    public string SiteToAssign { get; set; }                  // Site name to assign to point groups
    public string SiteWithVariables { get; set; }             // Site with variables to assign to point group over-rides SiteToAssign

    private AlignmentStyles _alignmentStyle = AlignmentStyles.Fixed; 
    public AlignmentStyles AlignmentStyle { get { return _alignmentStyle; } set { _alignmentStyle = value; } }   // Whether to create line or arc in alignment
    private AlignmentSpiralTypes _alignmentSpiralType = AlignmentSpiralTypes.Clothoid; 
    public AlignmentSpiralTypes AlignmentSpiralType { get { return _alignmentSpiralType; } set { _alignmentSpiralType = value; } } // Whether and how to create spiral between entities 
    public string AlignmentStyleName { get; set; }            // Name of the style to apply to the alignment upon creation
    public string AlignmentLabelStyleName { get; set; }       // Name of the label style to apply to the alignment upon creation
    public string ProfileStyleName { get; set; }              // Name of the style to apply to the profile upon creation
    public string ProfileViewStyleName { get; set; }          // Name of the style to apply to the profile view upon creation
    public string ProfileLabelStyleSetName { get; set; }      // Name of the label style set to apply to the profile view upon creation
    public string ProfileViewBandStyleSetName { get; set; }   // Name of the band style set to apply to the profile view upon creation
    public Autodesk.AutoCAD.DatabaseServices.ObjectId PipeStyleId { get; set; }                 // id of the pipe style to use
    public string PipeLabelStyleName { get; set; }            // Name of the label style to apply to pipes upon creation
    public Autodesk.AutoCAD.DatabaseServices.ObjectId StructureStyleId { get; set; }            // id of the structure style to use
    public string StructureLabelStyleName { get; set; }       // Name of the label style to apply to structures upon creation

    // PipesNetwork settings
    public string FormatDescription { get; set; }             // Format description
    public string PointLabelStyle  { get; set; }              // name of label style to use
    public string PointStyle { get; set; }                    // name of point style to use
    public ObjectId PartsListId  { get; set; }                // id of the parts list to use
    public ObjectId PartFamilyPipesId { get; set; }           // id of the pipes part family to use
    public ObjectId PartFamilyStructuresId { get; set; }      // id of the structures part family to use
    public ObjectId PartSizePipesId  { get; set; }            // id of the pipe part size to use
    public ObjectId PartSizeStructuresId { get; set; }        // id of the structure part size to use
    public int PreferredPointDataIndex { get; set; }          // a preferred point data set index to use for import
 
    // Returns true if the options differ in a way that requires a new scan
    public bool RequiresScan(ImportOptions options)
    {
      if (string.Compare(options._sourceDataFileName,_sourceDataFileName,true,System.Globalization.CultureInfo.InvariantCulture) != 0) return true;
      if (options._ignoreDuplicateElements != _ignoreDuplicateElements) return true;
      if (options._ignoreOrphanElements != _ignoreOrphanElements) return true;
      if (options._ignoreNamelessElements != _ignoreNamelessElements) return true;
      if (string.Compare(options.DefaultModelName,DefaultModelName,false) != 0) return true;
      if (string.Compare(options.DefaultStringName,DefaultStringName,false) != 0) return true;
      if (options.DefaultZ != DefaultZ) return true;

      // Every thing else changes do not require a scan
      return false;
    }
  } 
  // Contains the user definable string label to layer matching
  public class LayerStringLabelMatcher
  {
    internal class LayerMask
    {
      internal System.Text.RegularExpressions.Regex Expression;
      internal string Layer;
      internal int LayerColor;
      internal string Mask;

      internal LayerMask(string mask, string layer, int color)
      {
        Mask = mask;
        Layer = layer;
        LayerColor = color;
        Expression = GetRegex();
      }
      internal System.Text.RegularExpressions.Regex GetRegex()
      {
        if (string.IsNullOrEmpty(Mask)) return new System.Text.RegularExpressions.Regex("");
        string pattern = "^" + Mask + "$";
        if (pattern.IndexOf('#') == -1 && pattern.IndexOf('*') == -1 && pattern.IndexOf('?') == -1)  
        {
          // regular string
          return new System.Text.RegularExpressions.Regex(@"\b" + pattern + @"\b"); // match whole word   
        }
        // # matches a digit, ? any single character, * any sequence of characters
        return new System.Text.RegularExpressions.Regex(pattern.Replace("#", @"\d").Replace("?", ".").Replace("*",@".*"));
      }
    }                     
    
    private readonly System.Collections.Generic.List<LayerMask> _masks = new System.Collections.Generic.List<LayerMask>();

    private string _configurationFile;
    public string ConfigurationFile { get { return _configurationFile; } set { _configurationFile = value; } }

    private int _currentLayerColor;
    public int CurrentLayerColor { get { return _currentLayerColor; } }

    public bool ReadConfiguration(string fileName)
    {
      _configurationFile = fileName;
      if (string.IsNullOrEmpty(_configurationFile))  return false;
      if (!System.IO.File.Exists(fileName)) return false;
      System.IO.TextReader reader = null;
      try
      {
        reader = new System.IO.StreamReader(_configurationFile,System.Text.Encoding.ASCII,true,128);
        char[] splitChars = new char[] {';'};
        string line;
        while ((line = reader.ReadLine()) != null)
        {
          if (string.IsNullOrEmpty(line)) continue;  // ignore empty lines
          if (line.StartsWith(";")) continue; // ignore comment lines  
          string[] split = line.Split(splitChars,StringSplitOptions.RemoveEmptyEntries);
          if (split.Length < 3) continue; 
          if (split.Length > 4) continue;

          string mask = split[0];
          string layer = split[1];
          int color = 0;
          try
          {
            color = int.Parse(split[split.Length-1],System.Globalization.CultureInfo.InvariantCulture);
          }
          catch
          {
            continue;
          }
          _masks.Add(new LayerMask(mask,layer,color));
        }
      }
      catch
      {
        return false;
      }
      finally
      {
        if (reader != null) reader.Close();
      }
      return true;
    }
    public void FillListView(System.Windows.Forms.ListView listView)
    {
      listView.Items.Clear();

      foreach (LayerMask mask in _masks)
      {
        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(mask.Mask);
        item.SubItems.Add(mask.Layer);
        item.SubItems.Add(mask.LayerColor.ToString(System.Globalization.CultureInfo.InvariantCulture));
        listView.Items.Add(item);
      }
    }
    public string Match(string modelName, string elementName, StringElementType elementType, string defaultLayer)
    {
      _currentLayerColor = -999999;
      foreach (LayerMask mask in _masks)
      {
        if (mask.Expression.IsMatch(elementName))
        {
          _currentLayerColor = mask.LayerColor;
          // resolve *modelname* / *stringlabel* / *stringtype*
          string layerName = mask.Layer.Replace("*modelname*",modelName).Replace("*stringlabel*",elementName).Replace("*stringtype*",elementType.ToString());
          return layerName;
        }
      }
      // not found so use the defaults
      return defaultLayer;
    }
  }
  public class RegistryAccess
  {
    private static bool _allowExceptions;
    /// <summary>
    /// if true allows exceptions to be generated
    /// </summary>
    public static bool AllowExceptions { get { return _allowExceptions; } set { _allowExceptions = value; } }
    private static string _exceptionString;
    /// <summary>
    /// contains a string of the last exception.
    /// </summary>
    public static string ExceptionString { get { return _exceptionString; } set { _exceptionString = value; } }

    private static Microsoft.Win32.RegistryKey OpenSubKey(RegistryHive hive, string path, bool writeAccess)
    {
      Microsoft.Win32.RegistryKey subKey = null;
      switch (hive)
      {
      case RegistryHive.HKCR:
        subKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(path, writeAccess);
        break;
      case RegistryHive.HKCC:
        subKey = Microsoft.Win32.Registry.CurrentConfig.OpenSubKey(path, writeAccess);
        break;
      case RegistryHive.HKCU:
        subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, writeAccess);
        break;
      case RegistryHive.HKLM:
        subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, writeAccess);
        break;
      case RegistryHive.HKU:
        subKey = Microsoft.Win32.Registry.Users.OpenSubKey(path, writeAccess);
        break;
      }
      return subKey;
    }
    private static Microsoft.Win32.RegistryKey OpenOrCreateSubKey(RegistryHive hive, string path)
    {
      Microsoft.Win32.RegistryKey subKey = null;
      switch (hive)
      {
      case RegistryHive.HKCR:
        subKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(path, true) ?? 
          Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(path);
        break;
      case RegistryHive.HKCC:
        subKey = Microsoft.Win32.Registry.CurrentConfig.OpenSubKey(path, true) ?? 
          Microsoft.Win32.Registry.CurrentConfig.CreateSubKey(path);
        break;
      case RegistryHive.HKCU:
        subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true) ?? 
          Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
        break;
      case RegistryHive.HKLM:
        subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true) ?? 
          Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path);
        break;
      case RegistryHive.HKU:
        subKey = Microsoft.Win32.Registry.Users.OpenSubKey(path, true) ?? 
          Microsoft.Win32.Registry.Users.CreateSubKey(path);
        break;
      }
      return subKey;
    }
    /// <summary>
    /// Creates a registry node key at the specified path 
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <returns>true for success</returns>
    public static bool CreateKey(RegistryHive hive, string path)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path)) if (subkey != null) return true;
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return false;
    }
    /// <summary>
    /// deletes a registry node key under/in the specified path 
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the node key to delete</param>
    /// <returns>returns true for success</returns>
    public static bool DeleteKey(RegistryHive hive, string path, string nodeKey)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, true))
        {
          if (subkey == null) return false;
          using (Microsoft.Win32.RegistryKey nodekey = OpenSubKey(hive, path + "\\" + nodeKey, true))
          {
            if (nodekey == null) return false;
          }
          subkey.DeleteSubKey(nodeKey);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// delete a registry node key and all sub nodes under/in the specified path
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the node key to delete</param>
    /// <returns>returns true for success</returns>
    public static bool DeleteKeyTree(RegistryHive hive, string path, string nodeKey)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, true))
        {
          if (subkey == null) return false;
          using (Microsoft.Win32.RegistryKey nodekey = OpenSubKey(hive, path + "\\" + nodeKey, true))
          {
            if (nodekey == null) return false;
          }
          subkey.DeleteSubKeyTree(nodeKey);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// checks whether a registry node key exists or not
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <returns>returns true for exists</returns>
    public static bool IsKey(RegistryHive hive, string path)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, false)) if (subkey != null) return true;
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return false;
    }
    /// <summary>
    /// gets the value of a specified node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the node key to obtain the value for</param>
    /// <returns>returns the value for this node key. Returns null for failure</returns>
    public static object GetValue(RegistryHive hive, string path, string nodeKey)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, false))
        {
          if (subkey == null) return null;
          if (subkey.GetValue(nodeKey) != null) return subkey.GetValue(nodeKey);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return null;
      }
      return null;
    }
    /// <summary>
    /// sets a REG_SZ string value under a registry node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node key to add the value</param>
    /// <param name="nodeValue">the registry node value to add under the registry node key</param>
    /// <returns>returns true for success</returns>
    public static bool SetValueString(RegistryHive hive, string path, string nodeKey, 
      string nodeValue)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path))
        {
          if (subkey == null) return false;
          subkey.SetValue(nodeKey, nodeValue);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// sets a REG_DWORD int value under a registry node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node key to add the value</param>
    /// <param name="nodeValue">the registry node value to add under the registry node key</param>
    /// <returns>returns true for success</returns>
    public static bool SetValueDword(RegistryHive hive, string path, string nodeKey, 
      int nodeValue)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path))
        {
          if (subkey == null) return false;
          subkey.SetValue(nodeKey, nodeValue, Microsoft.Win32.RegistryValueKind.DWord);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// sets a REG_QWORD long value under a registry node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node ke to add the value</param>
    /// <param name="nodeValue">the registry node value to add under the registry node key</param>
    /// <returns>returns true for success</returns>
    public static bool SetValueQword(RegistryHive hive, string path, string nodeKey, 
      long nodeValue)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path))
        {
          if (subkey == null) return false;
          subkey.SetValue(nodeKey, nodeValue, Microsoft.Win32.RegistryValueKind.QWord);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// sets a REG_MULTI_SZ string[] value under a registry node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node ke to add the value</param>
    /// <param name="nodeValue">the registry node value to add under the registry 
    /// node key</param>
    /// <returns>returns true for success</returns>
    public static bool SetValueMultiString(RegistryHive hive, string path, string nodeKey, 
      string[] nodeValue)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path))
        {
          if (subkey == null) return false;
          subkey.SetValue(nodeKey, nodeValue, Microsoft.Win32.RegistryValueKind.MultiString);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// sets a REG_EXPAND_SZ string value under a registry node key
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node key to add the value</param>
    /// <param name="nodeValue">the registry node value to add under the registry 
    /// node key</param>
    /// <returns>returns true for success</returns>
    public static bool SetValueExpandString(RegistryHive hive, string path, 
      string nodeKey, string nodeValue)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenOrCreateSubKey(hive, path))
        {
          if (subkey == null) return false;
          subkey.SetValue(nodeKey, nodeValue, Microsoft.Win32.RegistryValueKind.ExpandString);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// deletes a node value
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node key</param>
    /// <returns>returns true for success</returns>
    public static bool DeleteValue(RegistryHive hive, string path, string nodeKey)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, true))
        {
          if (subkey == null) return false;
          if (subkey.GetValue(nodeKey) == null) return false;
          subkey.DeleteValue(nodeKey);
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return true;
    }
    /// <summary>
    /// checks whether a node value exists or not
    /// </summary>
    /// <param name="hive">the hive</param>
    /// <param name="path">the path</param>
    /// <param name="nodeKey">the registry node key</param>
    /// <returns>returns true for exists</returns>
    public static bool IsValue(RegistryHive hive, string path, string nodeKey)
    {
      try
      {
        using (Microsoft.Win32.RegistryKey subkey = OpenSubKey(hive, path, false))
        {
          if (subkey == null) return false;
          if (subkey.GetValue(nodeKey) != null) return true;
        }
      }
      catch (Exception e)
      {
        _exceptionString = e.ToString();
        if (_allowExceptions) throw;
        return false;
      }
      return false;
    }
  }

  // See: http://www.codeproject.com/KB/locale/speakingresources_state.aspx  
  public sealed class Localizer
  {
    private Localizer() { }

    #region public static ResourceManager ResMgr

    public static System.Resources.ResourceManager Manager { get { return _manager; } }

    private static readonly System.Resources.ResourceManager _manager
        = new System.Resources.ResourceManager
        ("Autodesk.Civil.TwelveD.Resources.Global",
         System.Reflection.Assembly.GetExecutingAssembly());

    #endregion  

    #region public static string GetString(string name)
    /// <summary>
    /// Gets a string from the resources.
    /// 
    /// This method gets a 'string' from the resources with the specified name.
    /// <list type="table">
    /// <item>
    /// <term>Note</term>
    /// <description>The current thread's <b>CurrentCulture</b> is used to obtain
    /// the culture specific string.</description>
    /// </item>
    /// </list>
    /// </summary>
    /// <param name="name">The name of the resource to get.</param>
    /// <returns>The resources specified by the 'name' parameter and the current culture.</returns>
    public static string GetString(string name)
    {
      return _manager.GetString(name, System.Globalization.CultureInfo.CurrentCulture);
    }
    #endregion
  }

  /// <summary>
  /// ComboBox ComboBoxValue class
  /// </summary>
  internal class ComboBoxValue
  {
    public ObjectId Id { get ; internal set ; }
    public string Name { get ; internal set ; }
    public ComboBoxValue(ObjectId id, string name)
    {
      Id = id;
      Name = name;
    }
    public override string ToString()
    {
      return Name ;
    }
  }
}
