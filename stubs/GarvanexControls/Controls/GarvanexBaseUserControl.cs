// Stands in for the maker's UI library: the base of its composite controls
// (Garvanex.Controls.BaseUserControls).
using System.Windows.Forms;

namespace Garvanex.Controls.BaseUserControls
{
    public class GarvanexBaseUserControl : UserControl
    {
    }
}
