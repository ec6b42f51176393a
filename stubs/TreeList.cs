// Stand-in for the DevExpress tree list, a commercial control that no registry serves. Given a
// DataView as DataSource with KeyFieldName and ParentFieldName, it shows the rows as a tree: a row
// whose parent value matches no row's key is a root, and each node shows the values of the visible
// columns in VisibleIndex order.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class TreeList : TreeView, ISupportInitialize
    {
        private readonly List<TreeListColumn> m_columns = new List<TreeListColumn>();
        private object m_dataSource;

        public List<TreeListColumn> Columns { get { return m_columns; } }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                Fill_Nodes();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Fill_Nodes()
        {
            BeginUpdate();
            Nodes.Clear();
            DataView view = m_dataSource as DataView;
            if (view != null)
            {
                List<TreeListColumn> shown = m_columns.FindAll(column => column.Visible && view.Table.Columns.Contains(column.FieldName));
                shown.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                Dictionary<string, TreeNode> byKey = new Dictionary<string, TreeNode>();
                List<TreeNode> nodes = new List<TreeNode>();
                foreach (DataRowView row in view)
                {
                    TreeNode node = new TreeNode(string.Join("  ", shown.ConvertAll(column => row[column.FieldName].ToString())));
                    node.Tag = row;
                    nodes.Add(node);
                    string key = row[KeyFieldName].ToString();
                    if (!byKey.ContainsKey(key))
                        byKey.Add(key, node);
                }
                foreach (TreeNode node in nodes)
                {
                    TreeNode parent;
                    if (byKey.TryGetValue(((DataRowView)node.Tag)[ParentFieldName].ToString(), out parent) && parent != node)
                        parent.Nodes.Add(node);
                    else
                        Nodes.Add(node);
                }
            }
            ExpandAll();
            EndUpdate();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }
}
