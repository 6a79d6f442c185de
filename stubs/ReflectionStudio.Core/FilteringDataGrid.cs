// Stand-in for the report program's WPF framework: its filtering grid, here a plain DataGrid.
using System.Windows.Controls;

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
