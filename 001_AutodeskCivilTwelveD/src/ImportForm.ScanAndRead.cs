/*
 * Scans a 12d source file into models and elements, lists them in two list views, lets the user
 * select elements, reads the selected ones and builds drawing objects from them. StartScan and
 * ScanFile fill _modelContainer and cache a ListViewItem on every model and element. The selection
 * methods then change IsSelected, the cached item's check box and its icon together, and
 * UpdateModelSelectionStatus keeps each model's icon in step. Read parses the selected elements,
 * and Build passes each read, valid, selected element to Builder, sharing layer and surface-style
 * name caches, the status label and the progress bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.BELRETEC.Interop.Land;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.CVE.Data.TwelveD;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using Application = System.Windows.Forms.Application;


namespace Autodesk.Civil.TwelveD {
	
	public partial class ImportForm : Form {

		/// <summary>
		/// Only a single selected element is reported. The checks run in order, so an invalid
		/// element shows its error in red before the unsupported test (blue) and the missing-token
		/// test (cleared label) are reached.
		/// </summary>
		private void _lvElements_SelectedIndexChanged(object sender, EventArgs e) {
			if (_lvElements.SelectedItems.Count != 1) return;
			var elm = _lvElements.SelectedItems[0].Tag as StringElement; if (elm == null) return;

			if (!elm.IsValid) {
				_statusLabel.Text = elm.ErrorCondition;
				_statusLabel.ForeColor = Color.Red; return;
			}

			if (!elm.IsSupported) {
				_statusLabel.Text = Localizer.GetString("SUIElementUnsupportedType");
				_statusLabel.ForeColor = Color.Blue; return;
			}

			if (elm.DataStartToken == null) {
				StatusClear(); return;
			}

			var sb = new StringBuilder();
			sb.AppendFormat(Localizer.GetString("SUIElementWasFountAt"), elm.Name, elm.DataStartToken.Line, elm.DataStartToken.Column);
			_statusLabel.Text = sb.ToString();
			_statusLabel.ForeColor = Color.Black;
		}

		private void StatusClear() {
			_statusLabel.Text = string.Empty;
			_statusLabel.ForeColor = Color.Black;
		}

		private void StatusModelDetails(StringModel mdl) {
			var sb = new StringBuilder();
			sb.AppendFormat(Localizer.GetString("SUISelectedElementsInModel"), mdl.SelectedElementCount, mdl.Name);
			_statusLabel.Text = sb.ToString();
			_statusLabel.ForeColor = Color.Black;
		}

		/// <summary>
		/// Returns false with nothing scanned when the file is missing or is 4 bytes or fewer, and
		/// only the missing-file case re-enables the process controls. While ScanFile runs, closing
		/// the form is blocked and the controls are off. The finally block restores closing and the
		/// process controls even if ScanFile throws, but the selection controls come back only
		/// after a normal return, and only when at least one model was found.
		/// </summary>
		private bool StartScan() {
			if (!File.Exists(Gio.SourceDataFileName)) {
				EnableProcessControls(true);
				return false;
			}

			var fileInfo = new FileInfo(Gio.SourceDataFileName);
			if (fileInfo.Length <= 4) {
				MessageBox.Show(Localizer.GetString("SUIErrFileSizeZero"), Localizer.GetString("SUIMsgBoxCaptionScannerWarnings"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			EnableSelectionControls(false);
			EnableProcessControls(false);
			_allowFormClosing = false;
			try { ScanFile(Gio.SourceDataFileName); }
			finally { _allowFormClosing = true; EnableProcessControls(true); }

			EnableSelectionControls(_modelContainer.Models.Count != 0);
			return true;
		}

		/// <summary>
		/// Clears both lists and all models first, so a rescan never mixes its results with those
		/// of a previous file.
		/// </summary>
		private void ScanFile(string fileName) {
			if (string.IsNullOrEmpty(fileName)) return;

			_lvModels.Items.Clear();
			_lvElements.Items.Clear();
			_modelContainer.Models.Clear();

			// Attributes are parsed only when either the pipe or the structure attribute box is
			// checked.
			var ignoreAttributes = true;
			if (_cbUsePipeAttribs.Checked || _cbUseStructureAttribs.Checked) ignoreAttributes = false;

			_modelContainer.Reader.CreateParser(
				fileName,
				true,
				true,
				true,
				true,
				ignoreAttributes,
				Gio.OptionsImport.IgnoreOrphanElements,
				Gio.OptionsImport.IgnoreNamelessElements,
				Gio.OptionsImport.IgnoreDuplicateElements,
				false,
				500,
				DefaultNullValue,
				Gio.OptionsImport.DefaultZ,
				string.Empty,
				string.Empty,
				Gio.OptionsImport.DefaultModelName,
				Gio.OptionsImport.DefaultStringName,
				false,
				Gio.FileEncoding
			);

			_progressBar.Value = 0;
			// The progress handler is attached only for the scan and detached afterwards, so later
			// parser work does not drive this form's status bar.
			_modelContainer.Reader.Parser.OnProgress += ParserProgressEventHandler;
			_modelContainer.Scan();

			// These calls matter for their side effect: each model and element gets its cached
			// ListItem here, which the selection methods later use through ListItem. The list
			// views themselves are filled by PopulateModelsList and PopulateElementsList.
			foreach (var mdl in _modelContainer.Models) { GetModelListItem(mdl); foreach (var elm in mdl.Elements) GetElementListItem(elm); }
			_modelContainer.Reader.Parser.OnProgress -= ParserProgressEventHandler;
			_progressBar.Value = 0;
		}

		/// <summary>
		/// Either exception type re-enables the process controls and shows the full exception text
		/// in a message box. The form may be closed again afterwards whether the read succeeded or
		/// failed.
		/// </summary>
		private void Read() {
			var numOfSelection = _modelContainer.NumberOfSelectedElements;

			try {
				Gio.AppAcad.ZoomExtents();
				_modelContainer.Reader.Parser.BadTokens.Clear();
				_modelContainer.Reader.Parser.Tokens.Clear();

				_modelContainer.OnProgress += ReadProgressEventHandler;
				// The finally block detaches the progress handler even when ReadSelected throws,
				// before a catch block runs. default(BuildTargetType) passes the enum's zero
				// value.
				try { _modelContainer.ReadSelected(default(BuildTargetType)); }
				finally { _modelContainer.OnProgress -= ReadProgressEventHandler; }

				_progressBar.Value = 0;
			}
			catch (TwelveDFormatException ex) {
				EnableProcessControls(true);
				_allowFormClosing = true;
				MessageBox.Show(ex.ToString(), Localizer.GetString("ErrExceptionEncounteredTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex) {
				_allowFormClosing = true;
				EnableProcessControls(true);
				MessageBox.Show(ex.ToString(), Localizer.GetString("ErrExceptionEncounteredTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			_allowFormClosing = true;
		}

		/// <summary>
		/// Builds the model's row once and caches it on the model, so later calls return the same
		/// item and its count columns keep the values from the first call. An invalid model is
		/// greyed, but AllUnsupported overrides that colour.
		/// </summary>
		private ListViewItem GetModelListItem(StringModel mdl) {
			if (mdl.ListItem != null) return mdl.ListItem;

			var li = new ListViewItem(mdl.Name);
			li.SubItems.Add(mdl.ValidSupportedElementCount.ToString());
			li.SubItems.Add(mdl.InvalidElementCount.ToString());
			li.Tag = mdl;
			if (!mdl.IsValid) li.ForeColor = Color.LightGray;

			switch (mdl.Status) {
				case StringModelStatus.Ok: li.ImageIndex = ImageIndexModelOk; break;
				case StringModelStatus.AllUnsupported:
					li.ImageIndex = ImageIndexModelUnsupported;
					li.ForeColor = _unsupportedModelColor;
					break;
				case StringModelStatus.AllInvalid: li.ImageIndex = ImageIndexModelInvalid; break;
				case StringModelStatus.Mixed: li.ImageIndex = ImageIndexModelMixed; break;
				case StringModelStatus.Empty: li.ImageIndex = ImageIndexModelEmpty; break;
			}

			// Treats the selected icon of each status as the index right after its unselected one.
			// UpdateModelSelectionStatus relies on the same layout when it adds or subtracts one.
			if (mdl.IsSelected) li.ImageIndex++;
			mdl.ListItem = li;
			return li;
		}

		/// <summary>
		/// Reuses the cached rows, and when _hideBadModels is set, invalid models are left out.
		/// </summary>
		private void PopulateModelsList() {
			StatusClear();
			_lvModels.BeginUpdate();
			_lvModels.Items.Clear();
			_lvElements.Items.Clear();
			foreach (var mdl in _modelContainer.Models) { if (!_hideBadModels || mdl.IsValid) _lvModels.Items.Add(GetModelListItem(mdl)); }
			_lvModels.EndUpdate();
		}

		/// <summary>
		/// The invalid check runs after the unsupported one, so an element that is both gets the
		/// invalid icon. A selected element always ends with the selected OK icon and a check mark.
		/// </summary>
		private static ListViewItem GetElementListItem(StringElement elm) {
			if (elm.ListItem != null) return elm.ListItem;

			var elementListItem = new ListViewItem(elm.Name);
			elementListItem.SubItems.Add(elm.ElementType.ToLocalizedName());
			elementListItem.Tag = elm;
			elementListItem.ImageIndex = ImageIndexElementOk;
			if (!elm.IsSupported) { elementListItem.ForeColor = Color.LightGray; elementListItem.ImageIndex = ImageIndexElementUnsupported; }
			if (!elm.IsValid) { elementListItem.ForeColor = Color.LightGray; elementListItem.ImageIndex = ImageIndexElementInvalid; }

			if (elm.IsSelected) { elementListItem.Checked = true; elementListItem.ImageIndex = ImageIndexElementOkSelected; } else elementListItem.Checked = false;

			elm.ListItem = elementListItem;
			return elementListItem;
		}

		/// <summary>
		/// _updatingElements is true only while the list is refilled, the same flag the per-model
		/// selection methods raise. A null or empty result leaves the list empty.
		/// </summary>
		private void PopulateElementsList(StringModel model) {
			_updatingElements = true;
			_lvElements.BeginUpdate();
			_lvElements.Items.Clear();
			var items = model.GetElementListItems(_hideBadElements);
			if (items != null && items.Length > 0) _lvElements.Items.AddRange(items);
			_lvElements.EndUpdate();
			_updatingElements = false;
		}

		/// <summary>
		/// Flips the model's IsSelected and shifts its icon by one only when the state changes, so
		/// repeated calls never drift the index. Zero selected elements unselects the model, and
		/// any other count selects it. A null model is ignored, and a non-null one must already
		/// have its ListItem.
		/// </summary>
		private void UpdateModelSelectionStatus(StringModel mdl) {
			if (mdl != null) {
				if (mdl.SelectedElementCount == 0) {
					if (mdl.IsSelected) { mdl.IsSelected = false; mdl.ListItem.ImageIndex--; }
				}
				else if (!mdl.IsSelected) {
					mdl.IsSelected = true; mdl.ListItem.ImageIndex++;
				}

				StatusModelDetails(mdl);
			}
		}

		/// <summary>
		/// DoEvents lets the status text repaint before the loop. Invalid models are skipped
		/// entirely, and each model that is touched gets its icon and status text refreshed after
		/// its elements change.
		/// </summary>
		private void SelectElements(bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_lvElements.BeginUpdate();
			foreach (var mdl in _modelContainer.Models) {
				if (mdl.IsValid) {
					SelectElements(mdl, flag, imageIndex);
					UpdateModelSelectionStatus(mdl);
				}
			}

			_lvElements.EndUpdate();
		}

		/// <summary>
		/// Invalid or unsupported elements are never changed, so they can't become selected. The
		/// caller passes the icon index that matches flag, and every element visited must already
		/// have its ListItem from ScanFile.
		/// </summary>
		private void SelectElements(StringModel mdl, bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_updatingElements = true;
			_lvElements.BeginUpdate();
			foreach (var elm in mdl.Elements) {
				if (!elm.IsValid || !elm.IsSupported) continue;

				elm.IsSelected = flag;
				elm.ListItem.Checked = flag;
				elm.ListItem.ImageIndex = imageIndex;
			}

			_lvElements.EndUpdate();
			_updatingElements = false;
		}

		private void SelectElements(StringElementType elementType, bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_lvElements.BeginUpdate();
			foreach (var mdl in _modelContainer.Models) {
				if (mdl.IsValid) {
					SelectElements(mdl, elementType, flag, imageIndex);
					UpdateModelSelectionStatus(mdl);
				}
			}

			_lvElements.EndUpdate();
		}

		/// <summary>
		/// Works like the model-wide overload, but elements whose type differs from elementType are
		/// also skipped.
		/// </summary>
		private void SelectElements(StringModel mdl, StringElementType elementType, bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_updatingElements = true;
			_lvElements.BeginUpdate();
			foreach (var elm in mdl.Elements) {
				if (!elm.IsValid || !elm.IsSupported || elm.ElementType != elementType) continue;
				elm.IsSelected = flag;
				elm.ListItem.Checked = flag;
				elm.ListItem.ImageIndex = imageIndex;
			}

			_lvElements.EndUpdate();
			_updatingElements = false;
		}

		private void SelectElements(string mask, bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_lvElements.BeginUpdate();
			foreach (var mdl in _modelContainer.Models) {
				if (mdl.IsValid) {
					SelectElements(mdl, mask, flag, imageIndex);
					UpdateModelSelectionStatus(mdl);
				}
			}

			_lvElements.EndUpdate();
		}

		private void SelectElements(StringModel mdl, string mask, bool flag, int imageIndex) {
			_statusLabel.Text = Localizer.GetString("SUISelectingElements");
			Application.DoEvents();
			_updatingElements = true;
			_lvElements.BeginUpdate();
			foreach (var elm in mdl.Elements) {
				// A fresh case-insensitive regex is built from the mask for each element, and an
				// empty mask matches every name.
				if (!elm.IsValid || !elm.IsSupported || !CaselessRegexFromMask(mask).IsMatch(elm.Name)) continue;
				elm.IsSelected = flag;
				elm.ListItem.Checked = flag;
				elm.ListItem.ImageIndex = imageIndex;
			}

			_lvElements.EndUpdate();
			_updatingElements = false;
		}

		/// <summary>
		/// Runs on each parser progress event during the synchronous scan, and Refresh with
		/// DoEvents repaints the status strip mid-scan. e.Percentage must lie within the progress
		/// bar's range, or setting Value throws.
		/// </summary>
		private void ParserProgressEventHandler(object sender, FormatParserProgressEventArgs e) {
			_progressBar.Value = e.Percentage;
			_statusLabel.Text = string.Format(Localizer.GetString("SUIStatusLinePos"), e.Line, e.Position);
			_statusStrip.Refresh();
			Application.DoEvents();
		}

		private void ReadProgressEventHandler(object sender, ReadProgressEventArgs e) {
			_progressBar.Value = e.Percentage;
			_statusStrip.Refresh();
			Application.DoEvents();
		}

		/// <summary>
		/// TextRenderer.MeasureText with ModifyString rewrites the string it is given in place, to
		/// the shortened form the caller's formatFlags select. A copy is made first so the caller's
		/// path string is left untouched. The fit width is 80 percent of width.
		/// </summary>
		private static string PathShortener(string path, int width, Font font, TextFormatFlags formatFlags) {
			var resultString = string.Copy(path);
			TextRenderer.MeasureText(resultString, font, new Size((int)(width * 0.8), 0), formatFlags | TextFormatFlags.ModifyString);
			return resultString;
		}

		/// <summary>
		/// Turns a wildcard mask into a whole-string, case-sensitive pattern: # matches one digit,
		/// ? matches one character and * matches any run. Other characters are not escaped, so they
		/// keep their regex meaning. For example, AB# becomes ^AB\d$, which matches AB7 but not
		/// AB12. A mask with no wildcard is also wrapped in \b, and an empty mask gives a regex
		/// that matches anything.
		/// </summary>
		private static Regex RegexFromMask(string characterMask) {
			if (string.IsNullOrEmpty(characterMask)) return new Regex("");
			var ptn = "^" + characterMask + "$";
			return ptn.IndexOf('#') == -1 && ptn.IndexOf('*') == -1 && ptn.IndexOf('?') == -1
				? new Regex("\\b" + ptn + "\\b")
				: new Regex(ptn.Replace("#", "\\d").Replace("?", ".").Replace("*", ".*"));
		}

		/// <summary>
		/// Escapes the mask before turning its wildcards back on, so characters such as a dot match
		/// literally. Regex.Escape also escapes #, which is why the escaped forms are the ones
		/// replaced. For example, p*.1 becomes ^p.*\.1$ and matches PIPE.1 in any case.
		/// </summary>
		private static Regex CaselessRegexFromMask(string characterMask) {
			if (string.IsNullOrEmpty(characterMask)) return new Regex("", RegexOptions.IgnoreCase);
			var ptn = "^" + Regex.Escape(characterMask) + "$";
			return ptn.IndexOf('#') == -1 && ptn.IndexOf('*') == -1 && ptn.IndexOf('?') == -1
				? new Regex("\\b" + ptn + "\\b", RegexOptions.IgnoreCase)
				: new Regex(ptn.Replace("\\#", "\\d").Replace("\\?", ".").Replace("\\*", ".*"), RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// The PDF is looked for in a Help folder beside the running assembly, and if it is absent
		/// an error box names the full path. UseShellExecute opens the file with whatever program
		/// is registered for PDF files.
		/// </summary>
		private void ShowHelp() {
			var help = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Help", "12D Data Extension for AutoCAD Civil 3D User Documentation.pdf");
			if (!File.Exists(help)) { MessageBox.Show(string.Format(CultureInfo.InvariantCulture, Localizer.GetString("ErrFileCannotFind"), help), Localizer.GetString("ErrCannotFindFileTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = help, UseShellExecute = true });
		}

		/// <summary>
		/// Replaces every character that is not a letter, digit or underscore with an underscore
		/// and keeps the length, so A-1 b becomes A_1_b. A null text throws at text.Length.
		/// </summary>
		private string SanitizeName(string text) {
			var sb = new StringBuilder(text.Length);
			foreach (var c in text) { if (Char.IsLetterOrDigit(c) || c == '_') sb.Append(c); else sb.Append("_"); }
			return sb.ToString();
		}

		/// <summary>
		/// Only the listed characters are replaced, each with one underscore, so spaces and other
		/// punctuation survive: a/b:c becomes a_b_c.
		/// </summary>
		private string SanitizeC3DObjectName(string inputText) {
			const string characters = "\"<>/\\+:;=|,*?\'`";
			var regex = new Regex($"[{Regex.Escape(characters)}]");
			return regex.Replace(inputText, "_");
		}

		/// <summary>
		/// Follows the same rule as SanitizeName.
		/// </summary>
		private string SanitizePointDescription(string text) {
			var sb = new StringBuilder(text.Length);
			foreach (var c in text) { if (Char.IsLetterOrDigit(c) || c == '_') sb.Append(c); else sb.Append("_"); }
			return sb.ToString();
		}

		/// <summary>
		/// Chooses the layer name from the assignment mode and falls back to noname for any other
		/// mode. -999999 is the no-colour value that both overloads test, so a colour is passed
		/// only when the label matcher supplied one.
		/// </summary>
		private string GetOrCreateLayer(StringModel mdl, StringElement elm, ImportOptions options) {
			var layerName = "noname";

			switch (options.LayerAssignment) {
				// Placeholders are replaced with ordinal, case-sensitive matching. With model
				// Roads, L_*modelname* becomes L_Roads, but *ModelName* is left as it is.
				case LayerAssignments.FromStringWithVariables: layerName = options.LayerWithVariables.Replace("*modelname*", mdl.Name).Replace("*stringlabel*", elm.Name).Replace("*stringtype*", elm.ElementType.ToString()); break;
				case LayerAssignments.Assignment: layerName = options.LayerToAssign; break;
				case LayerAssignments.FromStringLabels:
					layerName = options.LayerMatcher.Match(mdl.Name, elm.Name, elm.ElementType, options.LayerToAssign);
					if (options.LayerMatcher.CurrentLayerColor != -999999) return GetOrCreateLayer(layerName, options.LayerMatcher.CurrentLayerColor);
					break;
			}

			return GetOrCreateLayer(layerName);
		}

		/// <summary>
		/// The cache holds lower-cased names, so a layer that differs only in case counts as
		/// existing, and the name is returned as given rather than as the drawing spells it. A new
		/// layer is added and committed in its own transaction before it is cached, so if that
		/// throws the name stays uncached. The colour is an ACI index cast to short.
		/// </summary>
		private string GetOrCreateLayer(string layerName, int colour = -999999) {
			if (_layerNameCache.ContainsKey(layerName.ToLowerInvariant())) return layerName;
			var db = HostApplicationServices.WorkingDatabase;
			using (var ta = db.TransactionManager.StartTransaction()) {
				var lt = (LayerTable)ta.GetObject(db.LayerTableId, OpenMode.ForWrite);
				var ltr = new LayerTableRecord { Name = layerName };
				if (colour != -999999) ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, (short)colour);
				lt.Add(ltr);
				ta.AddNewlyCreatedDBObject(ltr, true);
				ta.Commit();
			}
			_layerNameCache.Add(layerName.ToLowerInvariant(), true);
			return layerName;
		}

		/// <summary>
		/// Attaches an Xrecord under the key 12D1 in the entity's extension dictionary, holding
		/// five text values: the build date stamp, the selected file name, the model name, the
		/// element name and the element type. Any exception aborts the transaction and is
		/// swallowed, and the method then returns false; otherwise it returns true.
		/// </summary>
		private bool AssignExtendedData(ObjectId id, StringModel mdl, StringElement elm, ImportOptions options) {
			var err = false;
			var dbXrec = new Xrecord();
			var ta = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();
			try {
				var ent = ta.GetObject(id, OpenMode.ForWrite);
				ent.CreateExtensionDictionary();
				var dic = ent.ExtensionDictionary;
				var dbDic = ta.GetObject(dic, OpenMode.ForWrite) as DBDictionary;
				dbDic.SetAt("12D1", dbXrec);
				// _dateStamp is set once per Build, so every record from one build carries the
				// same date, written in the invariant short-date form.
				var resBuf = new ResultBuffer(new TypedValue((int)DxfCode.Text, _dateStamp.ToString("d", CultureInfo.InvariantCulture)),
							new TypedValue((int)DxfCode.Text, options.SelectedFileName),
							new TypedValue((int)DxfCode.Text, mdl.Name),
							new TypedValue((int)DxfCode.Text, elm.Name),
							new TypedValue((int)DxfCode.Text, elm.ElementType.ToString()));
				dbXrec.Data = resBuf;

				ta.AddNewlyCreatedDBObject(dbXrec, true);
				ta.Commit();
			}
			catch { ta.Abort(); err = true; }
			finally { ta.Dispose(); }

			return !err;
		}

		/// <summary>
		/// The cache holds upper-cased names, so names that differ only in case are treated as one
		/// style. A new style shows triangles in 2D and 3D, hides the boundary and sets the
		/// triangle colour to 0.
		/// </summary>
		private string GetOrCreateSurfaceStyle(string styleName) {
			if (_surfaceStyleNameCache.Contains(styleName.ToUpperInvariant())) return styleName;
			var style = Gio.BelretecDb.SurfaceStyles.Add(styleName);
			_surfaceStyleNameCache.Add(styleName.ToUpperInvariant(), true);

			style.TriangleStyle.DisplayStyle2d.Visible = true;
			style.TriangleStyle.DisplayStyle3d.Visible = true;
			style.BoundaryStyle.DisplayStyle2d.Visible = false;
			style.BoundaryStyle.DisplayStyle3d.Visible = false;

			style.TriangleStyle.DisplayStyle2d.Color = 0;
			style.TriangleStyle.DisplayStyle3d.Color = 0;

			return styleName;
		}

		/// <summary>
		/// Always appends a four-digit counter, starting at _0001 even when the bare name is free,
		/// and returns the first suffixed name that no surface uses, compared case-insensitively.
		/// With EG_0001 taken, EG returns EG_0002. Past 9999 the counter widens to five digits.
		/// </summary>
		private static string CreateUniqueSurfaceName(string surfaceName) {
			var counter = 1;
			while (true) {
				var nameWithCounter = surfaceName + string.Format(CultureInfo.InvariantCulture, "_{0,4:0000}", counter);

				var taken = false;
				for (var i = 0; i < Gio.BelretecDoc.Surfaces.Count; i++) {
					if (String.Compare(Gio.BelretecDoc.Surfaces[i].Name, nameWithCounter, true, CultureInfo.InvariantCulture) != 0) continue;
					taken = true;
					break;
				}

				if (!taken) return nameWithCounter;

				counter++;
			}
		}

		/// <summary>
		/// Returns the first site whose name matches case-insensitively, and otherwise adds a new
		/// site with that name.
		/// </summary>
		private static BelretecSite GetOrCreateSite(string siteName) {
			var sites = Gio.BelretecDoc.Sites;
			for (var i = 0; i < sites.Count; i++) { if (string.Compare(siteName, sites.Item(i).Name, true, CultureInfo.InvariantCulture) == 0) return sites.Item(i); }
			return sites.Add(siteName);
		}

		/// <summary>
		/// This case-insensitive lookup returns null when no style matches, so callers must handle
		/// null.
		/// </summary>
		private static IBelretecPointStyle GetPointStyleByName(string name) {
			var styles = Gio.BelretecDoc.PointStyles;
			for (var i = 0; i < styles.Count; i++) { if (String.Compare(name, styles[i].Name, true, CultureInfo.InvariantCulture) == 0) return styles[i]; }
			return null;
		}

		/// <summary>
		/// Runs the same lookup over point label styles, and also returns null when nothing
		/// matches.
		/// </summary>
		private static IBelretecLabelStyle GetPointLabelStyleByName(string name) {
			var styles = Gio.BelretecDoc.PointLabelStyles;
			for (var i = 0; i < styles.Count; i++) { if (String.Compare(name, styles[i].Name, true, CultureInfo.InvariantCulture) == 0) return styles[i]; }
			return null;
		}

		/// <summary>
		/// Stacks the profile views of alignments named in _alignmentsWithProfilesNames in one
		/// column to the right of the drawing. Each view's top-left corner (min X, max Y) is moved
		/// to pos, and the next slot then drops by that view's height plus 150. For example,
		/// extents max (1000, 500) put the first corner at (1200, 500), and a view 80 tall sends
		/// the next one to (1200, 270). Site alignments come first, and siteless ones continue the
		/// same column.
		/// </summary>
		public void RepositionProfileViews() {
			var dbExt = Gio.BelretecDoc.GetVariable("ExtMax") as double[];
			var posY = dbExt[1];
			var pos = new double[] { dbExt[0] + 200, posY, 0 };
			for (var i = 0; i < Gio.BelretecDoc.Sites.Count; i++) {
				var site = Gio.BelretecDoc.Sites.Item(i);
				for (var j = 0; j < site.Alignments.Count; j++) {
					var alignment = site.Alignments.Item(j);
					if (!_alignmentsWithProfilesNames.Contains(alignment.Name)) continue;
					for (var k = 0; k < alignment.ProfileViews.Count; k++) {
						var pv = alignment.ProfileViews.Item(k);
						object vMin, vMax;
						pv.GetBoundingBox(out vMin, out vMax);
						var pt1 = vMin as double[];
						var pt2 = vMax as double[];
						var cp = new double[] { pt1[0], pt2[1], 0 };
						pv.Move(cp, pos);
						posY -= (pt2[1] - pt1[1] + 150);
						pos[1] = posY;
					}
				}
			}

			for (var i = 0; i < Gio.BelretecDoc.AlignmentsSiteless.Count; i++) {
				var alignment = Gio.BelretecDoc.AlignmentsSiteless.Item(i);
				if (!_alignmentsWithProfilesNames.Contains(alignment.Name)) continue;
				for (var j = 0; j < alignment.ProfileViews.Count; j++) {
					var pv = alignment.ProfileViews.Item(j);
					object vMin, vMax;
					pv.GetBoundingBox(out vMin, out vMax);
					var pt1 = vMin as double[];
					var pt2 = vMax as double[];
					var cp = new double[] { pt1[0], pt2[1], 0 };
					pv.Move(cp, pos);
					posY -= (pt2[1] - pt1[1] + 150);
					pos[1] = posY;
				}
			}
		}

		/// <summary>
		/// Rebuilds the layer cache from the drawing's existing layers, lower-cased, so
		/// GetOrCreateLayer never adds again a layer that differs only in case.
		/// </summary>
		private void Build() {
			_layerNameCache.Clear();
			for (var i = 0; i < Gio.AcadDoc.Layers.Count; i++) {
				var layerName = Gio.AcadDoc.Layers.Item(i).Name.ToLowerInvariant();
				if (_layerNameCache.ContainsKey(layerName)) continue;
				_layerNameCache.Add(layerName, true);
			}
			_dateStamp = DateTime.Now;

			// Counts with the same filter the loop uses, so the progress share per element matches
			// the number of Builder calls.
			var total = _modelContainer.Models.SelectMany(mdl => mdl.Elements).Count(elm => elm.IsValidRead && elm.IsValid && elm.IsSelected);

			var progFactor = 0.0f;
			var iterator = 0;
			// With no eligible elements this division gives infinity, but the loop body never
			// runs.
			var delta = 100f / total;
			_progressBar.Value = 0;
			Application.DoEvents();

			StatusClear();
			_statusLabel.Text = string.Format(Localizer.GetString("MSGBuildingStrings"), 1, total);
			// The Select is lazy, so Builder runs for one element per loop step, and the progress
			// and DoEvents calls happen between builds. A false result adds to _buildFailureCount,
			// which this method does not reset.
			foreach (var res in _modelContainer.Models.SelectMany(mdl => mdl.Elements, (mdl, elm) => new { mdl, elm }).Where(c => c.elm.IsValidRead && c.elm.IsValid && c.elm.IsSelected).Select(c => Builder(c.mdl, c.elm))) {
				if (!res) _buildFailureCount++;
				iterator++;
				// The bar advances one percent at a time, and only when the running share exceeds
				// progFactor. For example, total 400 gives delta 0.25: element 1 sets the bar to
				// 0, elements 2 to 4 are skipped, and element 5 sets it to 1.
				if (iterator * delta <= progFactor) continue;
				_progressBar.Value = (int)progFactor;
				_statusLabel.Text = string.Format(Localizer.GetString("MSGBuildingStrings"), iterator, total);
				Application.DoEvents();
				progFactor += 1;
			}

			// Profile views are repositioned once, after every element has been built.
			RepositionProfileViews();

			_progressBar.Value = 0;
			StatusClear();
		}
	}
}
