/*
 * Builds drawing geometry for two kinds of imported string elements and drives the parts-list,
 * family and size pickers of the import form. BuildSuperSegments and BuildPlotFrame open the
 * active document's model space inside a transaction, append Polyline3d entities on the layer from
 * GetOrCreateLayer and commit. They then attach extended data when
 * Gio.OptionsImport.AddXRecordData is set, and report failure by returning false, in most paths
 * also setting CannotBuildReason on the element. The combo helpers read Civil styles and parts
 * lists into ObjectId-to-name dictionaries and bind them. Selection handlers cascade from parts
 * list to families to sizes, detaching handlers while rebinding so one change does not set off a
 * chain of repopulation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Microsoft.Win32;

using Ignytion.Math;
using Ignytion.Math.Core;

using App = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ATT = Autodesk.AutoCAD.Geometry.Tolerance;

namespace Autodesk.Civil.TwelveD
{
	public partial class ImportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Creates one Polyline3d per visible segment, each in its own transaction, so a failure on
		/// the third segment leaves the first two committed in model space. The method stops at the
		/// first failing segment and returns false with CannotBuildReason set. It returns true only
		/// when every segment was built and, if requested, tagged with extended data.
		/// </summary>
		private bool BuildSuperSegments( CVE.Data.TwelveD.StringModel mdl, CVE.Data.TwelveD.StringSuper elm )
		{
			bool closeFlag = false;

			var segs = elm.VisibleSegments;
			
			// The element's Closed flag is honoured only when there is exactly one visible
			// segment; with two or more segments every piece is drawn open.
			if ( segs.Count == 1 )
			{
				closeFlag = elm.Closed;
			}
			
			// No visible segments means nothing to draw, and this is reported as a build failure
			// rather than an empty success.
			if ( segs.Count == 0 )
			{
				elm.CannotBuildReason = Localizer.GetString( "ErrHasNoVisibleSegments" );
				return false;
			}

			// The layer is resolved once, before the loop, so all segment polylines share it and
			// no layer work happens inside the per-segment transactions.
			var layer = GetOrCreateLayer( mdl, elm, Gio.OptionsImport );
			
			var db = App.DocumentManager.MdiActiveDocument.Database;

			foreach ( var seg in segs )
			{
				var err = false;
				var tm = db.TransactionManager.StartTransaction();
				
				try
				{
					var bt = tm.GetObject( db.BlockTableId, OpenMode.ForRead ) as BlockTable;
					// Model space is opened for write because AppendEntity changes the block table
					// record.
					var ms = tm.GetObject( bt[ BlockTableRecord.ModelSpace ], OpenMode.ForWrite ) as BlockTableRecord;

					int cnt = seg.Count;

					var pt3dCollection = new Point3dCollection();

					// Every vertex of the segment is copied into a Point3dCollection, with the
					// source X, Y and Z used directly as drawing coordinates.
					for ( int i = 0; i < cnt; i++ )
					{
						var vec = seg[ i ];

						pt3dCollection.Add( new Point3d( vec.X, vec.Y, vec.Z ) );
					}

					var pline = new Polyline3d( Poly3dType.SimplePoly, pt3dCollection, closeFlag );

					pline.Layer = layer;

					var id = ms.AppendEntity( pline );

					// The new entity is registered with the transaction before Commit so that the
					// transaction manages it.
					tm.AddNewlyCreatedDBObject( pline, true );

					tm.Commit();

					// Extended data is attached after Commit using only the ObjectId, so a failure
					// here leaves the polyline in the drawing and only marks the element as
					// failed.
					if ( id != ObjectId.Null && Gio.OptionsImport.AddXRecordData)
					{
						if ( !AssignExtendedData( id, mdl, elm, Gio.OptionsImport ) )
						{
							elm.CannotBuildReason = Localizer.GetString( "ErrFailedToAssignExtendedData" );
							err = true;
						}
					}
				}
				catch ( System.Exception ex )
				{
					// Abort rolls back this segment's polyline only, because earlier segments were
					// committed in their own transactions and stay. The exception message becomes
					// the element's failure reason.
					tm.Abort();
					elm.CannotBuildReason = ex.Message;
					err = true;
				}
				finally
				{
					// Runs in every path, including after a successful Commit.
					tm.Dispose();
				}

				if ( err )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Draws a sheet outline as two closed Polyline3d rectangles: the outer sheet edge and an
		/// inner border inset by the margins. Both are rotated about the plot origin and added in
		/// one transaction, so an exception before Commit leaves neither in the drawing.
		/// </summary>
		private bool BuildPlotFrame( CVE.Data.TwelveD.StringModel mdl, CVE.Data.TwelveD.StringPlot elm )
		{
			// Sheet sizes are scaled to drawing units by Scale / 1000; for example, Width 420 at
			// Scale 500 gives 420 × 0.5 = 210 units.
			var topMargin = elm.TopMargin * ( elm.Scale / 1000.0 );
			var bottomMargin = elm.BottomMargin * ( elm.Scale / 1000.0 );
			var leftMargin = elm.LeftMargin * ( elm.Scale / 1000.0 );
			var rightMargin = elm.RightMargin * ( elm.Scale / 1000.0 );
			var frameWidth = elm.Width * ( elm.Scale / 1000.0 );
			var frameHeight = elm.Height * ( elm.Scale / 1000.0 );

			var zAxis = new Vector3d( 0.0, 0.0, 1.0 );
			// The rotation pivot is the plot origin, which is also the unrotated bottom-left
			// corner of the outer frame.
			var pointOrig = new Point3d( elm.OriginX, elm.OriginY, Gio.OptionsImport.DefaultZ );

			// Rotation is stored in degrees and converted to radians for RotateBy; 90 degrees
			// gives π / 2, a quarter turn counter-clockwise about the Z axis.
			var rot = elm.Rotation * (Math.PI / 180.0);

			bool err = false;
			var db = App.DocumentManager.MdiActiveDocument.Database;
			var tm = db.TransactionManager.StartTransaction();
			
			try
			{
				var bt = tm.GetObject( db.BlockTableId, OpenMode.ForRead ) as BlockTable;
				var ms = tm.GetObject( bt[ BlockTableRecord.ModelSpace ], OpenMode.ForWrite ) as BlockTableRecord;

				// Create Outer Frame

				var pt3dCol = new Point3dCollection();

				// Before rotation the corners run top-left, top-right, bottom-right, bottom-left,
				// and the closed polyline joins them into four edges. All points sit at DefaultZ.
				var pt0 = new Point3d( elm.OriginX, elm.OriginY + frameHeight, Gio.OptionsImport.DefaultZ );
				var pt1 = new Point3d( elm.OriginX + frameWidth, elm.OriginY + frameHeight, Gio.OptionsImport.DefaultZ );
				var pt2 = new Point3d( elm.OriginX + frameWidth, elm.OriginY, Gio.OptionsImport.DefaultZ );
				var pt3 = new Point3d( elm.OriginX, elm.OriginY, Gio.OptionsImport.DefaultZ );

				pt0 = pt0.RotateBy( rot, zAxis, pointOrig );
				pt1 = pt1.RotateBy( rot, zAxis, pointOrig );
				pt2 = pt2.RotateBy( rot, zAxis, pointOrig );
				pt3 = pt3.RotateBy( rot, zAxis, pointOrig );

				pt3dCol.Add( pt0 );
				pt3dCol.Add( pt1 );
				pt3dCol.Add( pt2 );
				pt3dCol.Add( pt3 );

				var pline = new Polyline3d( Poly3dType.SimplePoly, pt3dCol, true );

				pline.Layer = GetOrCreateLayer( mdl, elm, Gio.OptionsImport );

				var id = ms.AppendEntity( pline );

				tm.AddNewlyCreatedDBObject( pline, true );

				// Create Inner Frame

				var pt3dColB = new Point3dCollection();

				// Inner corners move in by each margin, with left and right shifting X and top and
				// bottom shifting Y. With frameWidth 210 and left and right margins of 10, the
				// inner rectangle spans X from OriginX + 10 to OriginX + 200.
				var pt00 = new Point3d( elm.OriginX + leftMargin, elm.OriginY + frameHeight - topMargin, Gio.OptionsImport.DefaultZ );
				var pt11 = new Point3d( elm.OriginX + frameWidth - rightMargin, elm.OriginY + frameHeight - topMargin, Gio.OptionsImport.DefaultZ );
				var pt22 = new Point3d( elm.OriginX + frameWidth - rightMargin, elm.OriginY + bottomMargin, Gio.OptionsImport.DefaultZ );
				var pt33 = new Point3d( elm.OriginX + leftMargin, elm.OriginY + bottomMargin, Gio.OptionsImport.DefaultZ );

				pt00 = pt00.RotateBy( rot, zAxis, pointOrig );
				pt11 = pt11.RotateBy( rot, zAxis, pointOrig );
				pt22 = pt22.RotateBy( rot, zAxis, pointOrig );
				pt33 = pt33.RotateBy( rot, zAxis, pointOrig );

				pt3dColB.Add( pt00 );
				pt3dColB.Add( pt11 );
				pt3dColB.Add( pt22 );
				pt3dColB.Add( pt33 );

				var plineB = new Polyline3d( Poly3dType.SimplePoly, pt3dColB, true );

				plineB.Layer = GetOrCreateLayer( mdl, elm, Gio.OptionsImport );

				var idB = ms.AppendEntity( plineB );

				tm.AddNewlyCreatedDBObject( plineB, true );

				// One commit covers both rectangles.
				tm.Commit();

				// Each rectangle gets the same extended data from the element. A failure on either
				// sets the reason and makes the method return false, although both polylines
				// already exist.
				if ( id != ObjectId.Null && Gio.OptionsImport.AddXRecordData )
				{
					if ( !AssignExtendedData( id, mdl, elm, Gio.OptionsImport ) )
					{
						elm.CannotBuildReason = Localizer.GetString( "ErrFailedToAssignExtendedData" );
						err = true;
					}
				}

				if ( idB != ObjectId.Null && Gio.OptionsImport.AddXRecordData )
				{
					if ( !AssignExtendedData( idB, mdl, elm, Gio.OptionsImport ) )
					{
						elm.CannotBuildReason = Localizer.GetString( "ErrFailedToAssignExtendedData" );
						err = true;
					}
				}
			}
			catch ( System.Exception )
			{
				// Any exception aborts both rectangles, and CannotBuildReason is not set here, so
				// the element keeps whatever reason it had.
				tm.Abort();
				err = true;
			}
			finally
			{
				tm.Dispose();
			}

			return !err;
		}

		/// <summary>
		/// The grid is enabled only while the matching checkbox is ticked;
		/// ImportOptionsFromRegistry applies the same rule after restoring the checkbox.
		/// </summary>
		private void _cbUseStructureAttribs_CheckedChanged(object sender, EventArgs e)
		{
			EnableOrDisableDataGridView( _dgStructureAttribs, _cbUseStructureAttribs.Checked );
		}

		private void _cbUsePipeAttribs_CheckedChanged(object sender, EventArgs e)
		{
			EnableOrDisableDataGridView( _dgPipeAttribs, _cbUsePipeAttribs.Checked );
		}

		/// <summary>
		/// Cascades a parts-list choice downward. It rebinds both family combos, then fills each
		/// size combo from its family's new selection, or clears the size combo when the family
		/// combo has no ObjectId selected, as with an empty list.
		/// </summary>
		private void _cbPartsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// No selection, a null id or an erased id leaves the dependent combos as they were.
			if ( _cbPartsList.SelectedIndex < 0 )
				return;

			var val = (ObjectId) _cbPartsList.SelectedValue;

			if ( val.IsNull )
				return;

			if ( val.IsErased )
				return;

			// One read-only transaction serves all four lookups; it is disposed without Commit
			// because nothing is written.
			using ( var tm = App.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction() )
			{
				// Family combos are rebound first because the size combos depend on their selected
				// family. PopulateStructurePartFamiliesCombo detaches its own change handler while
				// rebinding, so the structure sizes are filled explicitly below.
				PopulatePipePartFamiliesCombo( tm, (ObjectId) _cbPartsList.SelectedValue );
				PopulateStructurePartFamiliesCombo( tm, (ObjectId) _cbPartsList.SelectedValue );
				if ( _cbPartFamilyPipes.SelectedValue is ObjectId )
					PopulatePipePartSizesCombo( tm, (ObjectId) _cbPartFamilyPipes.SelectedValue );
				else
					_cbPartSizePipes.DataSource = null;
				if ( _cbPartFamilyStructures.SelectedValue is ObjectId )
					PopulateStructurePartSizesCombo( tm, (ObjectId) _cbPartFamilyStructures.SelectedValue );
				else
					_cbPartSizeStructures.DataSource = null;
			}
		}

		/// <summary>
		/// Refills the pipe sizes for the newly chosen pipe family, using the same null and erased
		/// guards as the parts-list handler.
		/// </summary>
		private void _cbPartFamilyPipes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( _cbPartFamilyPipes.SelectedIndex < 0 )
				return;

			var val = (ObjectId) _cbPartFamilyPipes.SelectedValue;

			if ( val.IsNull )
				return;

			if ( val.IsErased )
				return;

			using ( var tm = App.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction() )
			{
				PopulatePipePartSizesCombo( tm, val );
			}
		}

		private void _cbPartFamilyStructures_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( _cbPartFamilyStructures.SelectedIndex < 0 )
				return;

			var val = (ObjectId) _cbPartFamilyStructures.SelectedValue;

			if ( val.IsNull )
				return;

			if ( val.IsErased )
				return;

			using ( var tm = App.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction() )
			{
				PopulateStructurePartSizesCombo( tm, val );
			}
		}

		/// <summary>
		/// Lists only parts lists that hold at least one pipe family and at least one structure
		/// family; for example, a list with pipe families only is left out. Null and erased ids are
		/// skipped before GetObject, and objects that are not a PartsList are skipped after it.
		/// </summary>
		private static Dictionary<ObjectId, string> GetPartsListSetDictionary( Transaction tm )
		{
			var objs = new Dictionary<ObjectId, string>();

			var civDoc = CivilApplication.ActiveDocument;

			for ( int i = 0; i < civDoc.Styles.PartsListSet.Count; i++ )
			{
				var testId = civDoc.Styles.PartsListSet[ i ];

				if ( testId.IsNull )
					continue;

				if ( testId.IsErased )
					continue;

				var partslist = tm.GetObject( civDoc.Styles.PartsListSet[ i ], OpenMode.ForRead ) as PartsList;

				if ( partslist == null )
					continue;

				var pipeFams = partslist.GetPartFamilyIdsByDomain( DomainType.Pipe );

				var strucFams = partslist.GetPartFamilyIdsByDomain( DomainType.Structure );

				if ( pipeFams.Count > 0 && strucFams.Count > 0 )
				{
					objs.Add( testId, partslist.Name );
				}
			}

			return objs;
		}

		/// <summary>
		/// Maps every non-null, non-erased pipe style id to its name, for binding to _cbPipeStyle.
		/// </summary>
		private static Dictionary<ObjectId, string> GetPipeStylesDictionary( Transaction tm )
		{
			var objs = new Dictionary<ObjectId, string>();

			var civDoc = CivilApplication.ActiveDocument;

			for ( int i = 0; i < civDoc.Styles.PipeStyles.Count; i++ )
			{
				var testId = civDoc.Styles.PipeStyles[ i ];

				if ( testId.IsNull )
					continue;

				if ( testId.IsErased )
					continue;

				var pipeStyle = tm.GetObject( civDoc.Styles.PipeStyles[ i ], OpenMode.ForRead ) as PipeStyle;

				if ( pipeStyle == null )
					continue;

				objs.Add( testId, pipeStyle.Name );
			}

			return objs;
		}

		/// <summary>
		/// Maps every non-null, non-erased structure style id to its name, for binding to
		/// _cbStructureStyle.
		/// </summary>
		private static Dictionary<ObjectId, string> GetStructureStylesDictionary( Transaction tm )
		{
			var objs = new Dictionary<ObjectId, string>();

			var civDoc = CivilApplication.ActiveDocument;

			for ( int i = 0; i < civDoc.Styles.StructureStyles.Count; i++ )
			{
				var testId = civDoc.Styles.StructureStyles[ i ];

				if ( testId.IsNull )
					continue;

				if ( testId.IsErased )
					continue;

				var structStyle = tm.GetObject( civDoc.Styles.StructureStyles[ i ], OpenMode.ForRead ) as StructureStyle;

				if ( structStyle == null )
					continue;

				objs.Add( testId, structStyle.Name );
			}

			return objs;
		}

		/// <summary>
		/// Takes the structure-domain families of the given parts list and drops families with no
		/// sizes, so an empty family never appears in the combo.
		/// </summary>
		private static Dictionary<ObjectId, string> GetStructurePartFamiliesFromPartsList( Transaction tm, PartsList partsList )
		{
			Dictionary<ObjectId, string> objs = new Dictionary<ObjectId, string>();

			ObjectIdCollection partFamIds = partsList.GetPartFamilyIdsByDomain( DomainType.Structure );
			
			for ( int i = 0; i < partFamIds.Count; i++ )
			{
				if ( partFamIds[ i ].IsNull )
					continue;
				if ( partFamIds[ i ].IsErased )
					continue;

				var partFam = tm.GetObject( partFamIds[ i ], OpenMode.ForRead ) as PartFamily;
				
				if ( partFam == null )
					continue;
				if ( partFam.PartSizeCount == 0 )
					continue;

				objs.Add( partFam.ObjectId, partFam.Name );
			}
			
			return objs;
		}

		/// <summary>
		/// Pipe-domain counterpart of the structure family lookup, with the same skips for null,
		/// erased, non-family and sizeless entries.
		/// </summary>
		private static Dictionary<ObjectId, string> GetPipePartFamiliesFromPartsList( Transaction tm, PartsList partsList )
		{
			Dictionary<ObjectId, string> objs = new Dictionary<ObjectId, string>();

			ObjectIdCollection partFamIds = partsList.GetPartFamilyIdsByDomain( DomainType.Pipe );
			
			for ( int i = 0; i < partFamIds.Count; i++ )
			{
				if ( partFamIds[ i ].IsNull )
					continue;
				if ( partFamIds[ i ].IsErased )
					continue;

				var partFam = tm.GetObject( partFamIds[ i ], OpenMode.ForRead ) as PartFamily;
				
				if ( partFam == null )
					continue;
				if ( partFam.PartSizeCount == 0 )
					continue;

				objs.Add( partFam.ObjectId, partFam.Name );
			}
			
			return objs;
		}

		/// <summary>
		/// Reads each size by index, with PartSizeCount bounding the loop. Null, erased or
		/// non-PartSize entries are skipped, so the result can hold fewer entries than
		/// PartSizeCount.
		/// </summary>
		private static Dictionary<ObjectId, string> GetPartSizesFromPartFamily( Transaction tm, PartFamily partFamily )
		{
			Dictionary<ObjectId, string> objs = new Dictionary<ObjectId, string>();
			
			for ( int i = 0; i < partFamily.PartSizeCount; i++ )
			{
				if ( partFamily[ i ].IsNull )
				{
					continue;
				}
				else
				{
					if ( partFamily[ i ].IsErased )
						continue;

					var partSize = tm.GetObject( partFamily[ i ], OpenMode.ForRead ) as PartSize;
					
					if ( partSize == null )
						continue;

					objs.Add( partSize.ObjectId, partSize.Name );
				}
			}
			
			return objs;
		}

		/// <summary>
		/// Binds the structure size combo to one family's sizes. The dictionary is wrapped in a
		/// BindingSource that shows Value as the name and returns Key, the ObjectId, from
		/// SelectedValue, and the first size is preselected. An id that is not a PartFamily clears
		/// the combo.
		/// </summary>
		private void PopulateStructurePartSizesCombo( Transaction tm, ObjectId partFamilyId )
		{
			var partFam = tm.GetObject( partFamilyId, OpenMode.ForRead ) as PartFamily;
			if ( partFam == null )
			{
				_cbPartSizeStructures.DataSource = null;
				return;
			}
			var lst = GetPartSizesFromPartFamily( tm, partFam );
			_cbPartSizeStructures.DataSource = new BindingSource( lst, null );
			_cbPartSizeStructures.DisplayMember = "Value";
			_cbPartSizeStructures.ValueMember = "Key";
			if ( _cbPartSizeStructures.Items.Count > 0 )
				_cbPartSizeStructures.SelectedIndex = 0;
		}

		/// <summary>
		/// Pipe counterpart of PopulateStructurePartSizesCombo, with the same binding and
		/// first-item selection.
		/// </summary>
		private void PopulatePipePartSizesCombo( Transaction tm, ObjectId partFamilyId )
		{
			var partFam = tm.GetObject( partFamilyId, OpenMode.ForRead ) as PartFamily;
			if ( partFam == null )
			{
				_cbPartSizePipes.DataSource = null;
				return;
			}
			var lst = GetPartSizesFromPartFamily( tm, partFam );
			_cbPartSizePipes.DataSource = new BindingSource( lst, null );
			_cbPartSizePipes.DisplayMember = "Value";
			_cbPartSizePipes.ValueMember = "Key";
			if ( _cbPartSizePipes.Items.Count > 0 )
				_cbPartSizePipes.SelectedIndex = 0;
		}

		/// <summary>
		/// The change handler is removed while rebinding, because setting DataSource and
		/// SelectedIndex would otherwise fire _cbPartsList_SelectedIndexChanged and cascade into
		/// the family and size combos. Callers therefore fill those combos themselves.
		/// </summary>
		private void PopulatePartsListsCombo( Transaction tm )
		{
			var myObjs = GetPartsListSetDictionary( tm );
			_cbPartsList.SelectedIndexChanged -= new EventHandler( _cbPartsList_SelectedIndexChanged );
			_cbPartsList.DataSource = new BindingSource( myObjs, null );
			_cbPartsList.DisplayMember = "Value";
			_cbPartsList.ValueMember = "Key";
			if ( _cbPartsList.Items.Count > 0 )
				_cbPartsList.SelectedIndex = 0;
			_cbPartsList.SelectedIndexChanged += new EventHandler( _cbPartsList_SelectedIndexChanged );
		}

		/// <summary>
		/// Preselects the first style when any exist; a drawing with no pipe styles leaves the
		/// combo bound to an empty list.
		/// </summary>
		private void PopulatePipeStylesCombo( Transaction tm )
		{
			var myObjs = GetPipeStylesDictionary( tm );
			_cbPipeStyle.DataSource = new BindingSource( myObjs, null );
			_cbPipeStyle.DisplayMember = "Value";
			_cbPipeStyle.ValueMember = "Key";
			if ( _cbPipeStyle.Items.Count > 0 )
				_cbPipeStyle.SelectedIndex = 0;
		}

		private void PopulateStructureStylesCombo( Transaction tm )
		{
			var myObjs = GetStructureStylesDictionary( tm );
			_cbStructureStyle.DataSource = new BindingSource( myObjs, null );
			_cbStructureStyle.DisplayMember = "Value";
			_cbStructureStyle.ValueMember = "Key";
			if ( _cbStructureStyle.Items.Count > 0 )
				_cbStructureStyle.SelectedIndex = 0;
		}

		/// <summary>
		/// Rebinds the structure family combo for a parts list, detaching the handler for the same
		/// reason as PopulatePartsListsCombo, so the structure size combo is not refreshed here. An
		/// id that is not a PartsList clears the combo and returns before the handler is touched.
		/// </summary>
		private void PopulateStructurePartFamiliesCombo( Transaction tm, ObjectId partsListId )
		{
			var partsList = tm.GetObject( partsListId, OpenMode.ForRead ) as PartsList;
			if ( partsList == null )
			{
				_cbPartFamilyStructures.DataSource = null;
				return;
			}
			var myObjs = GetStructurePartFamiliesFromPartsList( tm, partsList );
			_cbPartFamilyStructures.SelectedIndexChanged -= new EventHandler( _cbPartFamilyStructures_SelectedIndexChanged );
			_cbPartFamilyStructures.DataSource = new BindingSource( myObjs, null );
			_cbPartFamilyStructures.DisplayMember = "Value";
			_cbPartFamilyStructures.ValueMember = "Key";
			if ( _cbPartFamilyStructures.Items.Count > 0 )
				_cbPartFamilyStructures.SelectedIndex = 0;
			_cbPartFamilyStructures.SelectedIndexChanged += new EventHandler( _cbPartFamilyStructures_SelectedIndexChanged );
		}

	}
}
