/*
 * Builds vertical profiles and profile views for alignments created during import, and holds
 * helpers for unique naming, pipe networks and point import. Each BuildProfile overload opens an
 * alignment committed by the alignment builders and derives unique profile and view names from the
 * shared name sets. It creates the profile and view, fills the profile from the element's vertical
 * data, commits, and then optionally attaches extended data. The network helper finds the pipe
 * network recorded for a model or creates one, and the point builder adds a super string's visible
 * points to the point database with descriptions and styles.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Cad = Autodesk.AutoCAD.ApplicationServices.Core;
using cDb = Autodesk.AutoCAD.DatabaseServices;
using cGm = Autodesk.AutoCAD.Geometry;
using cTr = Autodesk.AutoCAD.DatabaseServices;

using Autodesk.BELRETEC.Interop.Land;

using r12 = Autodesk.CVE.Data.TwelveD;

namespace Autodesk.Civil.TwelveD
{
	public partial class ImportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the profile for a super alignment from its vertical data, using the same three
		/// forms as the horizontal data: typed geometry, per-point radii or bare points. Returns
		/// false on any exception, leaving the reason for the caller to set, or on an extended-data
		/// failure, which sets the reason itself.
		/// </summary>
		private bool BuildProfile(r12.StringModel mdl, r12.StringSuperAlignment elm, ObjectId alignmentId, string layerName)
		{
			bool failed = false;
			var activeDocument = Civil.ApplicationServices.CivilApplication.ActiveDocument;
			cTr.Transaction tr = Cad.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
			try
			{
				var alig = tr.GetObject(alignmentId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;

				string newAlignmentProfileName = alig.Name;
				// For example, if "ROAD" is taken, the profile for alignment "Road" is named "Road
				// (1)", or the first free suffix above that.
				if (_alignmentProfileNames.Contains(newAlignmentProfileName.ToUpperInvariant()))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileName = string.Format("{0} ({1})", alig.Name, cnt).ToUpperInvariant();
					} while (_alignmentProfileNames.Contains(newAlignmentProfileName));
					newAlignmentProfileName = alig.Name + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileNames.Add(newAlignmentProfileName.ToUpperInvariant());

				// Profile view names are tracked in their own set, so a profile and its view may
				// share a name.
				string newAlignmentProfileViewName = alig.Name;
				string newAlignmentProfileViewNameUpper = newAlignmentProfileViewName.ToUpperInvariant();
				if (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileViewNameUpper = string.Format("{0} ({1})", newAlignmentProfileViewName, cnt).ToUpperInvariant();
					} while (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper));
					newAlignmentProfileViewName = newAlignmentProfileViewName + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileViewNames.Add(newAlignmentProfileViewName.ToUpperInvariant());

				// The profile is attached to the alignment by name, which is unique because the
				// alignment builders made it so.
				var profId = Autodesk.Civil.DatabaseServices.Profile.CreateByLayout(newAlignmentProfileName, activeDocument, alig.Name, layerName, Gio.OptionsImport.ProfileStyleName, Gio.OptionsImport.ProfileLabelStyleSetName);
				var prof = tr.GetObject(profId, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Profile;

				// Band and view styles are read from the form's combo boxes at build time, so both
				// must have a selection.
				var bandStyleSetId = ((ComboBoxValue)_cbProfileViewBandStyleSet.SelectedItem).Id;

				var profViewStyleId = ((ComboBoxValue)_cbProfileViewStyle.SelectedItem).Id;

				// The view is placed at the lower-left corner of the alignment's extents.
				var profViewId = Autodesk.Civil.DatabaseServices.ProfileView.Create(alig.ObjectId, alig.Bounds.Value.MinPoint, newAlignmentProfileViewName, bandStyleSetId, profViewStyleId);

				/// Build the profile

				var vertData = elm.VerticalData;
				if (vertData.Geometry.Count > 0)
				{
					for (int i = 0; i < vertData.Geometry.Count - 1; i++)
					{
						cGm.Point2d startPoint = new cGm.Point2d(vertData.Data[i].X, vertData.Data[i].Y);
						cGm.Point2d endPoint = new cGm.Point2d(vertData.Data[i + 1].X, vertData.Data[i + 1].Y);

						// A segment is skipped when either end elevation equals the string's null
						// value, which leaves a gap in the profile.
						if (startPoint.Y == elm.NullValue || endPoint.Y == elm.NullValue)
						{
							continue;
						}

						var vt = vertData.Geometry[i].VerticalType;
						switch (vt)
						{
							case r12.AlignmentGeoVerType.Straight:
								prof.Entities.AddFixedTangent(startPoint, endPoint);
								break;
							case r12.AlignmentGeoVerType.Arc:
								var arc = vertData.Geometry[i] as r12.AlignmentGeoVerArc;
								// Arcs are built as symmetric parabolas. A negative radius gives a
								// crest, and anything else gives a sag.
								var vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Sag;
								if(arc.Radius < 0.0)
									vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest;
								prof.Entities.AddFixedSymmetricParabolaByTwoPointsAndRadius(startPoint, endPoint, vct, Math.Abs(arc.Radius));
								break;
							case r12.AlignmentGeoVerType.Parabola:
								var para = vertData.Geometry[i] as r12.AlignmentGeoVerParabola;
								// A parabola whose stored height is the null value adds nothing.
								if (para.Height != elm.NullValue)
								{
									Ignytion.Math.Core.Vec2D g2 = new(para.Chainage, para.Height);
									g2 = g2 - vertData.Data[i];
									g2.Normalize();

									// Only the ratio of rise to run matters, and normalizing does
									// not change it. For example, an offset of (100, 2) from
									// Data[i] gives 0.02 as the start grade.
									double slopePerc = g2.Y / g2.X;
									prof.Entities.AddFixedSymmetricParabolaByTwoPointsAndStartGrade(startPoint, endPoint, slopePerc);
								}
							break;
						}
					}
				}
				else if (vertData.RadiusData.Count > 0)
				{
					for (int i = 0; i < vertData.RadiusData.Count - 1; i++)
					{
						cGm.Point2d startPoint = new cGm.Point2d(vertData.Data[i].X, vertData.Data[i].Y);
						cGm.Point2d endPoint = new cGm.Point2d(vertData.Data[i + 1].X, vertData.Data[i + 1].Y);

						if (startPoint.Y == elm.NullValue || endPoint.Y == elm.NullValue)
						{
							continue;
						}

						// A zero radius gives a tangent; any other value gives a parabola whose
						// sign chooses crest or sag.
						var vipType = vertData.RadiusData[i] == 0 ?
							r12.AlignmentGeoVerType.Straight :
							r12.AlignmentGeoVerType.Arc;

						switch (vipType)
						{
							case r12.AlignmentGeoVerType.Straight:
								prof.Entities.AddFixedTangent(startPoint, endPoint);
								break;
							case r12.AlignmentGeoVerType.Arc:
								var crvType = Autodesk.Civil.DatabaseServices.VerticalCurveType.Sag;
								if(vertData.RadiusData[i] < 0)
									crvType = Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest;
								prof.Entities.AddFixedSymmetricParabolaByTwoPointsAndRadius(startPoint, endPoint, crvType, Math.Abs(vertData.RadiusData[i]));
							break;
						}
					}
				}
				else
				{
					// With no geometry and no radii, the valid points are joined by tangents only.
					for (int i = 0; i < vertData.Data.Count - 1; i++)
					{
						cGm.Point2d startPoint = new cGm.Point2d(vertData.Data[i].X, vertData.Data[i].Y);
						cGm.Point2d endPoint = new cGm.Point2d(vertData.Data[i + 1].X, vertData.Data[i + 1].Y);

						if (startPoint.Y == elm.NullValue || endPoint.Y == elm.NullValue)
						{
							continue;
						}

						prof.Entities.AddFixedTangent(startPoint, endPoint);
					}
				}
				// Geometry is committed before extended data, so an extended-data failure leaves
				// the profile and view in place.
				tr.Commit();

				// This early return runs inside try, so the finally block still disposes the
				// committed transaction.
				if(profViewId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profViewId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}
				if(profId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}

				// An alignment name is recorded here only after the profile and any extended data
				// succeeded.
				_alignmentsWithProfilesNames.Add(alig.Name);
			}
			catch (System.Exception)
			{
				// Any exception aborts the profile and view and sets no reason here; the calling
				// builder supplies a generic one.
				tr.Abort();
				failed = true;
			}
			finally
			{
				tr.Dispose();
			}
			return !failed;
		}
		/// <summary>
		/// Builds the profile for an alignment from vertical intersection records. Tangents are
		/// laid between consecutive records, and a parabola is then fitted at each interior record
		/// that asks for one. Naming, view creation and failure handling match the super-alignment
		/// overload.
		/// </summary>
		private bool BuildProfile(r12.StringModel mdl, r12.StringAlignment elm, ObjectId alignmentId, string layerName)
		{
			bool failed = false;
			var activeDocument = Civil.ApplicationServices.CivilApplication.ActiveDocument;
			cTr.Transaction tr = Cad.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
			try
			{
				var alig = tr.GetObject(alignmentId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;

				string newAlignmentProfileName = alig.Name;
				if (_alignmentProfileNames.Contains(newAlignmentProfileName.ToUpperInvariant()))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileName = string.Format("{0} ({1})", alig.Name, cnt).ToUpperInvariant();
					} while (_alignmentProfileNames.Contains(newAlignmentProfileName));
					newAlignmentProfileName = alig.Name + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileNames.Add(newAlignmentProfileName.ToUpperInvariant());

				string newAlignmentProfileViewName = alig.Name;
				string newAlignmentProfileViewNameUpper = newAlignmentProfileViewName.ToUpperInvariant();
				if (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileViewNameUpper = string.Format("{0} ({1})", newAlignmentProfileViewName, cnt).ToUpperInvariant();
					} while (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper));
					newAlignmentProfileViewName = newAlignmentProfileViewName + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileViewNames.Add(newAlignmentProfileViewName.ToUpperInvariant());

				var profId = Autodesk.Civil.DatabaseServices.Profile.CreateByLayout(newAlignmentProfileName, activeDocument, alig.Name, layerName, Gio.OptionsImport.ProfileStyleName, Gio.OptionsImport.ProfileLabelStyleSetName);
				var prof = tr.GetObject(profId, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Profile;

				var bandStyleSetId = ((ComboBoxValue)_cbProfileViewBandStyleSet.SelectedItem).Id;

				var profViewStyleId = ((ComboBoxValue)_cbProfileViewStyle.SelectedItem).Id;

				var profViewId = Autodesk.Civil.DatabaseServices.ProfileView.Create(alig.ObjectId, alig.Bounds.Value.MinPoint, newAlignmentProfileViewName, bandStyleSetId, profViewStyleId);

				/// Build the profile

				var profileEntities = new List<Autodesk.Civil.DatabaseServices.ProfileEntity>();
				// Each record is a (chainage, Z) point, and n records give n − 1 tangents.
				for (int i = 0; i < elm.VipData.Count - 1; i++)
				{
					var p1Rec = elm.VipData[i];
					var p2Rec = elm.VipData[i + 1];

						var tangent = prof.Entities.AddFixedTangent(new cGm.Point2d(p1Rec.Chainage, p1Rec.Z), new cGm.Point2d(p2Rec.Chainage, p2Rec.Z));
						profileEntities.Add(tangent);
				}

				if (profileEntities.Count > 1)
				{
					// Interior record i joins tangent i − 1 to tangent i, so the first and last
					// records never get a curve.
					for (int i = 1; i < elm.VipData.Count - 1; i++)
					{
						var rec = elm.VipData[i];
						// Circle records need a nonzero radius, and every other type needs a
						// nonzero parabolic length; otherwise the point stays an angle point.
						if (r12.AlignmentVipType.Circle == rec.VipType)
						{
							if (rec.Radius == 0.0)
								continue;
						}
						else if (rec.ParabolicLength == 0.0)
							continue;

						var p1Id = profileEntities[i - 1].EntityId;
						var p2Id = profileEntities[i].EntityId;

						var vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Sag;
						// The crest or sag choice reads the radius sign even for records sized by
						// length.
						if(rec.Radius < 0)
							vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest;

						// Circle records are sized by radius and the rest by parabolic length. For
						// example, a record with length 80 and radius −1 becomes an 80-long crest.
						if (r12.AlignmentVipType.Circle == rec.VipType)
							prof.Entities.AddFreeSymmetricParabolaByRadius(p1Id, p2Id, vct, Math.Abs(rec.Radius));
						else
							prof.Entities.AddFreeSymmetricParabolaByLength(p1Id, p2Id, vct, rec.ParabolicLength, false);
					}
				}
				tr.Commit();

				if(profViewId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profViewId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}
				if(profId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}

				_alignmentsWithProfilesNames.Add(alig.Name);
			}
			catch (System.Exception)
			{
				tr.Abort();
				failed = true;
			}
			finally
			{
				tr.Dispose();
			}
			return !failed;
		}
		/// <summary>
		/// Builds the profile for a pipeline from its vertical intersection records. The steps and
		/// rules are the same as the StringAlignment overload, applied to StringPipeline records.
		/// </summary>
		private bool BuildProfile(r12.StringModel mdl, r12.StringPipeline elm, ObjectId alignmentId, string layerName)
		{
			bool failed = false;
			var activeDocument = Civil.ApplicationServices.CivilApplication.ActiveDocument;
			cTr.Transaction tr = Cad.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
			try
			{
				var alig = tr.GetObject(alignmentId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;

				string newAlignmentProfileName = alig.Name;
				if (_alignmentProfileNames.Contains(newAlignmentProfileName.ToUpperInvariant()))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileName = string.Format("{0} ({1})", alig.Name, cnt).ToUpperInvariant();
					} while (_alignmentProfileNames.Contains(newAlignmentProfileName));
					newAlignmentProfileName = alig.Name + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileNames.Add(newAlignmentProfileName.ToUpperInvariant());

				string newAlignmentProfileViewName = alig.Name;
				string newAlignmentProfileViewNameUpper = newAlignmentProfileViewName.ToUpperInvariant();
				if (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper))
				{
					int cnt = 0;
					do
					{
						cnt++;
						newAlignmentProfileViewNameUpper = string.Format("{0} ({1})", newAlignmentProfileViewName, cnt).ToUpperInvariant();
					} while (_alignmentProfileViewNames.Contains(newAlignmentProfileViewNameUpper));
					newAlignmentProfileViewName = newAlignmentProfileViewName + " (" + cnt.ToString() + ")";
				}
				_alignmentProfileViewNames.Add(newAlignmentProfileViewName.ToUpperInvariant());

				var profId = Autodesk.Civil.DatabaseServices.Profile.CreateByLayout(newAlignmentProfileName, activeDocument, alig.Name, layerName, Gio.OptionsImport.ProfileStyleName, Gio.OptionsImport.ProfileLabelStyleSetName);
				var prof = tr.GetObject(profId, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Profile;

				var bandStyleSetId = ((ComboBoxValue)_cbProfileViewBandStyleSet.SelectedItem).Id;

				var profViewStyleId = ((ComboBoxValue)_cbProfileViewStyle.SelectedItem).Id;

				var profViewId = Autodesk.Civil.DatabaseServices.ProfileView.Create(alig.ObjectId, alig.Bounds.Value.MinPoint, newAlignmentProfileViewName, bandStyleSetId, profViewStyleId);

				/// Build the profile

				var profileEntities = new List<Autodesk.Civil.DatabaseServices.ProfileEntity>();
				for (int i = 0; i < elm.VipData.Count - 1; i++)
				{
					var p1Rec = elm.VipData[i];
					var p2Rec = elm.VipData[i + 1];

						var tangent = prof.Entities.AddFixedTangent(new cGm.Point2d(p1Rec.Chainage, p1Rec.Z), new cGm.Point2d(p2Rec.Chainage, p2Rec.Z));
						profileEntities.Add(tangent);
				}

				if (profileEntities.Count > 1)
				{
					for (int i = 1; i < elm.VipData.Count - 1; i++)
					{
						var rec = elm.VipData[i];
						if (r12.AlignmentVipType.Circle == rec.VipType)
						{
							if (rec.Radius == 0.0)
								continue;
						}
						else if (rec.ParabolicLength == 0.0)
						continue;

						var p1Id = profileEntities[i - 1].EntityId;
						var p2Id = profileEntities[i].EntityId;

						var vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Sag;
						if(rec.Radius < 0)
							vct = Autodesk.Civil.DatabaseServices.VerticalCurveType.Crest;

						if (r12.AlignmentVipType.Circle == rec.VipType)
							prof.Entities.AddFreeSymmetricParabolaByRadius(p1Id, p2Id, vct, Math.Abs(rec.Radius));
						else
							prof.Entities.AddFreeSymmetricParabolaByLength(p1Id, p2Id, vct, rec.ParabolicLength, false);
					}
				}
				tr.Commit();

				if(profViewId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profViewId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}
				if(profId != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
				{
					if (!AssignExtendedData(profId, mdl, elm, Gio.OptionsImport))
					{
						elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
						return false;
					}
				}

				_alignmentsWithProfilesNames.Add(alig.Name);
			}
			catch (System.Exception)
			{
				tr.Abort();
				failed = true;
			}
			finally
			{
				tr.Dispose();
			}
			return !failed;
		}
		// Helper to make a unique name within a list of already existing names
		private string MakeNameUnique(List<string> existingNames, string newName)
		{
			// Uses the same suffix scheme as the builders above, but only reads the list. The
			// caller must add the returned name itself, and the list must hold upper-cased names
			// for the lookup to match.
			string normalized = newName.ToUpperInvariant();
			if (existingNames.Contains(normalized))
			{
				int cnt = 0;
				do
				{
					cnt++;
					normalized = string.Format("{0} ({1})", newName, cnt).ToUpperInvariant();
				} while (existingNames.Contains(normalized));
				newName = newName + " (" + cnt.ToString() + ")";
			}
			return newName;
		}

		// Helper to find an existing structure in the local dictionary by XY location
		private static ObjectId FindStructureByXY(Dictionary<cGm.Point2d, ObjectId> structureLocations, ref r12.StringDrainage.PitRecord twdPit)
		{
			// Linear scan that compares each stored location with the pit's XY using Point2d
			// equality and returns the first match. It returns ObjectId.Null when no location
			// matches. The pit is passed by ref but is not modified here.
			foreach (var kvp in structureLocations)
			{
				if (kvp.Key == new cGm.Point2d(twdPit.Coordinate.X, twdPit.Coordinate.Y))
				{
					return kvp.Value;
				}
			}
			return ObjectId.Null;
		}

		// Helper to get structure names from an existing Pipe Network
		private static List<string> GetExistingStructureNamesFromPipeNetwork(cTr.Transaction tm, Autodesk.Civil.DatabaseServices.Network c3dNetwork)
		{
			var names = new List<string>();
			// Each structure id is opened read-only, and any id that does not open as a Structure
			// is left out.
			foreach (ObjectId id in c3dNetwork.GetStructureIds())
			{
				var structure = tm.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Structure;
				if (structure != null)
				{
					names.Add(structure.Name);
				}
			}
			return names;
		}

		/// <summary>
		/// Reuses the network whose handle is stored on the model as a text attribute; otherwise it
		/// creates one and stores its handle there, so later calls for the same model find it.
		/// networkName is passed by ref to Network.Create, which may change it.
		/// </summary>
		private Autodesk.Civil.DatabaseServices.Network GetOrCreatePipeNetworkForThisModel(cTr.Transaction tm, r12.StringModel mdl, ref string networkName, string layerName)
		{
			string uniqueIdAttName = "3AMS_NETWORKHANDLE";
			var c3dNetwork = (Autodesk.Civil.DatabaseServices.Network)null;

			bool haveNetworkHandle = false;
			string networkHandle = "";
			// If several text attributes carry the key, the last one read wins.
			foreach (var att in mdl.AttributeContainer.Attributes)
			{
				if (att.AttributeType != r12.NamedAttributeType.Text)
					continue;

				if (att.Name == uniqueIdAttName)
				{
					haveNetworkHandle = true;
					networkHandle = ((r12.NamedAttributeText)att).Value;
				}
			}

			if (haveNetworkHandle)
			{
				// The stored value is a hexadecimal handle string, the same form written by
				// Handle.ToString below.
				var h = new Handle(Convert.ToInt64(networkHandle, 16));
				var oid = Cad.Application.DocumentManager.MdiActiveDocument.Database.GetObjectId(false, h, 0);
				// A handle that no longer resolves leaves c3dNetwork null, so a new network is
				// created.
				if (!oid.IsNull)
				{
					c3dNetwork = tm.GetObject(oid, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Network;
				}
			}

			if (c3dNetwork == null)
			{
				// A new network gets the parts list, layer and label styles from the import
				// options, and no reference alignment or surface.
				var networkId = Autodesk.Civil.DatabaseServices.Network.Create(Civil.ApplicationServices.CivilApplication.ActiveDocument, ref networkName);
				c3dNetwork = tm.GetObject(networkId, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Network;
				c3dNetwork.PartsListId = Gio.OptionsImport.PartsListId;
				c3dNetwork.Layer = layerName;

				c3dNetwork.PipePlanLabelStyleName = Gio.OptionsImport.PipeLabelStyleName;
				c3dNetwork.StructurePlanLabelStyleName = Gio.OptionsImport.StructureLabelStyleName;

				c3dNetwork.ReferenceAlignmentId = ObjectId.Null;
				c3dNetwork.ReferenceSurfaceId = ObjectId.Null;

				// The handle is written back onto the model's attributes so that this model's
				// later calls reuse the same network.
				mdl.AttributeContainer.Attributes.Add(new r12.NamedAttributeText(uniqueIdAttName, c3dNetwork.Handle.ToString()));
			}

			return c3dNetwork;
		}

		/// <summary>
		/// Adds a super string's visible points to the point database in one batch. It then sets
		/// each new point's layer, description, format and styles, and optionally attaches extended
		/// data. Returns false on any exception or extended-data failure; only the extended-data
		/// failure sets a reason.
		/// </summary>
		private bool BuildSuperPoints(r12.StringModel mdl, r12.StringSuper elm)
		{
			try
			{
				var visiblePoints = elm.VisiblePoints;
				int count = 0;
				// Coordinates are packed as X, Y, Z triples, so 2 points fill 6 values.
				double[] pntData = new double[visiblePoints.Count * 3];
				for (int i = 0; i < visiblePoints.Count; ++i)
				{
					pntData[count] = visiblePoints[i].X;
					pntData[count + 1] = visiblePoints[i].Y;
					pntData[count + 2] = visiblePoints[i].Z;
					count += 3;
				}

				var belretecDb = Gio.BelretecDb;
				var belretecPoints = belretecDb.Points;
				// The collection count before and after the batch brackets the new points. For
				// example, 10 existing points plus 3 new ones give the range 10 to 12.
				int minIndex = belretecPoints.Count;
				belretecPoints.AddMultiple(visiblePoints.Count, pntData, out _);
				int maxIndex = belretecPoints.Count;

				// Every new point's description starts with the sanitized model and string names.
				var compositeDesc = SanitizeName(mdl.Name) + " " + SanitizeName(elm.Name);

				var layerName = GetOrCreateLayer(mdl, elm, Gio.OptionsImport);

				IBelretecPointStyle belretecPointStyle = GetPointStyleByName(Gio.OptionsImport.PointStyle);

				IBelretecLabelStyle belretecLabelStyle = GetPointLabelStyleByName(Gio.OptionsImport.PointLabelStyle);

				var visiblePointsIndices = elm.VisiblePointsByIndex;
				// i1 walks the new points in the database, while i2 counts from 1 and serves as
				// the default description when no preferred source applies.
				for (int i1 = minIndex, i2 = 1; i1 < maxIndex; i1++, i2++)
				{
					string pdStr = i2.ToString();

					// Per-vertex sources are used only when they have at least one entry per
					// visible point. VisiblePointsByIndex maps the n-th visible point back to its
					// vertex index.
					switch (Gio.OptionsImport.PreferredPointDataIndex)
					{
						case PreferredPointDataPointData:
							if (elm.PointData.Count >= visiblePointsIndices.Count)
							{
								pdStr = elm.PointData[visiblePointsIndices[i2 - 1]];
							}
							break;
						case PreferredPointDataTextValue:
							if (!string.IsNullOrEmpty(elm.VertexTextValue))
							{
								pdStr = elm.VertexTextValue;
							}
							break;
						case PreferredPointDataTextData:
							if (elm.VertexTextData.Count >= visiblePointsIndices.Count)
							{
								pdStr = elm.VertexTextData[visiblePointsIndices[i2 - 1]];
							}
							break;
					}

					var writeDesc = compositeDesc + " " + SanitizePointDescription(pdStr);
					// Find is called with i1 + 1 and Item with i1, so the same loop counter is
					// offset differently for the two lookups.
					belretecPoints.Find(i1 + 1).Layer = layerName;
					belretecPoints.Find(i1 + 1).Description = writeDesc;
					belretecPoints.Find(i1 + 1).DescriptionFormat = Gio.OptionsImport.FormatDescription;
					if (belretecPointStyle != null)
					{
						// A style not found by name is left unset, so the point keeps whatever
						// style it was given on creation.
						belretecPoints.Item(i1).Style = belretecPointStyle;
					}
					if (belretecLabelStyle != null)
					{
						belretecPoints.Item(i1).LabelStyle = belretecLabelStyle;
					}
				}

				if(Gio.OptionsImport.AddXRecordData)
				{
					for (int i = minIndex; i < maxIndex; ++i)
					{
						// Each point's handle string is parsed as hexadecimal to get a drawing
						// object id for the extended-data call.
						var belretecPointId = Cad.Application.DocumentManager.MdiActiveDocument.Database.GetObjectId(false, new Handle(Convert.ToInt64(belretecPoints.Find(i + 1).Handle, 16)), 0);
						if(belretecPointId != ObjectId.Null && !AssignExtendedData(belretecPointId, mdl, elm, Gio.OptionsImport))
						{
							elm.CannotBuildReason = Localizer.GetString("ErrFailedToAssignExtendedData");
							return false;
						}
					}
				}
			}
			catch
			{
				// Any exception stops the remaining points and returns false without setting a
				// reason; points already added stay in the database.
				return false;
			}
			return true;
		}

	}
}
