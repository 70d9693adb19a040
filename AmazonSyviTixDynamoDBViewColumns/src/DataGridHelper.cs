using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Amazon.SyviTix.CommonUI
{
    /// <summary>
    /// Finds the rows and cells that a DataGrid has made for its items.
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// Returns the row that shows the grid's selected item, or null.
        /// </summary>
        public static DataGridRow GetSelectedRow(DataGrid grid)
        {
            if (grid.SelectedItem == null)
                return null;

            return grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem) as DataGridRow;
        }

        /// <summary>
        /// Returns the row's cell in a column, scrolling the column into view when the row's
        /// cells are not made yet.
        /// </summary>
        public static DataGridCell GetCell(DataGrid grid, DataGridRow row, int columnIndex)
        {
            DataGridCellsPresenter presenter = FindChild<DataGridCellsPresenter>(row);
            DataGridCell cell = presenter == null ? null : presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            if (cell == null)
            {
                grid.ScrollIntoView(row.Item, grid.Columns[columnIndex]);
                grid.UpdateLayout();
                presenter = FindChild<DataGridCellsPresenter>(row);
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            }

            return cell;
        }

        static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindChild<T>(child);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
