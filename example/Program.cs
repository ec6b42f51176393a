// Opens one window of the tools library: catalog, import, templet or panel.
using System;
using System.Data;
using System.Windows.Forms;
using Valreno.Assets.Client.Common;
using Valreno.Assets.Client.Tools;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // Only the first argument is read; with none, the empty string matches no case and falls
        // through to the usage line.
        switch (args.Length > 0 ? args[0] : "")
        {
            case "catalog":
                Application.Run(new AssetCatalog_Import());
                break;
            case "import":
                // The import dialog is shown modally instead of through Application.Run. Only
                // after OK is each row of its first result table printed to the console with
                // tab-separated values; a null result or a DataSet without tables prints nothing.
                Excel_CommonImport import = new Excel_CommonImport();
                if (import.ShowDialog() == DialogResult.OK && import.DataSet_ImportResult != null && import.DataSet_ImportResult.Tables.Count > 0)
                    foreach (DataRow row in import.DataSet_ImportResult.Tables[0].Rows)
                        Console.WriteLine(string.Join("\t", row.ItemArray));
                break;
            case "templet":
                Application.Run(new Form_CommonImportTemplet());
                break;
            case "panel":
                Form form = new Form();
                form.ClientSize = new System.Drawing.Size(760, 460);
                // Panel_CommonImport is a control, not a form, so it is docked to fill a plain
                // 760×460 form that Application.Run shows, with 资产新增模板 as its template type.
                Panel_CommonImport panel = new Panel_CommonImport();
                panel.OpType = ImportTempletType.资产新增模板;
                panel.Dock = DockStyle.Fill;
                form.Controls.Add(panel);
                Application.Run(form);
                break;
            default:
                Console.WriteLine("usage: Example.exe catalog|import|templet|panel");
                break;
        }
    }
}
