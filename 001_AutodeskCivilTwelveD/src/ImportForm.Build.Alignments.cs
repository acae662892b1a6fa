/*
 * Turns imported string records into Civil 3D alignments. There is one method per source kind:
 * super alignments carry explicit horizontal geometry, while alignments and pipelines carry
 * horizontal intersection points. Each method follows the same sequence. It makes the name unique
 * against the shared _alignmentNames set and resolves the layer, spiral type and site from
 * Gio.OptionsImport. It then creates and fills the alignment inside one transaction, commits, and
 * optionally attaches extended data. Finally it calls the matching BuildProfile overload when
 * vertical data is present. Any failure stores a message in elm.CannotBuildReason and makes the
 * method return false.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.CVE.Data.TwelveD;
using Ignytion.Math.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Autodesk.Civil.TwelveD
{
    public partial class ImportForm : Form
    {
        /// <summary>
        /// Builds one alignment from a super string, whose horizontal data may come in three forms:
        /// typed geometry records, per-point radii, or bare points. Returns true only when the
        /// alignment, its extended data and any profile were all created without error. A failed
        /// build after the name step still leaves that name reserved in _alignmentNames.
        /// </summary>
        private bool BuildSuperAlignment(StringModel mdl, StringSuperAlignment elm)
        {
            // Set by any later failure; it also blocks the profile step, and its inverse is the
            // return value.
            bool hasPartialData = false;
            ObjectId alignmentId = ObjectId.Null;
            // The null-or-empty test below looks at the raw elm.Name, not at the sanitized result,
            // so an unnamed string becomes "noname".
            string alignName = SanitizeC3DObjectName(elm.Name);
            if (string.IsNullOrEmpty(elm.Name))
            {
                alignName = "noname";
            }

            // May need to iterate over more alignments to check for uniqueness in the new model
            string alignNameUpper = alignName.ToUpperInvariant();
            // Suffixes are tried from 1 upward until the upper-cased candidate is free. For
            // example, with "MAIN" and "MAIN (1)" already taken, "Main" becomes "Main (2)".
            if (_alignmentNames.Contains(alignNameUpper))
            {
                int dupCount = 0;
                while (true)
                {
                    dupCount++;
                    alignNameUpper = string.Format("{0} ({1})", alignName, dupCount).ToUpperInvariant();
                    if (!_alignmentNames.Contains(alignNameUpper)) { break; }
                }

                // The suffix is appended to the original-case name, so only the lookup is
                // case-insensitive.
                alignName = alignName + " (" + dupCount + ")";
            }

            // The name is stored upper-cased so that later comparisons against this shared set
            // ignore case. It is stored before the alignment exists, so the name stays reserved
            // even if creation fails.
            _alignmentNames.Add(alignName.ToUpperInvariant());

            // Layer
            string layerName = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);

            // Alignment Spiral Type
            SpiralType spiralType = SpiralType.Clothoid;
            // Any option value without a case here leaves the Clothoid default in place.
            switch (Gio.OptionsImport.AlignmentSpiralType)
            {
                case AlignmentSpiralTypes.BiQuadratic:
                    spiralType = SpiralType.BiQuadratic;
                    break;
                case AlignmentSpiralTypes.Bloss:
                    spiralType = SpiralType.Bloss;
                    break;
                case AlignmentSpiralTypes.Clothoid:
                    spiralType = SpiralType.Clothoid;
                    break;
                case AlignmentSpiralTypes.CubicParabola:
                    spiralType = SpiralType.CubicParabola;
                    break;
                case AlignmentSpiralTypes.JapCubic:
                    spiralType = SpiralType.JapaneseCubic;
                    break;
                case AlignmentSpiralTypes.SineHalfWave:
                    spiralType = SpiralType.SineHalfWave;
                    break;
                case AlignmentSpiralTypes.Sinusoidal:
                    spiralType = SpiralType.Sinusoidal;
                    break;
            }

            // Site
            string siteName = string.Empty;
            switch (Gio.OptionsImport.SiteAssignment)
            {
                case SiteAssignments.FromStringWithVariables:
                    // Each placeholder is replaced literally; for example "*modelname*-site" with
                    // model "Roads" gives "Roads-site".
                    siteName = Gio.OptionsImport.SiteWithVariables.Replace("*modelname*", mdl.Name).Replace("*stringlabel*", elm.Name).Replace("*stringtype*", elm.ElementType.ToString());
                    break;
                case SiteAssignments.Assignment:
                    siteName = Gio.OptionsImport.SiteToAssign;
                    break;
                case SiteAssignments.Siteless:
                    break;
            }

            // Siteless, or a template that resolves to nothing, leaves siteName empty, and that
            // empty string is passed to Alignment.Create unchanged.
            if (!string.IsNullOrEmpty(siteName))
            {
                //Check if Site exists?
                GetOrCreateSite(siteName);
            }

            // Bearings in the source are in degrees, but the spiral intersection calculation takes
            // radians.
            double deg2Rad = (Math.PI / 180);
            double defaultZ = Gio.OptionsImport.DefaultZ;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;
            // This single transaction covers creation and geometry. The finally block disposes it
            // on every path, including the early return for a bad spiral.
            Transaction transaction = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            try
            {
                // Alignment.Create returns an id only; the object must be opened for write before
                // entities can be added.
                ObjectId id = Alignment.Create(civilDocument, alignName, siteName, layerName, Gio.OptionsImport.AlignmentStyleName, Gio.OptionsImport.AlignmentLabelStyleName);

                Alignment align = transaction.GetObject(id, OpenMode.ForWrite) as Alignment;
                alignmentId = align.Id;

                // The start station of the new alignment is taken from the string's chainage.
                align.ReferencePointStation = elm.Chainage;
                // Tracks the most recently added entity. Spirals and major curves attach to it by
                // id, and 0 is passed when nothing has been added yet.
                AlignmentEntity prev = null;
                AlignmentGeoHorData hD = elm.HorizontalData;
                // The forms are checked in order of precedence: typed geometry first, then
                // per-point radii, then straight segments through the points.
                if (hD.Geometry.Count > 0)
                {
                    // Record i describes the segment from Data[i] to Data[i + 1], so the loop
                    // stops one short of the record count.
                    for (int i = 0; i < hD.Geometry.Count - 1; i++)
                    {
                        Point3d startPoint = new Point3d(hD.Data[i].X, hD.Data[i].Y, defaultZ);
                        Point3d endPoint = new Point3d(hD.Data[i + 1].X, hD.Data[i + 1].Y, defaultZ);
                        bool clockWise = true;
                        switch (hD.Geometry[i].HorizontalType)
                        {
                            // Unknown records add nothing and leave prev unchanged, so the next
                            // spiral attaches to the entity before the joint.
                            case AlignmentGeoHorType.Unknown:
                                // Skip Joints
                                break;
                            case AlignmentGeoHorType.Straight:
                                prev = align.Entities.AddFixedLine(startPoint, endPoint);
                                break;
                            case AlignmentGeoHorType.Arc:
                                var curveEntity = hD.Geometry[i] as AlignmentGeoHorArc;
                                // A negative radius marks an anticlockwise arc; the curve itself
                                // is given the magnitude.
                                if (curveEntity.Radius < 0) { clockWise = false; }
                                prev = align.Entities.AddFixedCurve(startPoint, endPoint, Math.Abs(curveEntity.Radius), clockWise);
                                break;
                            case AlignmentGeoHorType.Spiral:

                                var spiralEntity = hD.Geometry[i] as AlignmentGeoHorSpiral;
                                // A spiral with no curvature at either end cannot be placed. The
                                // whole alignment is abandoned and the reason is stored on the
                                // element.
                                if (spiralEntity.R1 == 0.0 && spiralEntity.R2 == 0.0)
                                {
                                    elm.CannotBuildReason = Localizer.GetString("ErrFailedAlignmntSpiralRadiiBothZero");
                                    transaction.Abort();
                                    return false;
                                }

                                // Radius < 0 is Anti-Clockwise
                                // Leading == Left, Radius > 0 is Anti-Clockwise
                                // This is a catch for a altered definition within the ASEX or XML. May remove in future.
                                if (spiralEntity.R1 < 0 || spiralEntity.R2 < 0) { clockWise = false; }

                                // Leading 0 inverts whatever direction the radius signs gave. For
                                // example, a negative R1 gives anticlockwise, and with Leading 0
                                // that becomes clockwise.
                                if (spiralEntity.Leading == 0) { clockWise = !clockWise; }

                                // Bearing conversion
                                double tangentStart;
                                double tangentEnd;
                                double startRadius;
                                double endRadius;

                                // Source bearings are converted into angles for the intersection
                                // calculation. With Leading 1 and A1 = 30, tangentStart = (−30 +
                                // 90)° = 60°, about 1.047 rad. Otherwise the ends are swapped: A2
                                // = 30 gives (−30 − 90)° = −120°, and R2 becomes the start radius.
                                if (spiralEntity.Leading == 1)
                                {
                                    tangentStart = (-spiralEntity.A1 + 90.0) * deg2Rad;
                                    tangentEnd = (-spiralEntity.A2 + 90.0) * deg2Rad;
                                    startRadius = spiralEntity.R1;
                                    endRadius = spiralEntity.R2;
                                }
                                else
                                {
                                    tangentStart = (-spiralEntity.A2 - 90.0) * deg2Rad;
                                    tangentEnd = (-spiralEntity.A1 - 90.0) * deg2Rad;
                                    startRadius = spiralEntity.R2;
                                    endRadius = spiralEntity.R1;
                                }

                                // A zero radius means a straight end, so it is replaced by
                                // infinity before being passed on as a magnitude.
                                if (startRadius == 0.0 || endRadius == 0.0)
                                {
                                    if (startRadius == 0.0) { startRadius = double.PositiveInfinity; }
                                    if (endRadius == 0.0) { endRadius = double.PositiveInfinity; }
                                }
                                else
                                {
                                    bool startRadiusIsClockwise = false;
                                    bool endRadiusIsClockwise = false;

                                    if (startRadius < 0)
                                    {
                                        startRadiusIsClockwise = true;
                                    }
                                    if (endRadius < 0)
                                    {
                                        endRadiusIsClockwise = true;
                                    }

                                    // When the end radii have opposite signs, the end with the
                                    // larger magnitude is treated as straight. For example, start
                                    // −500 and end 200 give start = +∞ and end 200. Equal
                                    // magnitudes are left as they are.
                                    if ((startRadiusIsClockwise != endRadiusIsClockwise))
                                    {
                                        if (Math.Abs(startRadius) > Math.Abs(endRadius))
                                        {
                                            startRadius = double.PositiveInfinity;
                                        }
                                        else if (Math.Abs(endRadius) > Math.Abs(startRadius))
                                        {
                                            endRadius = double.PositiveInfinity;
                                        }
                                    }
                                }

                                // The point of intersection comes from the two end points and the
                                // two tangent angles. The final argument, 100000, is passed
                                // through unchanged.
                                Point3d pointOfIntersection = new Point3d(CalculatePointOfIntersection(startPoint.ToArray(), endPoint.ToArray(), tangentStart, tangentEnd, 100000));

                                // The spiral length is the difference of the two recorded lengths.
                                // For example, L1 = 20 and L2 = 80 give 60.
                                double length = spiralEntity.L2-spiralEntity.L1;

                                // The spiral is fixed by its start point and the intersection
                                // point, and attached to the previous entity when there is one.
                                prev = align.Entities.AddFixedSpiral(prev?.EntityId ?? 0, startPoint, pointOfIntersection, Math.Abs(startRadius), Math.Abs(endRadius), length, clockWise, spiralType);

                                break;
                        }
                    }
                }
                else if (hD.RadiusData.Count > 0)
                {
                    // In this branch, RadiusData[i] decides the type of the segment from Data[i]
                    // to Data[i + 1].
                    for (int i = 0; i < hD.RadiusData.Count - 1; i++)
                    {
                        Point3d startPoint = new Point3d(hD.Data[i].X, hD.Data[i].Y, defaultZ);
                        Point3d endPoint = new Point3d(hD.Data[i + 1].X, hD.Data[i + 1].Y, defaultZ);

                        double radius = hD.RadiusData[i];

                        AlignmentGeoHorType geoHorType = AlignmentGeoHorType.Straight;
                        // A radius of exactly 0 gives a straight line; any other value gives a
                        // curve whose sign sets the direction.
                        if (radius != 0)
                        {
                            geoHorType = AlignmentGeoHorType.Curve;
                        }

                        switch (geoHorType)
                        {
                            case AlignmentGeoHorType.Straight:
                                prev = align.Entities.AddFixedLine(startPoint, endPoint);
                                break;
                            case AlignmentGeoHorType.Curve:
                                var clockWise = true;
                                if (radius < 0) { clockWise = false; }

                                var isMajor = false;
                                // MajorData is optional. When it is empty, every curve in this
                                // branch is built as a minor arc.
                                if (hD.MajorData.Count > 0)
                                {
                                    if (hD.MajorData[i] == true)
                                    {
                                        isMajor = true;
                                    }
                                }

                                // Major arcs use the overload that takes the previous entity id
                                // and the major flag. Minor arcs use the plain two-point form.
                                if (isMajor)
                                {
                                    prev = align.Entities.AddFixedCurve(prev?.EntityId ?? 0, startPoint, endPoint, Math.Abs(radius), clockWise, isMajor);
                                }
                                else
                                {
                                    prev = align.Entities.AddFixedCurve(startPoint, endPoint, Math.Abs(radius), clockWise);
                                }

                                break;
                        }
                    }
                }
                else
                {
                    // With neither geometry nor radii, the points are joined by straight lines
                    // only.
                    for (int i = 0; i < hD.Data.Count - 1; i++)
                    {
                        Point3d startPoint = new Point3d(hD.Data[i].X, hD.Data[i].Y, defaultZ);
                        Point3d endPoint = new Point3d(hD.Data[i + 1].X, hD.Data[i + 1].Y, defaultZ);

                        prev = align.Entities.AddFixedLine(startPoint, endPoint);
                    }
                }

                // The geometry is committed before extended data is attached, so a failure in
                // AssignExtendedData still leaves the alignment in the drawing.
                transaction.Commit();

                if (alignmentId != ObjectId.Null)
                {
                    if (Gio.OptionsImport.AddXRecordData)
                    {
                        // A failure here reports partial data, which also stops the profile from
                        // being built.
                        if(AssignExtendedData(alignmentId, mdl, elm, Gio.OptionsImport) == false)
                        {
                            elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                            hasPartialData = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from creation or geometry aborts everything in the transaction and
                // keeps the exception message as the element's reason.
                transaction.Abort();
                elm.CannotBuildReason = ex.Message;
                hasPartialData = true;
            }
            finally
            {
                transaction.Dispose();
            }

            // A profile needs at least two vertical points, since its segments join consecutive
            // points.
            if (elm.VerticalData is not null)
            {
                if ((elm.VerticalData.Data.Count > 1) && !hasPartialData)
                {
                    // Reached only after a clean alignment build, so alignmentId refers to a
                    // committed alignment.
                    if (!BuildProfile(mdl, elm, alignmentId, layerName))
                    {
                        elm.CannotBuildReason = Localizer.GetString("ErrFailedToBuildProfile");
                        hasPartialData = true;
                    }
                }
            }

            // True only when nothing above set the partial-data flag.
            return !hasPartialData;
        }

        /// <summary>
        /// Builds an alignment from horizontal intersection points. It first lays straight lines
        /// between consecutive points, then inserts a curve or a spiral–curve–spiral group at each
        /// interior point that asks for one. Naming, layer, spiral type, site and error handling
        /// match BuildSuperAlignment. A profile is attempted when vertical intersection data is
        /// present.
        /// </summary>
        private bool BuildAlignment(StringModel mdl, StringAlignment elm)
        {
            bool hasPartialData = false;
            ObjectId alignmentId = ObjectId.Null;
            string alignName = SanitizeC3DObjectName(elm.Name);
            if (string.IsNullOrEmpty(elm.Name))
            {
                alignName = "noname";
            }

            // May need to iterate over more alignments to check for uniqueness in the new model
            string alignNameUpper = alignName.ToUpperInvariant();
            if (_alignmentNames.Contains(alignNameUpper))
            {
                int dupCount = 0;
                while (true)
                {
                    dupCount++;
                    alignNameUpper = string.Format("{0} ({1})", alignName, dupCount).ToUpperInvariant();
                    if (!_alignmentNames.Contains(alignNameUpper)) { break; }
                }

                alignName = alignName + " (" + dupCount + ")";
            }

            _alignmentNames.Add(alignName.ToUpperInvariant());

            // Layer
            string layerName = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);

            // Alignment Spiral Type
            SpiralType spiralType = SpiralType.Clothoid;
            switch (Gio.OptionsImport.AlignmentSpiralType)
            {
                case AlignmentSpiralTypes.BiQuadratic:
                    spiralType = SpiralType.BiQuadratic;
                    break;
                case AlignmentSpiralTypes.Bloss:
                    spiralType = SpiralType.Bloss;
                    break;
                case AlignmentSpiralTypes.Clothoid:
                    spiralType = SpiralType.Clothoid;
                    break;
                case AlignmentSpiralTypes.CubicParabola:
                    spiralType = SpiralType.CubicParabola;
                    break;
                case AlignmentSpiralTypes.JapCubic:
                    spiralType = SpiralType.JapaneseCubic;
                    break;
                case AlignmentSpiralTypes.SineHalfWave:
                    spiralType = SpiralType.SineHalfWave;
                    break;
                case AlignmentSpiralTypes.Sinusoidal:
                    spiralType = SpiralType.Sinusoidal;
                    break;
            }

            // Site
            string siteName = string.Empty;
            switch (Gio.OptionsImport.SiteAssignment)
            {
                case SiteAssignments.FromStringWithVariables:
                    siteName = Gio.OptionsImport.SiteWithVariables.Replace("*modelname*", mdl.Name).Replace("*stringlabel*", elm.Name).Replace("*stringtype*", elm.ElementType.ToString());
                    break;
                case SiteAssignments.Assignment:
                    siteName = Gio.OptionsImport.SiteToAssign;
                    break;
                case SiteAssignments.Siteless:
                    break;
            }

            if (!string.IsNullOrEmpty(siteName))
            {
                //Check if Site exists?
                GetOrCreateSite(siteName);
            }

            double defaultZ = Gio.OptionsImport.DefaultZ;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;
            Transaction transaction = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            try
            {
                ObjectId id = Alignment.Create(civilDocument, alignName, siteName, layerName, Gio.OptionsImport.AlignmentStyleName, Gio.OptionsImport.AlignmentLabelStyleName);

                Alignment align = transaction.GetObject(id, OpenMode.ForWrite) as Alignment;
                alignmentId = align.Id;

                align.ReferencePointStation = elm.Chainage;

                // Data given is intersection points (hips) so add lines between every HIP
                List<AlignmentLine> alignmentEntities = new List<AlignmentLine>();
                for (int h = 0; h < elm.HipData.Count - 1; h++)
                {
                    Vec2D start = elm.HipData[h].Coordinate;
                    Vec2D end = elm.HipData[h + 1].Coordinate;

                    AlignmentLine entity = align.Entities.AddFixedLine(new Point3d(start.X, start.Y, defaultZ), new Point3d(end.X, end.Y, defaultZ));
                    alignmentEntities.Add(entity);
                }

                // Now go back through the hips with spirals specified, applying the curves
                if (alignmentEntities.Count > 1)
                {
                    // Only interior points can carry a curve. Point h joins line h − 1 to line h,
                    // so 4 points give curves at points 1 and 2 only.
                    for (int h = 1; h < elm.HipData.Count - 1; h++)
                    {
                        StringAlignment.HipRecord hip = elm.HipData[h];

                        // A point with no spiral lengths and zero radius is a plain angle point
                        // and stays unfilleted.
                        if (!hip.UseLeftSpiralLength && !hip.UseRightSpiralLength && hip.Radius == 0) { continue; }

                        // Entity ids come from the line list, whose index h lines up with the line
                        // starting at point h.
                        int previousLineId = alignmentEntities[h - 1].EntityId;
                        int currentLineId = alignmentEntities[h].EntityId;

                        //If the spiral params are used, the radius is set variesFS
                        if (hip.UseLeftSpiralLength || hip.UseRightSpiralLength)
                        {
                            // Either spiral flag selects the spiral–curve–spiral form, with the
                            // lengths given as spiral lengths and the radius given as a magnitude.
                            align.Entities.AddFreeSCS(previousLineId, currentLineId, hip.LeftSpiralLength, hip.RightSpiralLength, SpiralParamType.Length, Math.Abs(hip.Radius), false, spiralType);
                        }
                        else //No spiral params may add a varies F circular curve
                        {
                            // Without spiral flags, a circular curve of the given radius joins the
                            // two lines.
                            align.Entities.AddFreeCurve(previousLineId, currentLineId, Math.Abs(hip.Radius), CurveParamType.Radius, false, CurveType.Compound);
                        }
                    }
                }

                transaction.Commit();

                if (alignmentId != ObjectId.Null)
                {
                    if (Gio.OptionsImport.AddXRecordData)
                    {
                        if (AssignExtendedData(alignmentId, mdl, elm, Gio.OptionsImport) == false)
                        {
                            elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                            hasPartialData = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                transaction.Abort();
                elm.CannotBuildReason = ex.Message;
                hasPartialData = true;
            }
            finally
            {
                transaction.Dispose();
            }

            // The profile step runs only for a clean alignment that has at least one vertical
            // intersection record.
            if (elm.VipData.Count > 0 && !hasPartialData)
            {
                if (!BuildProfile(mdl, elm, alignmentId, layerName))
                {
                    elm.CannotBuildReason = Localizer.GetString("ErrFailedToBuildProfile");
                    hasPartialData = true;
                }
            }

            return !hasPartialData;
        }

        /// <summary>
        /// Builds an alignment from a pipeline's horizontal intersection points. The steps, naming
        /// rules and failure handling are the same as BuildAlignment, applied to StringPipeline
        /// records, and it ends with the pipeline overload of BuildProfile.
        /// </summary>
        private bool BuildPipeline(StringModel mdl, StringPipeline elm)
        {
            bool hasPartialData = false;
            ObjectId alignmentId = ObjectId.Null;
            string alignName = SanitizeC3DObjectName(elm.Name);
            if (string.IsNullOrEmpty(elm.Name))
            {
                alignName = "noname";
            }

            // May need to iterate over more alignments to check for uniqueness in the new model
            string alignNameUpper = alignName.ToUpperInvariant();
            if (_alignmentNames.Contains(alignNameUpper))
            {
                int dupCount = 0;
                while (true)
                {
                    dupCount++;
                    alignNameUpper = string.Format("{0} ({1})", alignName, dupCount).ToUpperInvariant();
                    if (!_alignmentNames.Contains(alignNameUpper)) { break; }
                }

                alignName = alignName + " (" + dupCount + ")";
            }

            _alignmentNames.Add(alignName.ToUpperInvariant());

            // Layer
            string layerName = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);

            // Alignment Spiral Type
            SpiralType spiralType = SpiralType.Clothoid;
            switch (Gio.OptionsImport.AlignmentSpiralType)
            {
                case AlignmentSpiralTypes.BiQuadratic:
                    spiralType = SpiralType.BiQuadratic;
                    break;
                case AlignmentSpiralTypes.Bloss:
                    spiralType = SpiralType.Bloss;
                    break;
                case AlignmentSpiralTypes.Clothoid:
                    spiralType = SpiralType.Clothoid;
                    break;
                case AlignmentSpiralTypes.CubicParabola:
                    spiralType = SpiralType.CubicParabola;
                    break;
                case AlignmentSpiralTypes.JapCubic:
                    spiralType = SpiralType.JapaneseCubic;
                    break;
                case AlignmentSpiralTypes.SineHalfWave:
                    spiralType = SpiralType.SineHalfWave;
                    break;
                case AlignmentSpiralTypes.Sinusoidal:
                    spiralType = SpiralType.Sinusoidal;
                    break;
            }

            // Site
            string siteName = string.Empty;
            switch (Gio.OptionsImport.SiteAssignment)
            {
                case SiteAssignments.FromStringWithVariables:
                    siteName = Gio.OptionsImport.SiteWithVariables.Replace("*modelname*", mdl.Name).Replace("*stringlabel*", elm.Name).Replace("*stringtype*", elm.ElementType.ToString());
                    break;
                case SiteAssignments.Assignment:
                    siteName = Gio.OptionsImport.SiteToAssign;
                    break;
                case SiteAssignments.Siteless:
                    break;
            }

            if (!string.IsNullOrEmpty(siteName))
            {
                //Check if Site exists?
                GetOrCreateSite(siteName);
            }

            double defaultZ = Gio.OptionsImport.DefaultZ;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;
            Transaction transaction = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            try
            {
                ObjectId id = Alignment.Create(civilDocument, alignName, siteName, layerName, Gio.OptionsImport.AlignmentStyleName, Gio.OptionsImport.AlignmentLabelStyleName);

                Alignment align = transaction.GetObject(id, OpenMode.ForWrite) as Alignment;
                alignmentId = align.Id;

                align.ReferencePointStation = elm.Chainage;

                // Data given is intersection points (hips) so add lines between every HIP
                List<AlignmentLine> alignmentEntities = new List<AlignmentLine>();
                // Lines are laid between consecutive points first, so curves can later be fitted
                // between lines by entity id.
                for (int h = 0; h < elm.HipData.Count - 1; h++)
                {
                    Vec2D start = elm.HipData[h].Coordinate;
                    Vec2D end = elm.HipData[h + 1].Coordinate;

                    AlignmentLine entity = align.Entities.AddFixedLine(new Point3d(start.X, start.Y, defaultZ), new Point3d(end.X, end.Y, defaultZ));
                    alignmentEntities.Add(entity);
                }

                // Now go back through the hips with spirals specified, applying the curves
                if (alignmentEntities.Count > 1)
                {
                    // Each interior point h fits its curve between line h − 1 and line h.
                    for (int h = 1; h < elm.HipData.Count - 1; h++)
                    {
                        StringPipeline.HipRecord hip = elm.HipData[h];

                        if (!hip.UseLeftSpiralLength && !hip.UseRightSpiralLength && hip.Radius == 0) { continue; }

                        int previousLineId = alignmentEntities[h - 1].EntityId;
                        int currentLineId = alignmentEntities[h].EntityId;

                        //If the spiral params are used, the radius is set variesFS
                        if (hip.UseLeftSpiralLength || hip.UseRightSpiralLength)
                        {
                            align.Entities.AddFreeSCS(previousLineId, currentLineId, hip.LeftSpiralLength, hip.RightSpiralLength, SpiralParamType.Length, Math.Abs(hip.Radius), false, spiralType);
                        }
                        else //No spiral params may add a varies F circular curve
                        {
                            align.Entities.AddFreeCurve(previousLineId, currentLineId, Math.Abs(hip.Radius), CurveParamType.Radius, false, CurveType.Compound);
                        }
                    }
                }

                transaction.Commit();

                if (alignmentId != ObjectId.Null)
                {
                    if (Gio.OptionsImport.AddXRecordData)
                    {
                        if (AssignExtendedData(alignmentId, mdl, elm, Gio.OptionsImport) == false)
                        {
                            elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
                            hasPartialData = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                transaction.Abort();
                elm.CannotBuildReason = ex.Message;
                hasPartialData = true;
            }
            finally
            {
                transaction.Dispose();
            }

            // The pipeline profile is attempted only when no earlier step failed and vertical
            // intersection records exist.
            if (elm.VipData.Count > 0 && !hasPartialData)
            {
                if (!BuildProfile(mdl, elm, alignmentId, layerName))
                {
                    elm.CannotBuildReason = Localizer.GetString("ErrFailedToBuildProfile");
                    hasPartialData = true;
                }
            }

            return !hasPartialData;
        }
    }
}
