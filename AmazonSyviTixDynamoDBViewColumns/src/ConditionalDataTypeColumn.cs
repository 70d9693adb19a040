/*
 * Shows the condition's data type as "as {type}" and edits it through a drop-down. The offered
 * types depend on the attribute: a hash or range key of the loaded schema gets KeyDataTypes, and
 * any other attribute gets AttributeDataTypes. Committing stores the selected type and rewrites
 * the operator cell in column 2, since the valid operators depend on the type. Initialize must be
 * called before editing, because the controller's key schema is read.
 */
using Amazon.SyviTix.DynamoDB.Controller;
using Amazon.DynamoDB.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


using Amazon.SyviTix.DynamoDB.Model;


namespace Amazon.SyviTix.DynamoDB.View.Columns
{
    /// <summary>
    /// Column to display and edit the data type of the attribute to querty. This corresponds to the 'as' keyword in the condition filter
    /// </summary>
    public class ConditionalDataTypeColumn : DataGridBoundColumn
    {
        static readonly Thickness TEXT_MARGIN = new Thickness(5.0, 0.0, 5.0, 0.0);
        /// <summary>
        /// Public so that ConditionalAttributeColumn formats the cell the same way; it is also used
        /// as ItemStringFormat, so drop-down items read like the cell.
        /// </summary>
        public static readonly string CellContentStringFormat = "as {0}";

        DataGridCell _currentCellBeingEdited;

        DataTypes _currentEditedValue;
        ComboBox _currentEditedControl;

        TableBrowserController _controller;

        public void Initialize(TableBrowserController controller)
        {
            _controller = controller;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            TextBlock block = new TextBlock();
            block.Margin = TEXT_MARGIN;
            // The text stays empty until an attribute name is set.
            if (condition.HasAttributeName)
                block.Text = string.Format(CellContentStringFormat, condition.DataType.DisplayName);

            block.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnMouseLeftButtonUp);

            return block;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            // No editor is shown before an attribute is chosen, since the type list depends on it.
            if (!condition.HasAttributeName)
                return null;

            _currentCellBeingEdited = cell;
            _currentEditedControl = new ComboBox();
            _currentEditedControl.Style = cell.FindResource("FieldComboBox") as Style;
            _currentEditedControl.IsDropDownOpen = true;
            _currentEditedControl.ItemStringFormat = CellContentStringFormat;
            _currentEditedControl.DropDownClosed += this.OnDropDownClosed;

            IEnumerable<DataTypes> source = null;

            // While the table description or key schema is not loaded, no attribute counts as a key.
            KeySchema schema = _controller.Model.TableDescription != null ? _controller.Model.TableDescription.KeySchema : null;
            // Names are compared with string.Equals, which is ordinal and case-sensitive, against
            // both key names of the schema.
            if (schema != null && (string.Equals(condition.AttributeName, schema.HashKeyElement.AttributeName) ||
                (schema.RangeKeyElement != null && string.Equals(condition.AttributeName, schema.RangeKeyElement.AttributeName))))
            {
                source = DataTypes.KeyDataTypes;
            }
            else
            {                   
                source = DataTypes.AttributeDataTypes;
            }

            if (source != null)
            {
                foreach (DataTypes type in source)
                {
                    _currentEditedControl.Items.Add(type);
                }
            }
            else
            {
                _currentEditedControl.SelectedIndex = 0;
            }

            // The current type is pre-selected only if it is among the offered types; otherwise
            // nothing is selected.
            if (condition.DataType != null && _currentEditedControl.Items.Contains(condition.DataType))
            {
                _currentEditedControl.SelectedValue = condition.DataType;
            }

            _currentEditedValue = condition.DataType;

            return _currentEditedControl;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            ScanCondition condition = _currentCellBeingEdited.DataContext as ScanCondition;

            // If nothing was selected, SelectedValue is null and the as-cast stores null as the
            // data type.
            condition.DataType = _currentEditedControl.SelectedValue as DataTypes;

            // Refresh the operator cell because the operator may change with the new data type
            DataGridRow row = Amazon.SyviTix.CommonUI.DataGridHelper.GetSelectedRow(this.DataGridOwner);
            if (row != null)
            {
                // Column index 2 assumes the operator column is third in the grid.
                DataGridCell cell = Amazon.SyviTix.CommonUI.DataGridHelper.GetCell(this.DataGridOwner, row, 2);
                TextBlock block = cell.Content as TextBlock;
                if (block != null)
                    block.Text = condition.Operator.DisplayName;
            }

            _currentCellBeingEdited = null;
            _currentEditedControl = null;

            return true;
        }

        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Uses the grid's selected row rather than the clicked block, and edits only once the
            // row has an attribute name.
            DataGridRow row = Amazon.SyviTix.CommonUI.DataGridHelper.GetSelectedRow(this.DataGridOwner);
            ScanCondition condition = row.Item as ScanCondition;

            if (condition.HasAttributeName)
            {
                this.DataGridOwner.BeginEdit();
            }
        }

        private void OnDropDownClosed(object sender, System.EventArgs e)
        {
        }
    }
}
