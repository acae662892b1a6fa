/*
 * Maps fixed string keys to localized text held in this assembly's embedded resources, and exposes
 * each entry as a read-only static property. Every text property passes its own name as the key,
 * together with the shared resourceCulture, to one lazily built ResourceManager. The first read of
 * any text property creates that manager, and later reads reuse it. Setting Culture pins every
 * later lookup to that culture, while leaving it null makes each lookup follow the calling
 * thread's current UI culture. Only the manager is kept between calls, so each property read
 * performs a fresh lookup.
 */
namespace Autodesk.Civil.TwelveD.Resources;

/// <summary>
/// The class is internal, so only this assembly reaches the text through these properties.
/// DebuggerNonUserCode makes a debugger with Just My Code enabled step over these members, so
/// breakpoints placed inside the getters may not stop there by default.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Global
{
    /// <summary>
    /// Stays null until the first read of ResourceManager, and after that holds one manager for the
    /// rest of the process. Because the field is static, every thread and every text property
    /// shares the same instance.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    /// <summary>
    /// Null by default. GetString treats a null culture as a request for the calling thread's
    /// CurrentUICulture, so the same property can return different text on threads with different
    /// UI cultures. A non-null value set through Culture overrides that for every caller at once.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    /// No code shown here creates an instance, and every other member is static. An instance would
    /// carry no state of its own, so this constructor exists only for the type and has no effect on
    /// lookups.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Global()
    {
    }

    /// <summary>
    /// EditorBrowsable Advanced can hide this member from code completion, depending on editor
    /// settings. It stays callable, and a caller can use it to read keys that have no property of
    /// their own by calling GetString directly.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            // ReferenceEquals tests for a null reference without going through any equality
            // operator. On the first call this is true and the manager is built. On every later
            // call it is false and the existing manager is returned.
            if (object.ReferenceEquals(resourceMan, null))
            {
                // The base name must equal the embedded resources' root name, including its
                // namespace prefix, or lookups cannot find the neutral resources. The constructor
                // itself does not open anything. A wrong base name only surfaces later, when
                // GetString throws MissingManifestResourceException because no neutral resources
                // exist under that name.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.Civil.TwelveD.Resources.Global", typeof(Global).Assembly);
                resourceMan = temp;
            }
            // Every caller after the first gets the instance stored above, so culture fallback
            // data that ResourceManager caches internally is reused across all the text
            // properties.
            return resourceMan;
        }
    }

    /// <summary>
    /// Lets callers choose which culture all the text properties use, instead of the thread's UI
    /// culture. The value is stored once and shared by all threads.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            // No check is made on the value, and null is accepted, which returns lookups to
            // following each thread's current UI culture. The change applies to every later
            // property read in every thread, and nothing here ever resets it.
            resourceCulture = value;
        }
    }

    /// <summary>
    /// Each text property looks up its own name. For example, with resourceCulture null and the
    /// thread's UI culture set to en-AU, ResourceManager tries en-AU, then en, then the neutral
    /// resources in this assembly, and returns the first match. If no level holds the key, the
    /// result is null rather than an exception, so callers receive null text.
    /// </summary>
    internal static string AboutLabelCopyright
    {
        get
        {
            return ResourceManager.GetString("AboutLabelCopyright", resourceCulture);
        }
    }

    /// <summary>
    /// This key is separate from AboutLabelCopyright. If a culture lacks this year-suffixed entry,
    /// the fallback walks up the culture chain for this same key only, and never substitutes the
    /// unsuffixed entry's text.
    /// </summary>
    internal static string AboutLabelCopyright2012
    {
        get
        {
            return ResourceManager.GetString("AboutLabelCopyright2012", resourceCulture);
        }
    }

    /// <summary>
    /// This entry is looked up on its own, like the 2012 one. Choosing between the suffixed and
    /// unsuffixed text is left to whatever reads these properties.
    /// </summary>
    internal static string AboutLabelCopyright2013
    {
        get
        {
            return ResourceManager.GetString("AboutLabelCopyright2013", resourceCulture);
        }
    }

    /// <summary>
    /// Key matching is case-sensitive because the manager's IgnoreCase is left at its default of
    /// false. The literal passed here must therefore match the resource entry's name letter for
    /// letter.
    /// </summary>
    internal static string AboutLabelTerms
    {
        get
        {
            return ResourceManager.GetString("AboutLabelTerms", resourceCulture);
        }
    }

    internal static string AboutLabelTrademarks
    {
        get
        {
            return ResourceManager.GetString("AboutLabelTrademarks", resourceCulture);
        }
    }

    /// <summary>
    /// AboutLabelTrademarksList is a separate key from AboutLabelTrademarks. The two lookups share
    /// nothing except the manager and the culture.
    /// </summary>
    internal static string AboutLabelTrademarksList
    {
        get
        {
            return ResourceManager.GetString("AboutLabelTrademarksList", resourceCulture);
        }
    }

    internal static string AboutLabelVersion
    {
        get
        {
            return ResourceManager.GetString("AboutLabelVersion", resourceCulture);
        }
    }

    internal static string AboutLabelVersion2012
    {
        get
        {
            return ResourceManager.GetString("AboutLabelVersion2012", resourceCulture);
        }
    }

    internal static string AboutLabelVersion2013
    {
        get
        {
            return ResourceManager.GetString("AboutLabelVersion2013", resourceCulture);
        }
    }

    /// <summary>
    /// The Ask entries are read fresh on every access. Nothing remembers a previous result, so if
    /// Culture changes between two reads, the second read returns text for the new culture.
    /// </summary>
    internal static string AskDefaultModelNameEmpty
    {
        get
        {
            return ResourceManager.GetString("AskDefaultModelNameEmpty", resourceCulture);
        }
    }

    internal static string AskDefaultModelNameIllegalChars
    {
        get
        {
            return ResourceManager.GetString("AskDefaultModelNameIllegalChars", resourceCulture);
        }
    }

    internal static string AskDefaultStringNameEmpty
    {
        get
        {
            return ResourceManager.GetString("AskDefaultStringNameEmpty", resourceCulture);
        }
    }

    internal static string AskDefaultStringNameIllegalChars
    {
        get
        {
            return ResourceManager.GetString("AskDefaultStringNameIllegalChars", resourceCulture);
        }
    }

    /// <summary>
    /// The property returns text only. No file check happens in this class; the getter just
    /// resolves a string.
    /// </summary>
    internal static string AskLayerMaskFileNotExists
    {
        get
        {
            return ResourceManager.GetString("AskLayerMaskFileNotExists", resourceCulture);
        }
    }

    internal static string AskLayerNameEmpty
    {
        get
        {
            return ResourceManager.GetString("AskLayerNameEmpty", resourceCulture);
        }
    }

    internal static string AskPointFileFolderNotExists
    {
        get
        {
            return ResourceManager.GetString("AskPointFileFolderNotExists", resourceCulture);
        }
    }

    /// <summary>
    /// Like every property here, this returns a string and nothing else. It shows no prompt, reads
    /// no answer and changes no settings.
    /// </summary>
    internal static string AskResetOptionsToDefaults
    {
        get
        {
            return ResourceManager.GetString("AskResetOptionsToDefaults", resourceCulture);
        }
    }

    internal static string AskSelectXRecordEntity
    {
        get
        {
            return ResourceManager.GetString("AskSelectXRecordEntity", resourceCulture);
        }
    }

    internal static string AskSiteNameEmpty
    {
        get
        {
            return ResourceManager.GetString("AskSiteNameEmpty", resourceCulture);
        }
    }

    /// <summary>
    /// The value comes from resources, so a satellite assembly for another culture can supply a
    /// different default site name. Any code that compares this text with names stored elsewhere
    /// sees whichever culture was in effect at the moment of the read.
    /// </summary>
    internal static string CFG12DDefaultSiteName
    {
        get
        {
            return ResourceManager.GetString("CFG12DDefaultSiteName", resourceCulture);
        }
    }

    /// <summary>
    /// The style name is resolved through the same culture rules. Two reads under different
    /// cultures can yield two different names for what the caller may treat as one style.
    /// </summary>
    internal static string CFG12DSurfaceStyleName
    {
        get
        {
            return ResourceManager.GetString("CFG12DSurfaceStyleName", resourceCulture);
        }
    }

    /// <summary>
    /// The text is returned exactly as the resources hold it, and no trimming or formatting happens
    /// here.
    /// </summary>
    internal static string DefaultFormatDescription
    {
        get
        {
            return ResourceManager.GetString("DefaultFormatDescription", resourceCulture);
        }
    }

    /// <summary>
    /// The ElmErrDrainage entries form six separate keys, one for each missing pipe or pit field
    /// that their names list. A missing entry affects only its own property, which then returns
    /// null.
    /// </summary>
    internal static string ElmErrDrainagePipeHasMissingDiameter
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePipeHasMissingDiameter", resourceCulture);
        }
    }

    internal static string ElmErrDrainagePipeHasMissingDsLevel
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePipeHasMissingDsLevel", resourceCulture);
        }
    }

    internal static string ElmErrDrainagePipeHasMissingUsLevel
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePipeHasMissingUsLevel", resourceCulture);
        }
    }

    /// <summary>
    /// The key literal is spelled exactly like the property name. Renaming only the property keeps
    /// the lookup working. Editing only the literal needs a resource entry under the new spelling,
    /// or the property returns null.
    /// </summary>
    internal static string ElmErrDrainagePipetHasMissingType
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePipetHasMissingType", resourceCulture);
        }
    }

    internal static string ElmErrDrainagePitHasMissingDiameter
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePitHasMissingDiameter", resourceCulture);
        }
    }

    internal static string ElmErrDrainagePitHasMissingType
    {
        get
        {
            return ResourceManager.GetString("ElmErrDrainagePitHasMissingType", resourceCulture);
        }
    }

    /// <summary>
    /// The pipe and pit mismatch messages are two independent entries, so translating one leaves
    /// the other in its fallback culture.
    /// </summary>
    internal static string ElmErrStringMismatchPipeAndData
    {
        get
        {
            return ResourceManager.GetString("ElmErrStringMismatchPipeAndData", resourceCulture);
        }
    }

    internal static string ElmErrStringMismatchPitAndData
    {
        get
        {
            return ResourceManager.GetString("ElmErrStringMismatchPitAndData", resourceCulture);
        }
    }

    /// <summary>
    /// The ERRattributeRule keys and the Err keys further down begin with the same letters in
    /// different case. Because matching is case-sensitive by default, a lookup never confuses one
    /// group with the other.
    /// </summary>
    internal static string ERRattributeRuleAlphanumeric
    {
        get
        {
            return ResourceManager.GetString("ERRattributeRuleAlphanumeric", resourceCulture);
        }
    }

    internal static string ERRattributeRuleBlankName
    {
        get
        {
            return ResourceManager.GetString("ERRattributeRuleBlankName", resourceCulture);
        }
    }

    internal static string ERRattributeRuleMustBeUnique
    {
        get
        {
            return ResourceManager.GetString("ERRattributeRuleMustBeUnique", resourceCulture);
        }
    }

    internal static string ERRattributeRuleNameTooLong
    {
        get
        {
            return ResourceManager.GetString("ERRattributeRuleNameTooLong", resourceCulture);
        }
    }

    internal static string ERRattributeRuleNoProperty
    {
        get
        {
            return ResourceManager.GetString("ERRattributeRuleNoProperty", resourceCulture);
        }
    }

    /// <summary>
    /// A title entry and its message entry, such as ErrFileCannotFind below, are separate keys.
    /// Each can fall back to a different culture level if only one of them is translated.
    /// </summary>
    internal static string ErrCannotFindFileTitle
    {
        get
        {
            return ResourceManager.GetString("ErrCannotFindFileTitle", resourceCulture);
        }
    }

    internal static string ErrExceptionEncounteredTitle
    {
        get
        {
            return ResourceManager.GetString("ErrExceptionEncounteredTitle", resourceCulture);
        }
    }

    /// <summary>
    /// The key keeps the letters of the property name exactly as written, so searches for the entry
    /// in resource files must use this same spelling.
    /// </summary>
    internal static string ErrFailedAlignmntSpiralRadiiBothZero
    {
        get
        {
            return ResourceManager.GetString("ErrFailedAlignmntSpiralRadiiBothZero", resourceCulture);
        }
    }

    internal static string ErrFailedToAssignExtendedData
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToAssignExtendedData", resourceCulture);
        }
    }

    internal static string ErrFailedToBuildProfile
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToBuildProfile", resourceCulture);
        }
    }

    internal static string ErrFailedToBuildReasonUnknown
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToBuildReasonUnknown", resourceCulture);
        }
    }

    internal static string ErrFailedToCreatePartsList
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToCreatePartsList", resourceCulture);
        }
    }

    /// <summary>
    /// GetString throws InvalidOperationException when an entry exists but holds something other
    /// than a string. If a resource edit turns one of these entries into a file or image resource,
    /// the getter throws instead of returning null.
    /// </summary>
    internal static string ErrFailedToInitializeAcadApplication
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeAcadApplication", resourceCulture);
        }
    }

    internal static string ErrFailedToInitializeBelretecXUiLandBelretecApplication
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeBelretecXUiLandBelretecApplication", resourceCulture);
        }
    }

    internal static string ErrFailedToInitializeBelretecXUiPipeBelretecPipeApplication
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeBelretecXUiPipeBelretecPipeApplication", resourceCulture);
        }
    }

    internal static string ErrFailedToInitializeBelretecXUiRoadwayApplication
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeBelretecXUiRoadwayApplication", resourceCulture);
        }
    }

    internal static string ErrFailedToInitializeBelretecXUiSurveyBelretecSurveyApplication
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeBelretecXUiSurveyBelretecSurveyApplication", resourceCulture);
        }
    }

    internal static string ErrFailedToInitializeGlobals
    {
        get
        {
            return ResourceManager.GetString("ErrFailedToInitializeGlobals", resourceCulture);
        }
    }

    /// <summary>
    /// ErrFileCannotFind and ErrCannotFindFileTitle use the same words in a different order but are
    /// distinct keys, and each getter asks only for its own.
    /// </summary>
    internal static string ErrFileCannotFind
    {
        get
        {
            return ResourceManager.GetString("ErrFileCannotFind", resourceCulture);
        }
    }

    internal static string ErrFileOverwriteTitle
    {
        get
        {
            return ResourceManager.GetString("ErrFileOverwriteTitle", resourceCulture);
        }
    }

    internal static string ErrHasNoVisibleSegments
    {
        get
        {
            return ResourceManager.GetString("ErrHasNoVisibleSegments", resourceCulture);
        }
    }

    internal static string ErrInvalidArchiveFile
    {
        get
        {
            return ResourceManager.GetString("ErrInvalidArchiveFile", resourceCulture);
        }
    }

    /// <summary>
    /// The UTF32, UTF7 and UTF8 entries are three separate keys. They are not related to the
    /// SUIErrorUTF keys further down, which have their own entries.
    /// </summary>
    internal static string ErrInvalidFileEncodingUTF32
    {
        get
        {
            return ResourceManager.GetString("ErrInvalidFileEncodingUTF32", resourceCulture);
        }
    }

    internal static string ErrInvalidFileEncodingUTF7
    {
        get
        {
            return ResourceManager.GetString("ErrInvalidFileEncodingUTF7", resourceCulture);
        }
    }

    internal static string ErrInvalidFileEncodingUTF8
    {
        get
        {
            return ResourceManager.GetString("ErrInvalidFileEncodingUTF8", resourceCulture);
        }
    }

    /// <summary>
    /// The caption and the none-selected message below are fetched separately. A caller that shows
    /// both performs two lookups, possibly resolved at different culture levels.
    /// </summary>
    internal static string ErrSelectionErrorCaption
    {
        get
        {
            return ResourceManager.GetString("ErrSelectionErrorCaption", resourceCulture);
        }
    }

    internal static string ErrSelectionErrorNoneSelected
    {
        get
        {
            return ResourceManager.GetString("ErrSelectionErrorNoneSelected", resourceCulture);
        }
    }

    /// <summary>
    /// The folder browser title is plain text from resources. This getter has no link to any actual
    /// default folder value.
    /// </summary>
    internal static string FBTitleDefaultPointFileFolder
    {
        get
        {
            return ResourceManager.GetString("FBTitleDefaultPointFileFolder", resourceCulture);
        }
    }

    /// <summary>
    /// The four MenuItem entries share no state beyond the manager. Each read resolves its key
    /// against the culture in effect at that moment.
    /// </summary>
    internal static string MenuItemClearAll
    {
        get
        {
            return ResourceManager.GetString("MenuItemClearAll", resourceCulture);
        }
    }

    internal static string MenuItemDelete
    {
        get
        {
            return ResourceManager.GetString("MenuItemDelete", resourceCulture);
        }
    }

    internal static string MenuItemMoveDown
    {
        get
        {
            return ResourceManager.GetString("MenuItemMoveDown", resourceCulture);
        }
    }

    internal static string MenuItemMoveUp
    {
        get
        {
            return ResourceManager.GetString("MenuItemMoveUp", resourceCulture);
        }
    }

    /// <summary>
    /// The MSG entries are returned unformatted. Any placeholders the stored text might contain are
    /// filled by the caller, not here.
    /// </summary>
    internal static string MSGAddingEdgesFor
    {
        get
        {
            return ResourceManager.GetString("MSGAddingEdgesFor", resourceCulture);
        }
    }

    internal static string MSGBuildingStrings
    {
        get
        {
            return ResourceManager.GetString("MSGBuildingStrings", resourceCulture);
        }
    }

    internal static string MSGCreatingEdgesFor
    {
        get
        {
            return ResourceManager.GetString("MSGCreatingEdgesFor", resourceCulture);
        }
    }

    internal static string MSGImportCommandline
    {
        get
        {
            return ResourceManager.GetString("MSGImportCommandline", resourceCulture);
        }
    }

    internal static string MSGImportFinished
    {
        get
        {
            return ResourceManager.GetString("MSGImportFinished", resourceCulture);
        }
    }

    internal static string MSGReadingStrings
    {
        get
        {
            return ResourceManager.GetString("MSGReadingStrings", resourceCulture);
        }
    }

    /// <summary>
    /// None, StyleNone and SUIOptionsDefaultNull are three distinct keys, so they may hold
    /// different text in any given culture.
    /// </summary>
    internal static string None
    {
        get
        {
            return ResourceManager.GetString("None", resourceCulture);
        }
    }

    /// <summary>
    /// OFDFilter and OFDLayerMaskFilter return the raw stored text. Nothing here checks that text's
    /// format before it is handed to a caller.
    /// </summary>
    internal static string OFDDefaultExtension
    {
        get
        {
            return ResourceManager.GetString("OFDDefaultExtension", resourceCulture);
        }
    }

    internal static string OFDDefaultLayerMaskExtension
    {
        get
        {
            return ResourceManager.GetString("OFDDefaultLayerMaskExtension", resourceCulture);
        }
    }

    internal static string OFDFilter
    {
        get
        {
            return ResourceManager.GetString("OFDFilter", resourceCulture);
        }
    }

    internal static string OFDImportFile
    {
        get
        {
            return ResourceManager.GetString("OFDImportFile", resourceCulture);
        }
    }

    internal static string OFDLayerMaskFilter
    {
        get
        {
            return ResourceManager.GetString("OFDLayerMaskFilter", resourceCulture);
        }
    }

    internal static string OFDLoadLayerMask
    {
        get
        {
            return ResourceManager.GetString("OFDLoadLayerMask", resourceCulture);
        }
    }

    /// <summary>
    /// The pipe property entries come as Up and Down pairs, each pair being two keys. Translating
    /// only one side leaves the other at its fallback culture.
    /// </summary>
    internal static string PipePropertyDescription
    {
        get
        {
            return ResourceManager.GetString("PipePropertyDescription", resourceCulture);
        }
    }

    internal static string PipePropertyEnergyGradeLineDown
    {
        get
        {
            return ResourceManager.GetString("PipePropertyEnergyGradeLineDown", resourceCulture);
        }
    }

    internal static string PipePropertyEnergyGradeLineUp
    {
        get
        {
            return ResourceManager.GetString("PipePropertyEnergyGradeLineUp", resourceCulture);
        }
    }

    internal static string PipePropertyHydraulicGradeLineDown
    {
        get
        {
            return ResourceManager.GetString("PipePropertyHydraulicGradeLineDown", resourceCulture);
        }
    }

    internal static string PipePropertyHydraulicGradeLineUp
    {
        get
        {
            return ResourceManager.GetString("PipePropertyHydraulicGradeLineUp", resourceCulture);
        }
    }

    internal static string PipePropertyInnerDiameterOrWidth
    {
        get
        {
            return ResourceManager.GetString("PipePropertyInnerDiameterOrWidth", resourceCulture);
        }
    }

    internal static string PipePropertyInvertDown
    {
        get
        {
            return ResourceManager.GetString("PipePropertyInvertDown", resourceCulture);
        }
    }

    internal static string PipePropertyInvertUp
    {
        get
        {
            return ResourceManager.GetString("PipePropertyInvertUp", resourceCulture);
        }
    }

    /// <summary>
    /// The structure property entries are independent lookups like the pipe ones. Adding a new
    /// property label means adding both a resource entry and a getter with a matching literal.
    /// </summary>
    internal static string StructurePropertyDescription
    {
        get
        {
            return ResourceManager.GetString("StructurePropertyDescription", resourceCulture);
        }
    }

    internal static string StructurePropertyRimElevation
    {
        get
        {
            return ResourceManager.GetString("StructurePropertyRimElevation", resourceCulture);
        }
    }

    internal static string StructurePropertyRimToSumpHeight
    {
        get
        {
            return ResourceManager.GetString("StructurePropertyRimToSumpHeight", resourceCulture);
        }
    }

    internal static string StructurePropertySumpDepth
    {
        get
        {
            return ResourceManager.GetString("StructurePropertySumpDepth", resourceCulture);
        }
    }

    internal static string StructurePropertySumpElevation
    {
        get
        {
            return ResourceManager.GetString("StructurePropertySumpElevation", resourceCulture);
        }
    }

    /// <summary>
    /// StyleNone is separate from None above. Code that compares a user choice with one of them
    /// must use the same property that produced the text it is checking.
    /// </summary>
    internal static string StyleNone
    {
        get
        {
            return ResourceManager.GetString("StyleNone", resourceCulture);
        }
    }

    /// <summary>
    /// The SUI entries start here. SUIAboutFormCaptionImporter2012 is a different key from this
    /// one, and the two never fall back to each other.
    /// </summary>
    internal static string SUIAboutFormCaptionImporter
    {
        get
        {
            return ResourceManager.GetString("SUIAboutFormCaptionImporter", resourceCulture);
        }
    }

    internal static string SUIAboutFormCaptionImporter2012
    {
        get
        {
            return ResourceManager.GetString("SUIAboutFormCaptionImporter2012", resourceCulture);
        }
    }

    /// <summary>
    /// The alignment label and style entries are read independently. A form that sets several
    /// captions performs one lookup per caption.
    /// </summary>
    internal static string SUIAlignmentLabelStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIAlignmentLabelStyleLabel", resourceCulture);
        }
    }

    internal static string SUIAlignmentOptions
    {
        get
        {
            return ResourceManager.GetString("SUIAlignmentOptions", resourceCulture);
        }
    }

    internal static string SUIAlignmentSpiralTypeLabel
    {
        get
        {
            return ResourceManager.GetString("SUIAlignmentSpiralTypeLabel", resourceCulture);
        }
    }

    internal static string SUIAlignmentStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIAlignmentStyleLabel", resourceCulture);
        }
    }

    internal static string SUIAlignmentStyles
    {
        get
        {
            return ResourceManager.GetString("SUIAlignmentStyles", resourceCulture);
        }
    }

    internal static string SUIAllModels
    {
        get
        {
            return ResourceManager.GetString("SUIAllModels", resourceCulture);
        }
    }

    internal static string SUIAttributeNamingOptions
    {
        get
        {
            return ResourceManager.GetString("SUIAttributeNamingOptions", resourceCulture);
        }
    }

    /// <summary>
    /// The button captions are resolved at the time of the read. If Culture changes later, captions
    /// already assigned keep the text they received, and only new reads reflect the change.
    /// </summary>
    internal static string SUIButtonAbout
    {
        get
        {
            return ResourceManager.GetString("SUIButtonAbout", resourceCulture);
        }
    }

    internal static string SUIButtonCancel
    {
        get
        {
            return ResourceManager.GetString("SUIButtonCancel", resourceCulture);
        }
    }

    internal static string SUIButtonClose
    {
        get
        {
            return ResourceManager.GetString("SUIButtonClose", resourceCulture);
        }
    }

    internal static string SUIButtonDeselectElementsByMask
    {
        get
        {
            return ResourceManager.GetString("SUIButtonDeselectElementsByMask", resourceCulture);
        }
    }

    internal static string SUIButtonDeselectElementsByType
    {
        get
        {
            return ResourceManager.GetString("SUIButtonDeselectElementsByType", resourceCulture);
        }
    }

    internal static string SUIButtonHelp
    {
        get
        {
            return ResourceManager.GetString("SUIButtonHelp", resourceCulture);
        }
    }

    internal static string SUIButtonHideBadElements
    {
        get
        {
            return ResourceManager.GetString("SUIButtonHideBadElements", resourceCulture);
        }
    }

    internal static string SUIButtonHideBadModels
    {
        get
        {
            return ResourceManager.GetString("SUIButtonHideBadModels", resourceCulture);
        }
    }

    internal static string SUIButtonImport
    {
        get
        {
            return ResourceManager.GetString("SUIButtonImport", resourceCulture);
        }
    }

    internal static string SUIButtonOpen
    {
        get
        {
            return ResourceManager.GetString("SUIButtonOpen", resourceCulture);
        }
    }

    internal static string SUIButtonReset
    {
        get
        {
            return ResourceManager.GetString("SUIButtonReset", resourceCulture);
        }
    }

    internal static string SUIButtonSelectElementsByMask
    {
        get
        {
            return ResourceManager.GetString("SUIButtonSelectElementsByMask", resourceCulture);
        }
    }

    internal static string SUIButtonSelectElementsByType
    {
        get
        {
            return ResourceManager.GetString("SUIButtonSelectElementsByType", resourceCulture);
        }
    }

    internal static string SUIButtonSet
    {
        get
        {
            return ResourceManager.GetString("SUIButtonSet", resourceCulture);
        }
    }

    internal static string SUIButtonViewLog
    {
        get
        {
            return ResourceManager.GetString("SUIButtonViewLog", resourceCulture);
        }
    }

    /// <summary>
    /// The column header entries include separate keys for a valid and an invalid element count.
    /// Choosing between them is the caller's job, because each getter returns one fixed key's text.
    /// </summary>
    internal static string SUIColHeadElementName
    {
        get
        {
            return ResourceManager.GetString("SUIColHeadElementName", resourceCulture);
        }
    }

    internal static string SUIColHeadElementType
    {
        get
        {
            return ResourceManager.GetString("SUIColHeadElementType", resourceCulture);
        }
    }

    internal static string SUIColHeadModelElementCount
    {
        get
        {
            return ResourceManager.GetString("SUIColHeadModelElementCount", resourceCulture);
        }
    }

    internal static string SUIColHeadModelElementCountInvalid
    {
        get
        {
            return ResourceManager.GetString("SUIColHeadModelElementCountInvalid", resourceCulture);
        }
    }

    internal static string SUIColHeadModelName
    {
        get
        {
            return ResourceManager.GetString("SUIColHeadModelName", resourceCulture);
        }
    }

    internal static string SUICollectingElementsFor
    {
        get
        {
            return ResourceManager.GetString("SUICollectingElementsFor", resourceCulture);
        }
    }

    internal static string SUICurrentModel
    {
        get
        {
            return ResourceManager.GetString("SUICurrentModel", resourceCulture);
        }
    }

    internal static string SUIDataGridColumnAttribute
    {
        get
        {
            return ResourceManager.GetString("SUIDataGridColumnAttribute", resourceCulture);
        }
    }

    internal static string SUIDataGridColumnPropertyPipes
    {
        get
        {
            return ResourceManager.GetString("SUIDataGridColumnPropertyPipes", resourceCulture);
        }
    }

    internal static string SUIDataGridColumnPropertyStructures
    {
        get
        {
            return ResourceManager.GetString("SUIDataGridColumnPropertyStructures", resourceCulture);
        }
    }

    internal static string SUIDefaultFolders
    {
        get
        {
            return ResourceManager.GetString("SUIDefaultFolders", resourceCulture);
        }
    }

    internal static string SUIElementUnsupportedType
    {
        get
        {
            return ResourceManager.GetString("SUIElementUnsupportedType", resourceCulture);
        }
    }

    /// <summary>
    /// The key keeps the property's exact spelling, so any resource entry for it must be named the
    /// same way or the property returns null.
    /// </summary>
    internal static string SUIElementWasFountAt
    {
        get
        {
            return ResourceManager.GetString("SUIElementWasFountAt", resourceCulture);
        }
    }

    internal static string SUIErrFileSizeZero
    {
        get
        {
            return ResourceManager.GetString("SUIErrFileSizeZero", resourceCulture);
        }
    }

    /// <summary>
    /// The ErrorsForm entries supply captions, tab titles and column headers as separate keys.
    /// Missing translations fall back one key at a time.
    /// </summary>
    internal static string SUIErrorsFormCaptionImporter
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormCaptionImporter", resourceCulture);
        }
    }

    internal static string SUIErrorsFormElementColumnCondition
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormElementColumnCondition", resourceCulture);
        }
    }

    internal static string SUIErrorsFormElementColumnElement
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormElementColumnElement", resourceCulture);
        }
    }

    internal static string SUIErrorsFormElementColumnElementType
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormElementColumnElementType", resourceCulture);
        }
    }

    internal static string SUIErrorsFormElementColumnLine
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormElementColumnLine", resourceCulture);
        }
    }

    internal static string SUIErrorsFormElementColumnModel
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormElementColumnModel", resourceCulture);
        }
    }

    internal static string SUIErrorsFormTabBadTokens
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormTabBadTokens", resourceCulture);
        }
    }

    internal static string SUIErrorsFormTabElements
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormTabElements", resourceCulture);
        }
    }

    internal static string SUIErrorsFormTokenColumnCondition
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormTokenColumnCondition", resourceCulture);
        }
    }

    internal static string SUIErrorsFormTokenColumnKind
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormTokenColumnKind", resourceCulture);
        }
    }

    internal static string SUIErrorsFormTokenColumnValue
    {
        get
        {
            return ResourceManager.GetString("SUIErrorsFormTokenColumnValue", resourceCulture);
        }
    }

    /// <summary>
    /// The SUIErrorUTF entries are distinct from the ErrInvalidFileEncoding entries above, even
    /// though both name the same encodings, and each property reads only its own key.
    /// </summary>
    internal static string SUIErrorUTF32Unsupported
    {
        get
        {
            return ResourceManager.GetString("SUIErrorUTF32Unsupported", resourceCulture);
        }
    }

    internal static string SUIErrorUTF7Unsupported
    {
        get
        {
            return ResourceManager.GetString("SUIErrorUTF7Unsupported", resourceCulture);
        }
    }

    internal static string SUIErrorUTF8Unsupported
    {
        get
        {
            return ResourceManager.GetString("SUIErrorUTF8Unsupported", resourceCulture);
        }
    }

    internal static string SUIGroupImportOptions
    {
        get
        {
            return ResourceManager.GetString("SUIGroupImportOptions", resourceCulture);
        }
    }

    internal static string SUIImportFormCaption
    {
        get
        {
            return ResourceManager.GetString("SUIImportFormCaption", resourceCulture);
        }
    }

    internal static string SUILabelFormatDescription
    {
        get
        {
            return ResourceManager.GetString("SUILabelFormatDescription", resourceCulture);
        }
    }

    internal static string SUILabelModels
    {
        get
        {
            return ResourceManager.GetString("SUILabelModels", resourceCulture);
        }
    }

    internal static string SUILabelPointLabelStyle
    {
        get
        {
            return ResourceManager.GetString("SUILabelPointLabelStyle", resourceCulture);
        }
    }

    internal static string SUILabelPointStyle
    {
        get
        {
            return ResourceManager.GetString("SUILabelPointStyle", resourceCulture);
        }
    }

    internal static string SUILabelStringName
    {
        get
        {
            return ResourceManager.GetString("SUILabelStringName", resourceCulture);
        }
    }

    internal static string SUILabelStrings
    {
        get
        {
            return ResourceManager.GetString("SUILabelStrings", resourceCulture);
        }
    }

    internal static string SUILabelStringType
    {
        get
        {
            return ResourceManager.GetString("SUILabelStringType", resourceCulture);
        }
    }

    internal static string SUILabelSurfaceDisplayStyle
    {
        get
        {
            return ResourceManager.GetString("SUILabelSurfaceDisplayStyle", resourceCulture);
        }
    }

    /// <summary>
    /// The layer button and column entries are plain captions, and none of these getters reads or
    /// changes layer data.
    /// </summary>
    internal static string SUILayerButtonEdit
    {
        get
        {
            return ResourceManager.GetString("SUILayerButtonEdit", resourceCulture);
        }
    }

    internal static string SUILayerButtonLoad
    {
        get
        {
            return ResourceManager.GetString("SUILayerButtonLoad", resourceCulture);
        }
    }

    internal static string SUILayerColumnLayerColor
    {
        get
        {
            return ResourceManager.GetString("SUILayerColumnLayerColor", resourceCulture);
        }
    }

    internal static string SUILayerColumnLayerName
    {
        get
        {
            return ResourceManager.GetString("SUILayerColumnLayerName", resourceCulture);
        }
    }

    internal static string SUILayerColumnMask
    {
        get
        {
            return ResourceManager.GetString("SUILayerColumnMask", resourceCulture);
        }
    }

    internal static string SUILayerOptions
    {
        get
        {
            return ResourceManager.GetString("SUILayerOptions", resourceCulture);
        }
    }

    /// <summary>
    /// The select and deselect menu entries come in matching pairs of separate keys, and each
    /// getter returns only its own half.
    /// </summary>
    internal static string SUIMenuItemDeselectAllElements
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemDeselectAllElements", resourceCulture);
        }
    }

    internal static string SUIMenuItemDeselectAllModels
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemDeselectAllModels", resourceCulture);
        }
    }

    internal static string SUIMenuItemDeselectAllStringsInModel
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemDeselectAllStringsInModel", resourceCulture);
        }
    }

    internal static string SUIMenuItemSelectAllElements
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemSelectAllElements", resourceCulture);
        }
    }

    internal static string SUIMenuItemSelectAllModels
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemSelectAllModels", resourceCulture);
        }
    }

    internal static string SUIMenuItemSelectAllStringsInModel
    {
        get
        {
            return ResourceManager.GetString("SUIMenuItemSelectAllStringsInModel", resourceCulture);
        }
    }

    internal static string SUIMsgBoxCaptionScannerWarnings
    {
        get
        {
            return ResourceManager.GetString("SUIMsgBoxCaptionScannerWarnings", resourceCulture);
        }
    }

    internal static string SUIMsgBoxScannerWarnings
    {
        get
        {
            return ResourceManager.GetString("SUIMsgBoxScannerWarnings", resourceCulture);
        }
    }

    /// <summary>
    /// The three import-complete entries are separate keys for plain, with-errors and with-warnings
    /// outcomes. Which one is shown is decided outside this class.
    /// </summary>
    internal static string SUIMsgImportComplete
    {
        get
        {
            return ResourceManager.GetString("SUIMsgImportComplete", resourceCulture);
        }
    }

    internal static string SUIMsgImportCompleteWithErrors
    {
        get
        {
            return ResourceManager.GetString("SUIMsgImportCompleteWithErrors", resourceCulture);
        }
    }

    internal static string SUIMsgImportCompleteWithWarnings
    {
        get
        {
            return ResourceManager.GetString("SUIMsgImportCompleteWithWarnings", resourceCulture);
        }
    }

    internal static string SUIMsgSeeLogQuestion
    {
        get
        {
            return ResourceManager.GetString("SUIMsgSeeLogQuestion", resourceCulture);
        }
    }

    internal static string SUINetworkPartsList
    {
        get
        {
            return ResourceManager.GetString("SUINetworkPartsList", resourceCulture);
        }
    }

    /// <summary>
    /// The option captions are text only, so reading them neither sets nor reads the options they
    /// describe.
    /// </summary>
    internal static string SUIOptionAddXRecords
    {
        get
        {
            return ResourceManager.GetString("SUIOptionAddXRecords", resourceCulture);
        }
    }

    internal static string SUIOptionAddXRecordsToPoints
    {
        get
        {
            return ResourceManager.GetString("SUIOptionAddXRecordsToPoints", resourceCulture);
        }
    }

    internal static string SUIOptionIgnoreDuplicateStrings
    {
        get
        {
            return ResourceManager.GetString("SUIOptionIgnoreDuplicateStrings", resourceCulture);
        }
    }

    internal static string SUIOptionIgnoreNamelessStrings
    {
        get
        {
            return ResourceManager.GetString("SUIOptionIgnoreNamelessStrings", resourceCulture);
        }
    }

    internal static string SUIOptionIgnoreOrhanStrings
    {
        get
        {
            return ResourceManager.GetString("SUIOptionIgnoreOrhanStrings", resourceCulture);
        }
    }

    internal static string SUIOptionReportCommandLine
    {
        get
        {
            return ResourceManager.GetString("SUIOptionReportCommandLine", resourceCulture);
        }
    }

    internal static string SUIOptionsDefaultColorName
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultColorName", resourceCulture);
        }
    }

    internal static string SUIOptionsDefaultModelName
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultModelName", resourceCulture);
        }
    }

    internal static string SUIOptionsDefaultNull
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultNull", resourceCulture);
        }
    }

    internal static string SUIOptionsDefaultStringName
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultStringName", resourceCulture);
        }
    }

    internal static string SUIOptionsDefaultStyleName
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultStyleName", resourceCulture);
        }
    }

    /// <summary>
    /// SUIOptionsDefaultZ returns a string. If a caller parses it as a number, the result depends
    /// on the text for the culture in effect and on the parsing culture the caller uses.
    /// </summary>
    internal static string SUIOptionsDefaultZ
    {
        get
        {
            return ResourceManager.GetString("SUIOptionsDefaultZ", resourceCulture);
        }
    }

    /// <summary>
    /// The part family and part size labels are four separate keys, two for pipes and two for
    /// structures.
    /// </summary>
    internal static string SUIPartFamilyPipesLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPartFamilyPipesLabel", resourceCulture);
        }
    }

    internal static string SUIPartFamilyStructuresLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPartFamilyStructuresLabel", resourceCulture);
        }
    }

    internal static string SUIPartSizePipesLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPartSizePipesLabel", resourceCulture);
        }
    }

    internal static string SUIPartSizeStructuresLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPartSizeStructuresLabel", resourceCulture);
        }
    }

    internal static string SUIPartsListsLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPartsListsLabel", resourceCulture);
        }
    }

    internal static string SUIPipeAttributeOptions
    {
        get
        {
            return ResourceManager.GetString("SUIPipeAttributeOptions", resourceCulture);
        }
    }

    internal static string SUIPipeLabelStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPipeLabelStyleLabel", resourceCulture);
        }
    }

    internal static string SUIPipeStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPipeStyleLabel", resourceCulture);
        }
    }

    internal static string SUIPipeStyles
    {
        get
        {
            return ResourceManager.GetString("SUIPipeStyles", resourceCulture);
        }
    }

    internal static string SUIPointFileDefaultFolder
    {
        get
        {
            return ResourceManager.GetString("SUIPointFileDefaultFolder", resourceCulture);
        }
    }

    internal static string SUIPointStyleOptions
    {
        get
        {
            return ResourceManager.GetString("SUIPointStyleOptions", resourceCulture);
        }
    }

    /// <summary>
    /// The preferred point data entries are independent captions. The order in which a caller lists
    /// them is not fixed here.
    /// </summary>
    internal static string SUIPreferredPointDataGenericPointNumber
    {
        get
        {
            return ResourceManager.GetString("SUIPreferredPointDataGenericPointNumber", resourceCulture);
        }
    }

    internal static string SUIPreferredPointDataPointData
    {
        get
        {
            return ResourceManager.GetString("SUIPreferredPointDataPointData", resourceCulture);
        }
    }

    internal static string SUIPreferredPointDataTextData
    {
        get
        {
            return ResourceManager.GetString("SUIPreferredPointDataTextData", resourceCulture);
        }
    }

    internal static string SUIPreferredPointDataTextValue
    {
        get
        {
            return ResourceManager.GetString("SUIPreferredPointDataTextValue", resourceCulture);
        }
    }

    internal static string SUIPreferredStringPointDataLabel
    {
        get
        {
            return ResourceManager.GetString("SUIPreferredStringPointDataLabel", resourceCulture);
        }
    }

    internal static string SUIProfileLabelStyleSetLabel
    {
        get
        {
            return ResourceManager.GetString("SUIProfileLabelStyleSetLabel", resourceCulture);
        }
    }

    internal static string SUIProfileStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIProfileStyleLabel", resourceCulture);
        }
    }

    internal static string SUIProfileStyles
    {
        get
        {
            return ResourceManager.GetString("SUIProfileStyles", resourceCulture);
        }
    }

    internal static string SUIProfileViewBandStyleSetLabel
    {
        get
        {
            return ResourceManager.GetString("SUIProfileViewBandStyleSetLabel", resourceCulture);
        }
    }

    internal static string SUIProfileViewStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIProfileViewStyleLabel", resourceCulture);
        }
    }

    /// <summary>
    /// The radio button captions for layers, naming, sites and surfaces are separate keys. A
    /// missing entry leaves only that one caption null.
    /// </summary>
    internal static string SUIRadioLayerAssign
    {
        get
        {
            return ResourceManager.GetString("SUIRadioLayerAssign", resourceCulture);
        }
    }

    internal static string SUIRadioLayerFromLabels
    {
        get
        {
            return ResourceManager.GetString("SUIRadioLayerFromLabels", resourceCulture);
        }
    }

    internal static string SUIRadioLayerPreModelPost
    {
        get
        {
            return ResourceManager.GetString("SUIRadioLayerPreModelPost", resourceCulture);
        }
    }

    internal static string SUIRadioNamingPostfix
    {
        get
        {
            return ResourceManager.GetString("SUIRadioNamingPostfix", resourceCulture);
        }
    }

    internal static string SUIRadioNamingPrefix
    {
        get
        {
            return ResourceManager.GetString("SUIRadioNamingPrefix", resourceCulture);
        }
    }

    internal static string SUIRadioNamingPrefixAndPostfix
    {
        get
        {
            return ResourceManager.GetString("SUIRadioNamingPrefixAndPostfix", resourceCulture);
        }
    }

    internal static string SUIRadioSiteAssign
    {
        get
        {
            return ResourceManager.GetString("SUIRadioSiteAssign", resourceCulture);
        }
    }

    internal static string SUIRadioSiteSiteless
    {
        get
        {
            return ResourceManager.GetString("SUIRadioSiteSiteless", resourceCulture);
        }
    }

    internal static string SUIRadioSitesPreModelPost
    {
        get
        {
            return ResourceManager.GetString("SUIRadioSitesPreModelPost", resourceCulture);
        }
    }

    internal static string SUIRadioSurfaceByBreaklines
    {
        get
        {
            return ResourceManager.GetString("SUIRadioSurfaceByBreaklines", resourceCulture);
        }
    }

    internal static string SUIRadioSurfaceByPointFiles
    {
        get
        {
            return ResourceManager.GetString("SUIRadioSurfaceByPointFiles", resourceCulture);
        }
    }

    internal static string SUIRegenerating
    {
        get
        {
            return ResourceManager.GetString("SUIRegenerating", resourceCulture);
        }
    }

    /// <summary>
    /// The milliseconds and seconds messages are separate entries. Picking one by elapsed time, and
    /// inserting the number, happen in calling code.
    /// </summary>
    internal static string SUIScanCompleteMsgMilliSeconds
    {
        get
        {
            return ResourceManager.GetString("SUIScanCompleteMsgMilliSeconds", resourceCulture);
        }
    }

    internal static string SUIScanCompleteMsgSeconds
    {
        get
        {
            return ResourceManager.GetString("SUIScanCompleteMsgSeconds", resourceCulture);
        }
    }

    internal static string SUISelectedElementsInModel
    {
        get
        {
            return ResourceManager.GetString("SUISelectedElementsInModel", resourceCulture);
        }
    }

    internal static string SUISelectingElements
    {
        get
        {
            return ResourceManager.GetString("SUISelectingElements", resourceCulture);
        }
    }

    internal static string SUISitesOptions
    {
        get
        {
            return ResourceManager.GetString("SUISitesOptions", resourceCulture);
        }
    }

    /// <summary>
    /// The status line text is returned as stored. Any position values are added by the caller.
    /// </summary>
    internal static string SUIStatusLinePos
    {
        get
        {
            return ResourceManager.GetString("SUIStatusLinePos", resourceCulture);
        }
    }

    internal static string SUIStructureAttributeOptions
    {
        get
        {
            return ResourceManager.GetString("SUIStructureAttributeOptions", resourceCulture);
        }
    }

    internal static string SUIStructureLabelStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIStructureLabelStyleLabel", resourceCulture);
        }
    }

    internal static string SUIStructureStyleLabel
    {
        get
        {
            return ResourceManager.GetString("SUIStructureStyleLabel", resourceCulture);
        }
    }

    internal static string SUIStructureStyles
    {
        get
        {
            return ResourceManager.GetString("SUIStructureStyles", resourceCulture);
        }
    }

    internal static string SUISurfaceCreationOptions
    {
        get
        {
            return ResourceManager.GetString("SUISurfaceCreationOptions", resourceCulture);
        }
    }

    internal static string SUISurfaceOptions
    {
        get
        {
            return ResourceManager.GetString("SUISurfaceOptions", resourceCulture);
        }
    }

    /// <summary>
    /// The tab captions resolve on each read like every other entry. Nothing here caches text per
    /// culture.
    /// </summary>
    internal static string SUITabNetworks
    {
        get
        {
            return ResourceManager.GetString("SUITabNetworks", resourceCulture);
        }
    }

    internal static string SUITabOptions
    {
        get
        {
            return ResourceManager.GetString("SUITabOptions", resourceCulture);
        }
    }

    internal static string SUITabSelection
    {
        get
        {
            return ResourceManager.GetString("SUITabSelection", resourceCulture);
        }
    }

    /// <summary>
    /// The tooltip entries follow the same lookup rules, so a tooltip and its matching caption can
    /// come from different culture levels if only one is translated.
    /// </summary>
    internal static string SUIToolTipElementType
    {
        get
        {
            return ResourceManager.GetString("SUIToolTipElementType", resourceCulture);
        }
    }

    internal static string SUIToolTipSelection
    {
        get
        {
            return ResourceManager.GetString("SUIToolTipSelection", resourceCulture);
        }
    }

    internal static string SUIToolTipSelectionMask
    {
        get
        {
            return ResourceManager.GetString("SUIToolTipSelectionMask", resourceCulture);
        }
    }

    internal static string SUIUseNearestPartSize
    {
        get
        {
            return ResourceManager.GetString("SUIUseNearestPartSize", resourceCulture);
        }
    }

    internal static string SUIUsePipeAttributes
    {
        get
        {
            return ResourceManager.GetString("SUIUsePipeAttributes", resourceCulture);
        }
    }

    internal static string SUIUseStructureAttributes
    {
        get
        {
            return ResourceManager.GetString("SUIUseStructureAttributes", resourceCulture);
        }
    }

    /// <summary>
    /// SUIWarningImporter and SUIWarningImporterMissingTableFile are independent keys, so the
    /// second does not include or depend on the first.
    /// </summary>
    internal static string SUIWarningImporter
    {
        get
        {
            return ResourceManager.GetString("SUIWarningImporter", resourceCulture);
        }
    }

    internal static string SUIWarningImporterMissingTableFile
    {
        get
        {
            return ResourceManager.GetString("SUIWarningImporterMissingTableFile", resourceCulture);
        }
    }

    internal static string SUIXRecordOptions
    {
        get
        {
            return ResourceManager.GetString("SUIXRecordOptions", resourceCulture);
        }
    }

    /// <summary>
    /// XRecordItem and XRecordItems are separate singular and plural keys. Choosing between them by
    /// count is left to whoever reads them.
    /// </summary>
    internal static string XRecordItem
    {
        get
        {
            return ResourceManager.GetString("XRecordItem", resourceCulture);
        }
    }

    internal static string XRecordItems
    {
        get
        {
            return ResourceManager.GetString("XRecordItems", resourceCulture);
        }
    }
}
