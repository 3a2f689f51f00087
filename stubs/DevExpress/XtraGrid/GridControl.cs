// Stand-in for the grid library's grid control (DevExpress.XtraGrid): a DataGridView that a
// GridView fills and styles.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            DoubleBuffered = true;
        }
    }
}
