/*
 * Shows and edits the comparison operator of a ScanCondition. The editor lists operators chosen by
 * the system name of the condition's data type: S, SS, N and NS each map to their own operator
 * list. Committing stores the selected operator and asks WPF to redraw the selected row. Unlike
 * the other condition columns, it needs no controller.
 */
using Amazon.DynamoDB.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using Amazon.SyviTix.DynamoDB.Model;


namespace Amazon.SyviTix.DynamoDB.View.Columns
{
    /// <summary>
    /// Column to display and edit the conditional operator
    /// </summary>
    public class ConditionalOperatorColumn : DataGridBoundColumn
    {
        static readonly Thickness TEXT_MARGIN = new Thickness(5.0, 0.0, 5.0, 0.0);

        DataGridCell _currentCellBeingEdited;

        ConditionsTypes _currentEditedValue;
        ComboBox _currentEditedControl;

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            TextBlock block = new TextBlock();
            block.Margin = TEXT_MARGIN;
            // The text stays empty until the row has an attribute name.
            if (condition.HasAttributeName)
                block.Text = condition.Operator.DisplayName;

            block.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnMouseLeftButtonUp);

            return block;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            // Operators depend on the data type, which is only meaningful once an attribute is
            // chosen.
            if (!condition.HasAttributeName)
                return null;
            
            _currentCellBeingEdited = cell;
            _currentEditedControl = new ComboBox();
            _currentEditedControl.Style = cell.FindResource("FieldComboBox") as Style;
            _currentEditedControl.IsDropDownOpen = true;
            _currentEditedControl.DropDownClosed += this.OnDropDownClosed;

            IEnumerable<ConditionsTypes> source = null;

            // condition.DataType is dereferenced here, so a data type must be set. A system name
            // other than the four listed leaves source null and no operators are offered.
            switch (condition.DataType.SystemName)
            {
                case "S":
                    source = ConditionsTypes.StringOperators;
                    break;

                case "SS":
                    source = ConditionsTypes.StringSetOperators;
                    break;

                case "N":
                    source = ConditionsTypes.NumericOperators;
                    break;

                case "NS":
                    source = ConditionsTypes.NumericSetOperators;
                    break;
            }

            if (source != null)
            {
                foreach (ConditionsTypes condOper in source)
                {
                    _currentEditedControl.Items.Add(condOper);
                }
            }
            else
            {
                _currentEditedControl.SelectedIndex = 0;
            }

            // The current operator is kept only if it is valid for the current data type; for
            // example, after a switch from N to S, an operator missing from the string list is not
            // selected.
            if (condition.Operator != null && _currentEditedControl.Items.Contains(condition.Operator))
            {
                _currentEditedControl.SelectedValue = condition.Operator;
            }

            _currentEditedValue = condition.Operator;

            return _currentEditedControl;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            ScanCondition condition = _currentCellBeingEdited.DataContext as ScanCondition;

            // If no operator was selected, the as-cast yields null, and null is stored.
            condition.Operator = _currentEditedControl.SelectedValue as ConditionsTypes;
            
            // Refresh the row so it shows the new operator
            DataGridRow row = Amazon.SyviTix.CommonUI.DataGridHelper.GetSelectedRow(this.DataGridOwner);
            // Re-renders the selected row only; other rows are not touched.
            if (row != null)
                row.InvalidateVisual();

            _currentCellBeingEdited = null;
            _currentEditedControl = null;

            return true;
        }

        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Uses the grid's selected row rather than the clicked block, and edits only when an
            // attribute name exists.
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
