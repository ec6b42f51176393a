/*
 * Drives the asset catalogue import window from end to end. A test sets the path box and clicks
 * import or save inside a Dialogs scope, then checks the returned messages, the tree list and the
 * AssetCatalog.xml written by a save. Each test gets its window from Open, which changes the
 * current directory before the window is built, so the stored catalogue read back is the one that
 * test saved. The cases cover a full five-level hierarchy, sheets that skip a level or lack a
 * name, a repeated code that only the save rejects, and paths that are not .xls or do not exist.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Xunit;

namespace Valreno.Assets.Client.Tools.Tests
{
    public class AssetCatalogImportTests
    {
        /// <summary>
        /// Title fills the sheet's first row, so the first data row is row 3 in the hierarchy
        /// theory's terms only after one more row: here the first data row is row 2 and the row
        /// built in that theory is row 3, the number its expected errors cite.
        /// </summary>
        private static readonly object[] Title = { "资产目录" };

        // Imports the file through the window, answering its dialogs; returns the messages shown.
        private static string[] Import(AssetCatalog_Import form, string path)
        {
            Ui.Get<TextBox>(form, "textBox_FielPath").Text = path;
            using (Dialogs dialogs = new Dialogs())
            {
                Ui.Click(form, "button_StartImport");
                return dialogs.Messages.ToArray();
            }
        }

        /// <summary>
        /// Mirrors Import for the save button; a successful save yields a warning first and then
        /// the result, so callers read messages[0] and messages[1].
        /// </summary>
        private static string[] Save(AssetCatalog_Import form)
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Ui.Click(form, "button_Save");
                return dialogs.Messages.ToArray();
            }
        }

        private static AssetCatalog_Import Open()
        {
            // The directory changes before the window exists, so the relative AssetCatalog.xml
            // that saving writes and StoredCatalog reads belongs to this test alone.
            Environment.CurrentDirectory = Ui.NewFolder();
            AssetCatalog_Import form = new AssetCatalog_Import();
            form.Show();
            return form;
        }

        /// <summary>
        /// Reads the saved catalogue relative to the directory chosen in Open; its first table
        /// holds one row per catalogue entry in stored order.
        /// </summary>
        private static DataTable StoredCatalog()
        {
            DataSet stored = new DataSet();
            stored.ReadXml("AssetCatalog.xml");
            return stored.Tables[0];
        }

        [Fact]
        public void ImportedCatalogueShowsAsTreeAndSaveReplacesTheStoredOne()
        {
            Ui.Run(() =>
            {
                // Each level puts its code and name in a column pair that moves two to the right
                // per level (0-1, 2-3, 4-5, 6-7, 8-9), so every row nests under the nearest
                // earlier row one level up; an empty row comes before the second top-level entry.
                string path = Ui.Xls("catalog.xls", Title,
                    new object[] { 1.0, "房屋", null, null, null, null, null, null, null, null, "栋", 50.0, "A", "主体" },
                    new object[] { null, null, 2.0, "住宅" },
                    new object[] { null, null, null, null, 3.0, "砖混" },
                    new object[] { null, null, null, null, null, null, "11", "一层" },
                    new object[] { null, null, null, null, null, null, null, null, 1.0, "东侧", null, "5.5" },
                    new object[] { },
                    new object[] { 2.0, "设备", null, null, null, null, null, null, null, null, "台", 10.0 });
                AssetCatalog_Import form = Open();

                // Importing the same file twice still leaves two roots, not four, so a second
                // import replaces the tree rather than adding to it.
                Assert.Empty(Import(form, path));
                Assert.Empty(Import(form, path));
                TreeList tree = Ui.Get<TreeList>(form, "treeList_AssetCatalog");
                Assert.Equal(2, tree.Nodes.Count);
                // The fifth-level node is reached only by following first children down from the
                // first root, which shows each level was attached under the one above.
                TreeNode point = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                // A full code is the parent's code plus the level's code padded to two digits: 1.0
                // gives "01", then 2.0 gives "01.02" and 3.0 "01.02.03", "11" stays "11", and 1.0
                // gives "01.02.03.11.01". Visible column values follow, joined by two spaces.
                Assert.StartsWith("01.02.03.11.01  东侧  01.02.03.11  5  点", point.Text);
                Assert.StartsWith("01  房屋    1  类  栋  50  A  主体", tree.Nodes[0].Text);
                Assert.StartsWith("02  设备", tree.Nodes[1].Text);

                // The stored rows keep the order of the import, top-level entry first and its
                // descendants before "02".
                string[] messages = Save(form);
                Assert.StartsWith("警告", messages[0]);
                Assert.Equal("保存导入资产目录成功！", messages[1]);
                DataTable stored = StoredCatalog();
                Assert.Equal(new[] { "01", "01.02", "01.02.03", "01.02.03.11", "01.02.03.11.01", "02" },
                    stored.Rows.Cast<DataRow>().Select(row => row["CATALOGID"].ToString()));
                Assert.Equal("0", stored.Rows[4]["YEARSOFDEPRECIATION"]);
                form.Close();
            });
        }

        /// <summary>
        /// Each case builds a second data row (sheet row 3) that skips a level. With orphanColumn 5
        /// that row puts code "2" in column 4 and a name in column 5, which is 目, while the first
        /// row only supplies a 类, so no 项 exists. With 0, column 2 gets a code but column 3 gets no
        /// name, which is the cited row 3, column 4.
        /// </summary>
        [Theory]
        [InlineData(3, "第3行为“项”，没有对应的“类”")]
        [InlineData(5, "第3行为“目”，没有对应的“项”")]
        [InlineData(7, "第3行为“节”，没有对应的“目”")]
        [InlineData(9, "第3行为“点”，没有对应的“节”")]
        [InlineData(0, "第3行第4列缺少名称")]
        public void SheetThatBreaksTheHierarchyIsRefusedAndLeavesNothingToSave(int orphanColumn, string error)
        {
            Ui.Run(() =>
            {
                object[] row = new object[10];
                if (orphanColumn == 0)
                    row[2] = "2";
                else
                {
                    row[orphanColumn - 1] = "2";
                    row[orphanColumn] = "名称";
                }
                // For orphanColumn 3 the first row has no code, so no 类 exists even though the
                // second row sits directly below that level.
                string path = Ui.Xls("catalog.xls", Title, new object[] { orphanColumn == 3 ? null : "1", "房屋" }, row);
                AssetCatalog_Import form = Open();

                Assert.Contains(error, Assert.Single(Import(form, path)));
                // A refused sheet leaves the tree empty, and saving then only asks for an import,
                // so nothing partial can be stored.
                Assert.Empty(Ui.Get<TreeList>(form, "treeList_AssetCatalog").Nodes);
                Assert.Equal(new[] { "请先导入资产目录数据！" }, Save(form));
                form.Close();
            });
        }

        [Fact]
        public void RepeatedCodeIsRefusedByTheServiceAndTheStoredCatalogueStays()
        {
            Ui.Run(() =>
            {
                AssetCatalog_Import form = Open();
                Import(form, Ui.Xls("good.xls", Title, new object[] { "1", "房屋" }));
                Save(form);

                // "1" and "01" both pad to the code "01", so this sheet holds the same code twice;
                // the failure is reported at save time.
                Import(form, Ui.Xls("repeat.xls", Title, new object[] { "1", "房屋" }, new object[] { "01", "土地" }));
                string[] messages = Save(form);

                Assert.StartsWith("保存导入资产目录失败！", messages[1]);
                // After the failed save the stored file still holds only the single entry from the
                // first save.
                Assert.Equal("01", StoredCatalog().Rows.Cast<DataRow>().Single()["CATALOGID"]);
                Assert.Equal("房屋", StoredCatalog().Rows[0]["CATALOGNAME"]);
                form.Close();
            });
        }

        [Fact]
        public void FileThatIsNotXlsIsRefused()
        {
            Ui.Run(() =>
            {
                AssetCatalog_Import form = Open();
                // An existing file with an .xlsx extension gets the not-Excel message. The .xls
                // path built from it does not exist and gets the not-found message, so both checks
                // are reached.
                string path = Path.Combine(Ui.NewFolder(), "catalog.xlsx");
                File.WriteAllText(path, "");

                Assert.StartsWith("指定的导入文件不Excel文件！", Assert.Single(Import(form, path)));
                Assert.StartsWith("指定的导入文件不存在！", Assert.Single(Import(form, path + ".xls")));
                form.Close();
            });
        }
    }
}
