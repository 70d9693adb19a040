/*
 * Shows and edits the attribute name of a ScanCondition, with a prompt text while no name is set.
 * The editor is an editable ComboBox that lists the table's hash and range key names first, then
 * the cached column definitions sorted by name. Committing a new, non-empty name stores it and
 * picks a data type from the key schema or the cached definition. It then rewrites the data type
 * and operator cells of the selected row, because they depend on the attribute. Initialize must be
 * called before editing, since the controller's model is read.
 */
using Amazon.SyviTix.DynamoDB.Controller;
using Amazon.DynamoDB.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using Amazon.SyviTix.DynamoDB.Model;


namespace Amazon.SyviTix.DynamoDB.View.Columns
{
    /// <summary>
    /// Column to display and edit the attribute name to query
    /// </summary>
    public class ConditionalAttributeColumn : DataGridColumn
    {
        protected static readonly Thickness TEXT_MARGIN = new Thickness(5.0, 0.0, 5.0, 0.0);
        DataGridCell _currentCellBeingEdited;

        /// <summary>
        /// The name at the start of the edit; CommitCellEdit compares against it to skip unchanged
        /// edits.
        /// </summary>
        string _currentEditedValue;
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
            if (string.IsNullOrEmpty(condition.AttributeName))
            {
                block.Text = "Select attribute to match...";
            }
            else
            {
                block.Text = condition.AttributeName;
            }
            block.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnMouseLeftButtonUp);

            return block;
        }

        /// <summary>
        /// Unlike the other condition columns, this one edits rows with no attribute name yet,
        /// which is how the first name gets set.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            _currentCellBeingEdited = cell;
            _currentEditedControl = new ComboBox();
            _currentEditedControl.Style = cell.FindResource("FieldComboBox") as Style;
            _currentEditedControl.IsEditable = true;

            _currentEditedControl.IsDropDownOpen = true;

            // Add keys first
            if (_controller.Model.TableDescription != null && _controller.Model.TableDescription.KeySchema != null)
            {
                KeySchema schema = _controller.Model.TableDescription.KeySchema;
                // A HashKeyElement is assumed whenever a KeySchema exists; the range key is
                // optional.
                _currentEditedControl.Items.Add(schema.HashKeyElement.AttributeName);
                if (schema.RangeKeyElement != null)
                    _currentEditedControl.Items.Add(schema.RangeKeyElement.AttributeName);
            }
            

            // Now add cached columns for this table
            IEnumerable<DynamoDBColumnDefinition> defs = DynamoDBColumnDefinition.ReadCachedDefinitions(_controller.Model.SettingsKey);
            foreach (var def in defs.OrderBy(x => x.AttributeName))
            {
                _currentEditedControl.Items.Add(def.AttributeName);
            }

            // Because the box is editable, names that are not in the list can still be typed and
            // committed.
            _currentEditedControl.SelectedValue = condition.AttributeName;
            _currentEditedValue = condition.AttributeName;

            return _currentEditedControl;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            // Empty or unchanged text returns true without touching the condition. Clearing the
            // box keeps the old name, and re-committing the same name keeps its data type.
            if (string.IsNullOrEmpty(_currentEditedControl.Text) || _currentEditedValue == _currentEditedControl.Text)
                return true;

            ScanCondition condition = _currentCellBeingEdited.DataContext as ScanCondition;
            condition.AttributeName = _currentEditedControl.Text;

            // Set the type so the query is useful by default
            KeySchema schema = _controller.Model.TableDescription != null ? _controller.Model.TableDescription.KeySchema : null;
            // Lookup order is hash key, then range key, then the first cached definition with the
            // same name (ordinal, case-sensitive). If none matches, the previous data type is
            // kept.
            if (schema != null && condition.AttributeName == schema.HashKeyElement.AttributeName)
            {
                condition.SetDataType(schema.HashKeyElement.AttributeType);
            }
            else if (schema != null && schema.RangeKeyElement != null && condition.AttributeName == schema.RangeKeyElement.AttributeName)
            {
                condition.SetDataType(schema.RangeKeyElement.AttributeType);
            }
            else
            {
                IEnumerable<DynamoDBColumnDefinition> defs = DynamoDBColumnDefinition.ReadCachedDefinitions(_controller.Model.SettingsKey);
                DynamoDBColumnDefinition def = defs.FirstOrDefault(x => string.Equals(x.AttributeName, condition.AttributeName));
                if (def != null)
                    condition.SetDataType(def.DefaultDataType);
            }


            // Refresh the data type and operator cells because they depend on the new attribute
            DataGridRow row = Amazon.SyviTix.CommonUI.DataGridHelper.GetSelectedRow(this.DataGridOwner);
            if (row != null)
            {
                // Column indexes 1 and 2 assume the data type column is second and the operator
                // column third.
                DataGridCell cell = Amazon.SyviTix.CommonUI.DataGridHelper.GetCell(this.DataGridOwner, row, 1);
                TextBlock block = cell.Content as TextBlock;
                if(block != null)
                    block.Text = string.Format(ConditionalDataTypeColumn.CellContentStringFormat, condition.DataType.DisplayName);

                DataGridCell cell2 = Amazon.SyviTix.CommonUI.DataGridHelper.GetCell(this.DataGridOwner, row, 2);
                block = cell2.Content as TextBlock;
                if (block != null)
                    block.Text = condition.Operator.DisplayName;
            }

            _currentCellBeingEdited = null;
            _currentEditedControl = null;

            return true;
        }

        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Passes the mouse event to BeginEdit and, unlike the other columns, does no
            // attribute-name check.
            this.DataGridOwner.BeginEdit(e);
        }
    }
}
