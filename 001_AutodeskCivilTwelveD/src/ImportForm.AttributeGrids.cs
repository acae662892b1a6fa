/*
 * Holds the dialog's helpers for mapping imported pipe and structure properties in two-column
 * grids, for editing those grid rows through a shared context menu, for filling the pipe part
 * family combo from a parts list, and for handling a zipped .12daz file. Each mapping grid pairs a
 * free-text name column with a combo column bound to a localized, sorted enum dictionary.
 * dgv_CellMouseDown stores the clicked cell in dataGridViewMenuStrip.Tag, and the delete and move
 * handlers read the row from that cell. For archives, validate12dZipArchiveFile is meant to run
 * before extract12dZipArchiveFile, and deleteExtracted12dDataFile removes the extracted temporary
 * copy afterwards.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Ignytion.Math;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;
using Runtime = Autodesk.AutoCAD.Runtime;

namespace Autodesk.Civil.TwelveD
{
    /// <summary>
    /// Description of ImportForm.
    /// </summary>
    public partial class ImportForm : Form
    {
        /// <summary>
        /// Gets the Pipe Part Families from the Parts List and updates the Part families combobox.
        /// </summary>
        /// <param name="tm"></param>
        /// <param name="partsListId"></param>
        private void PopulatePipePartFamiliesCombo(Transaction tm, ObjectId partsListId)
        {
            PartsList partsList = tm.GetObject(partsListId, OpenMode.ForRead) as PartsList;
            // The id may not open as a PartsList. In that case the combo's data source is cleared
            // so it does not keep showing families from an earlier list.
            if (partsList == null)
            {
                this._cbPartFamilyPipes.DataSource = null;
                return;
            }

            Dictionary<ObjectId, string> pipePartFamilies = GetPipePartFamiliesFromPartsList(tm, partsList);
            // The handler is detached while the data source and selection are replaced, so that
            // rebinding and forcing index 0 do not fire _cbPartFamilyPipes_SelectedIndexChanged.
            // It is attached again at the end.
            this._cbPartFamilyPipes.SelectedIndexChanged -= this._cbPartFamilyPipes_SelectedIndexChanged;
            this._cbPartFamilyPipes.DataSource = new BindingSource(pipePartFamilies, null);
            this._cbPartFamilyPipes.DisplayMember = "Value";
            // With Key as the value member, SelectedValue gives the family's ObjectId, while the
            // user sees its name.
            this._cbPartFamilyPipes.ValueMember = "Key";
            if (this._cbPartFamilyPipes.Items.Count > 0)
            {
                this._cbPartFamilyPipes.SelectedIndex = 0;
            }
            this._cbPartFamilyPipes.SelectedIndexChanged += this._cbPartFamilyPipes_SelectedIndexChanged;
        }

        private void EnableOrDisableDataGridView(DataGridView myDataGridView, bool myEnableFlag)
        {
            // Layout is suspended while every colour is swapped so the grid redraws once. Enabled
            // is set only after layout resumes, so the new colours are already in place when the
            // grid changes state.
            myDataGridView.SuspendLayout();
            if (myEnableFlag)
            {
                myDataGridView.ForeColor = SystemColors.WindowText;
                myDataGridView.BackgroundColor = SystemColors.AppWorkspace;
                myDataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                myDataGridView.DefaultCellStyle.ForeColor = SystemColors.WindowText;
                myDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                myDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
                myDataGridView.RowHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                myDataGridView.RowHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
            }
            else
            {
                Color disabledColor = Color.Gray;
                myDataGridView.ForeColor = disabledColor;
                myDataGridView.BackgroundColor = SystemColors.Control;
                myDataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                myDataGridView.DefaultCellStyle.ForeColor = disabledColor;
                myDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                myDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = disabledColor;
                myDataGridView.RowHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                myDataGridView.RowHeadersDefaultCellStyle.ForeColor = disabledColor;
            }

            myDataGridView.ResumeLayout();
            myDataGridView.Enabled = myEnableFlag;
        }

        /// <summary>
        /// Maps each enum value to a label for a grid combo column. The int[] cast means the enum
        /// must have int as its underlying type, and two members with the same value would make Add
        /// throw.
        /// </summary>
        private static Dictionary<int, string> GetEnumAsDictionary(Enum myEnum)
        {
            var keyValues = new Dictionary<int, string>();

            var enumerationDescription = Enum.GetNames(myEnum.GetType());
            // Enum.GetNames and Enum.GetValues return members in the same order, so the two arrays
            // can be paired by index.
            var enumerationValues = (int[])Enum.GetValues(myEnum.GetType());

            for (int enumElementPointer = 0; enumElementPointer < enumerationValues.Length; enumElementPointer++)
            {
                keyValues.Add(enumerationValues[enumElementPointer], enumerationDescription[enumElementPointer]);
            }

            // For these two enums, the raw member names are replaced with localized text by
            // numeric key. Any key the enum lacks is added by the indexer rather than rejected.
            if (myEnum is StructureImportProperties)
            {
                keyValues[0] = Localizer.GetString("StructurePropertyDescription");
                keyValues[1] = Localizer.GetString("StructurePropertyRimElevation");
                keyValues[2] = Localizer.GetString("StructurePropertyRimToSumpHeight");
                keyValues[3] = Localizer.GetString("StructurePropertySumpDepth");
                keyValues[4] = Localizer.GetString("StructurePropertySumpElevation");
            }

            if (myEnum is PipeImportProperties)
            {
                keyValues[0] = Localizer.GetString("PipePropertyEnergyGradeLineDown");
                keyValues[1] = Localizer.GetString("PipePropertyEnergyGradeLineUp");
                keyValues[2] = Localizer.GetString("PipePropertyHydraulicGradeLineDown");
                keyValues[3] = Localizer.GetString("PipePropertyHydraulicGradeLineUp");
                keyValues[4] = Localizer.GetString("PipePropertyInnerDiameterOrWidth");
                keyValues[6] = Localizer.GetString("PipePropertyInvertDown");
                keyValues[7] = Localizer.GetString("PipePropertyInvertUp");
                keyValues[5] = Localizer.GetString("PipePropertyDescription");
            }

            // Entries are inserted in ascending label order so the bound drop-down lists labels
            // alphabetically, not by numeric value. The numeric key stays the stored value.
            var ordered = new Dictionary<int, string>();
            foreach (var v in keyValues.OrderBy(key => key.Value))
            {
                ordered.Add(v.Key, v.Value);
            }

            return ordered;
        }

        /// <summary>
        /// Rebuilds the grid with two columns. The text column gets nameColumnHeader and the combo
        /// column gets comboColumnHeader. Each combo cell stores the int enum key and displays its label.
        /// </summary>
        private void setDataGridColumns(DataGridView myDataGridView, Enum myEnum, string comboColumnHeader, string nameColumnHeader)
        {
            myDataGridView.Columns.Clear();

            myDataGridView.ScrollBars = ScrollBars.Both;
            myDataGridView.RowHeadersVisible = true;
            myDataGridView.RowHeadersWidth = 25;
            myDataGridView.MultiSelect = false;
            myDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            myDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            var nameColumn = new DataGridViewTextBoxColumn();
            nameColumn.HeaderText = nameColumnHeader;
            nameColumn.Width = 125;
            nameColumn.Name = "NameColumn";
            nameColumn.MaxInputLength = 253;
            var itemsColumn = new DataGridViewComboBoxColumn();
            itemsColumn.HeaderText = comboColumnHeader;
            itemsColumn.Name = "ValueColumn";
            itemsColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;

            var propertyKeyValues = GetEnumAsDictionary(myEnum);
            itemsColumn.DataSource = new BindingSource(propertyKeyValues, null);
            itemsColumn.DisplayMember = "Value";
            itemsColumn.ValueMember = "Key";

            itemsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            myDataGridView.Columns.Add(nameColumn);
            myDataGridView.Columns.Add(itemsColumn);
            // All mapping grids share one context menu. SourceControl tells the menu handlers
            // which grid opened it.
            myDataGridView.ContextMenuStrip = dataGridViewMenuStrip;
        }

        private void dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgvSender = sender as DataGridView;
            // Ignore if a column or row header is clicked
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            if (e.Button != MouseButtons.Right)
                return;

            if (dgvSender.IsCurrentCellInEditMode)
                return;

            // The menu items are disabled only on the new-entry row.
            bool isExistingRow = !dgvSender.Rows[e.RowIndex].IsNewRow;
            foreach (ToolStripItem item in dataGridViewMenuStrip.Items)
            {
                item.Enabled = isExistingRow;
            }

            DataGridViewCell cell = dgvSender.Rows[e.RowIndex].Cells[e.ColumnIndex];
            dgvSender.CurrentCell = cell;
            // The clicked cell is kept in the menu's Tag. The delete and move handlers take the
            // target row from it.
            dataGridViewMenuStrip.Tag = dgvSender.CurrentCell;
            dataGridViewMenuStrip.Show(Cursor.Position);
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu strip is reached through the clicked item's Owner. Any cast or grid
                // failure is swallowed, so a failed delete leaves the grid unchanged with no
                // message.
                var cms = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (cms.Tag == null) { return; }

                var p_cell = (DataGridViewCell)cms.Tag;
                if (p_cell == null) { return; }

                ((DataGridView)cms.SourceControl).Rows.Remove(p_cell.OwningRow);
            }
            catch {}
        }

        private void mnuClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                var cms = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;

                ((DataGridView)cms.SourceControl).Rows.Clear();
            }
            catch {}
        }

        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                var cms = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (cms.Tag == null) { return; }

                var p_cell = (DataGridViewCell)cms.Tag;
                if (p_cell == null) { return; }

                var p_dgv = (DataGridView)cms.SourceControl;
                var row =p_cell.OwningRow;

				// A row at index 0 cannot move up. Otherwise the same row object is removed and
				// reinserted one position higher, and the current cell is moved back to the same
				// column so the selection follows the row.
				int iIndex = row.Index;
				if (iIndex < 1) {  return; }
                p_dgv.Rows.Remove(row);
                
                p_dgv.Rows.Insert(iIndex - 1, row);
                p_dgv.CurrentCell = row.Cells[p_cell.ColumnIndex];
            }
            catch {}
        }

        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                var cms = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (cms.Tag == null) { return; }

                var p_cell = (DataGridViewCell)cms.Tag;
                if (p_cell == null) { return; }

                var p_dgv = (DataGridView)cms.SourceControl;
                var row =p_cell.OwningRow;
                int iIndex = row.Index;
				// The guard leaves out the final two indices. For example, with Rows.Count of 5,
				// rows 0 to 2 can move down, while rows 3 and 4 cannot.
				if (iIndex >= p_dgv.Rows.Count - 2) {  return; }
                p_dgv.Rows.Remove(row);
                
                p_dgv.Rows.Insert(iIndex + 1, row);
                p_dgv.CurrentCell = row.Cells[p_cell.ColumnIndex];
            }
            catch {}
        }
        
	    /// <summary>
	    /// Accepts only an archive holding exactly one entry whose name ends in .12da, compared
	    /// case-insensitively. The extractor depends on this because it reads Entries[0] without
	    /// checking.
	    /// </summary>
	    private static bool validate12dZipArchiveFile(string fileName)
		{
            bool isValid = false;
            using (ZipArchive p_ZipArchive = ZipFile.OpenRead(fileName))
            {
                if (p_ZipArchive.Entries.Count == 1 &&
                    p_ZipArchive.Entries[0].Name.EndsWith(".12da", StringComparison.InvariantCultureIgnoreCase))
				{
                    isValid = true;
				}
            }
            return isValid;
        }

        private static string extract12dZipArchiveFile(string archiveFileName)
        {
            // GetTempFileName already creates an empty file at this path. Extraction therefore
            // passes overwrite as true, since it would otherwise fail because the file exists.
            string outFileName = Path.GetTempFileName();
            using (ZipArchive p_ZipArchive = ZipFile.OpenRead(archiveFileName))
            {
                p_ZipArchive.Entries[0].ExtractToFile(outFileName, true);
            }
            // Returns an empty string instead of a path when no extracted file is found. Callers
            // must check for that empty value.
            if (File.Exists(outFileName)) { return outFileName; }
            return string.Empty;
        }

        private static void deleteExtracted12dDataFile() 
        {
            // Deletion runs only when Gio.SelectedFileType is .12daz, compared case-insensitively.
            // Gio.SourceDataFileName is then treated as the extracted temporary copy, and any I/O
            // error during deletion is ignored.
            if (string.Compare(Gio.SelectedFileType, ".12daz", true) == 0) {
                try  {
                    if (File.Exists(Gio.SourceDataFileName)) { File.Delete(Gio.SourceDataFileName); }
                } catch {}
            }
        }

		protected override void Dispose(bool disposing)
		{
			// Frees the designer component container only on an explicit dispose, then lets the
			// base Form release its own resources.
			if (disposing && components != null){ components.Dispose();}
			base.Dispose(disposing);
		}
    }
}
