/*
 * Shows import problems on two tabs. The constructor fills the first list with one row per string
 * of every model that is invalid or carries a read error or build reason, and fills the second
 * with the parser's bad tokens. InitializeComponent runs first because it creates the list views
 * that the constructor fills.
 */
namespace Autodesk.Civil.TwelveD;

using Autodesk.CVE.Data.TwelveD;

// Lists the strings that failed to scan, read or build, and the parser's bad tokens
public partial class ImportErrorsForm : System.Windows.Forms.Form
{
    private System.Windows.Forms.TabControl _tabControl;
    private System.Windows.Forms.TabPage _tabPageElements;
    private System.Windows.Forms.TabPage _tabPageBadTokens;
    private System.Windows.Forms.ListView _lvElements;
    private System.Windows.Forms.ListView _lvBadTokens;

    public ImportErrorsForm(StringModelContainer modelContainer)
    {
        InitializeComponent();

        foreach (StringModel mdl in modelContainer.Models)
        {
            foreach (StringElement elm in mdl.Elements)
            {
                // A string is skipped only when it is valid and has neither an error condition nor
                // a build reason.
                if (elm.IsValid && string.IsNullOrEmpty(elm.ErrorCondition) && string.IsNullOrEmpty(elm.CannotBuildReason))
                    continue;
                // The line column is empty when the string has no data start token, and the read
                // error takes precedence over the build reason.
                this._lvElements.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                    mdl.Name,
                    elm.Name,
                    elm.ElementType.ToLocalizedName(),
                    elm.DataStartToken == null ? "" : elm.DataStartToken.Line.ToString(),
                    string.IsNullOrEmpty(elm.ErrorCondition) ? elm.CannotBuildReason : elm.ErrorCondition }));
            }
        }

        foreach (FormatToken token in modelContainer.Reader.Parser.BadTokens)
        {
            this._lvBadTokens.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                token.Kind.ToString(),
                token.RawValue,
                token.ErrorCondition }));
        }
    }

    private void InitializeComponent()
    {
        this._tabControl = new System.Windows.Forms.TabControl();
        this._tabPageElements = new System.Windows.Forms.TabPage();
        this._tabPageBadTokens = new System.Windows.Forms.TabPage();
        this._lvElements = new System.Windows.Forms.ListView();
        this._lvBadTokens = new System.Windows.Forms.ListView();
        this._tabControl.SuspendLayout();
        this.SuspendLayout();
        //
        // _tabControl
        //
        this._tabControl.Controls.Add(this._tabPageElements);
        this._tabControl.Controls.Add(this._tabPageBadTokens);
        this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        //
        // _tabPageElements
        //
        this._tabPageElements.Controls.Add(this._lvElements);
        this._tabPageElements.Text = Localizer.GetString("SUIErrorsFormTabElements");
        //
        // _tabPageBadTokens
        //
        this._tabPageBadTokens.Controls.Add(this._lvBadTokens);
        this._tabPageBadTokens.Text = Localizer.GetString("SUIErrorsFormTabBadTokens");
        //
        // _lvElements
        //
        this._lvElements.Dock = System.Windows.Forms.DockStyle.Fill;
        this._lvElements.FullRowSelect = true;
        this._lvElements.View = System.Windows.Forms.View.Details;
        this._lvElements.Columns.Add(Localizer.GetString("SUIErrorsFormElementColumnModel"), 120);
        this._lvElements.Columns.Add(Localizer.GetString("SUIErrorsFormElementColumnElement"), 120);
        this._lvElements.Columns.Add(Localizer.GetString("SUIErrorsFormElementColumnElementType"), 100);
        this._lvElements.Columns.Add(Localizer.GetString("SUIErrorsFormElementColumnLine"), 60);
        this._lvElements.Columns.Add(Localizer.GetString("SUIErrorsFormElementColumnCondition"), 300);
        //
        // _lvBadTokens
        //
        this._lvBadTokens.Dock = System.Windows.Forms.DockStyle.Fill;
        this._lvBadTokens.FullRowSelect = true;
        this._lvBadTokens.View = System.Windows.Forms.View.Details;
        this._lvBadTokens.Columns.Add(Localizer.GetString("SUIErrorsFormTokenColumnKind"), 120);
        this._lvBadTokens.Columns.Add(Localizer.GetString("SUIErrorsFormTokenColumnValue"), 160);
        this._lvBadTokens.Columns.Add(Localizer.GetString("SUIErrorsFormTokenColumnCondition"), 400);
        //
        // ImportErrorsForm
        //
        this.ClientSize = new System.Drawing.Size(720, 400);
        this.Controls.Add(this._tabControl);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = Localizer.GetString("SUIErrorsFormCaptionImporter");
        this._tabControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
