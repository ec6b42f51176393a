// Stand-in for the asset server's main data web service, which can't be had here. It keeps the asset
// catalogue in AssetCatalog.xml in the working directory.
using System;
using System.Data;
using System.IO;

namespace Valreno.Assets.Client.Common.MainDataService
{
    public class AssetMainDataService
    {
        public const string CatalogFile = "AssetCatalog.xml";

        public bool AssetCatalog_ImportSave(DataSet ds, ref string error)
        {
            return Replace_Catalog(ds, ref error);
        }

        public bool AssetCatalog_ImportSave_More(DataSet ds, ref string error)
        {
            return Replace_Catalog(ds, ref error);
        }

        // The rows sent replace the whole catalogue, keyed on CATALOGID; rows that can't be stored
        // leave the catalogue kept before as it was.
        private bool Replace_Catalog(DataSet ds, ref string error)
        {
            try
            {
                DataTable catalog = ds.Tables[0].Copy();
                catalog.TableName = "AssetCatalog";
                catalog.PrimaryKey = new DataColumn[] { catalog.Columns["CATALOGID"] };
                StringWriter text = new StringWriter();
                catalog.WriteXml(text, XmlWriteMode.WriteSchema);
                File.WriteAllText(CatalogFile, text.ToString());
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
