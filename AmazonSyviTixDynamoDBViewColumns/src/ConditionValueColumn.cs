/*
 * Displays and edits the value part of a ScanCondition row in a WPF DataGrid. Read-only cells are
 * TextBlocks showing the condition's formatted values, and a left click begins editing once the
 * row has an attribute name. Editing builds a styled ComboBox whose template parts (value list
 * grid, OK, Cancel, Add and Remove buttons) are wired up when it loads. Set conditions are edited
 * through ValueCollection, while other conditions take the typed text. CommitCellEdit writes the
 * result back to the condition. The cell, control and collection of the current edit live in
 * fields, so only one edit is tracked at a time.
 */
using Amazon.SyviTix.DynamoDB.Controller;
using Amazon.DynamoDB.Model;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using Amazon.SyviTix.DynamoDB.Model;
using Amazon.SyviTix.Util;

namespace Amazon.SyviTix.DynamoDB.View.Columns
{
    /// <summary>
    /// The value column in the condition query grid. This is the most complex column in the grid because it has to handle
    /// different styling and has two distinct editing modes. The two editing modes are determin at runtime depending in the
    /// operator. If the operator requires mutip singl emvalues the combo box is editable and simply accepts any value entered
    /// in the list of input values. If it is a set operator a multi value input box is displayed to allow the management of 
    /// adding and removing values from the set.
    /// </summary>
    public class ConditionValueColumn : DataGridBoundColumn
    {
        static readonly Thickness TEXT_MARGIN = new Thickness(5.0, 0.0, 5.0, 0.0);

        /// <summary>
        /// Set by GenerateEditingElement and read by CommitCellEdit, which finds the ScanCondition
        /// through its DataContext; it is cleared after a commit.
        /// </summary>
        DataGridCell _currentCellBeingEdited;

        IEnumerable<string> _currentEditedValue;
        
        /// <summary>
        /// CommitCellEdit reads this control's Text when the condition is not a set.
        /// </summary>
        ComboBox _currentEditedControl;
        /// <summary>
        /// Template parts found in CurrentEditedControl_Loaded; the grid drives the enabled state
        /// of the Remove button.
        /// </summary>
        DataGrid _valueListGrid;
        Button _removeFromListButton;

        TableBrowserController _controller;

        public void Initialize(TableBrowserController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Returns null for items that are not ScanConditions; the text stays empty until an
        /// attribute name is chosen.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            TextBlock block = new TextBlock();
            block.Margin = TEXT_MARGIN;
            if (condition.HasAttributeName)
                block.Text = condition.FormattedValues;

            // Clicking the read-only text is what starts editing; see OnMouseLeftButtonUp.
            block.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnMouseLeftButtonUp);

            return block;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ScanCondition condition = dataItem as ScanCondition;
            if (condition == null)
                return null;

            // Rows without an attribute name get no editor, so values cannot be entered before the
            // attribute is picked.
            if (!condition.HasAttributeName)
                return null;

            _currentCellBeingEdited = cell;
            _currentEditedControl = new ComboBox();
            _currentEditedControl.Loaded += new RoutedEventHandler(this.CurrentEditedControl_Loaded);
            // The "ConditionValueEditPanel" style's template must supply the PART_ elements looked
            // up in CurrentEditedControl_Loaded.
            _currentEditedControl.Style = cell.FindResource("ConditionValueEditPanel") as Style;
            // Set conditions open the drop-down at once and block typing, so the multi-value list
            // is shown; single-value conditions get a plain editable text box.
            _currentEditedControl.IsDropDownOpen = condition.IsSet;
            _currentEditedControl.IsEditable = !condition.IsSet;

            
            // A new collection is built for every edit, so entries added or removed in a cancelled
            // edit never reach the condition; only CommitCellEdit copies them back.
            this.ValueCollection = new ObservableCollection<MutableString>();
            foreach (string str in condition.Values)
            {
                this.ValueCollection.Add(new MutableString(str));
            }
            
            _currentEditedControl.ItemsSource = this.ValueCollection;
            _currentEditedValue = condition.Values;            

            return _currentEditedControl;
        }

        /// <summary>
        /// Get to the sub controls when the editing container is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentEditedControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts can only be found once the template is applied. _valueListGrid is
            // used without a null check, so PART_MultiValueList is required, while each button is
            // optional.
            Control owner = sender as Control;

            ControlTemplate template = owner.Template;
            _valueListGrid = template.FindName("PART_MultiValueList", owner) as DataGrid;
            _valueListGrid.SelectionChanged += new SelectionChangedEventHandler(this.ValuesDataGrid_SelectionChanged);

            Button button = template.FindName("PART_OKButton", owner) as Button;
            if (button != null)
                button.Click += new RoutedEventHandler(OKButton_Click);

            button = template.FindName("PART_CancelButton", owner) as Button;
            if (button != null)
                button.Click += new RoutedEventHandler(CancelButton_Click);
            
            button = template.FindName("PART_AddValueButton", owner) as Button;
            if (button != null)
                button.Click += new RoutedEventHandler(AddToListButton_Click);

            _removeFromListButton = template.FindName("PART_RemoveValueButton", owner) as Button;
            if (_removeFromListButton != null)
            {
                _removeFromListButton.Click += new RoutedEventHandler(this.RemoveFromListButton_Click);
                // Remove starts disabled and is enabled by the selection handler only while at
                // least one row is selected.
                _removeFromListButton.IsEnabled = false;
            }
        }
        
        private void ValuesDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _removeFromListButton.IsEnabled = _valueListGrid.SelectedItems.Count > 0;
        }

        private void AddToListButton_Click(object sender, RoutedEventArgs e)
        {
            // Adds an empty entry for the user to fill in; if it is left blank, it is still
            // committed as an empty string.
            this.ValueCollection.Add(new MutableString());
        }

        private void RemoveFromListButton_Click(object sender, RoutedEventArgs e)
        {
            IList selectedItems = _valueListGrid.SelectedItems;
            // Walks the selection from the end because removing items from the bound collection
            // can also drop them from SelectedItems. For each selected entry, the last item with
            // an equal Value is removed. With values ["a", "a"] and one "a" selected, only the
            // second "a" goes, whichever row was picked.
            for (int i = selectedItems.Count - 1; i >= 0; i--)
            {
                string str = (selectedItems[i] as MutableString).Value;
                
                for (int j = this.ValueCollection.Count - 1; j >= 0; j--)
                {
                    if (this.ValueCollection[j].Value == str)
                    {
                        this.ValueCollection.RemoveAt(j);
                        break;
                    }
                }
                    
            }
        }
        
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing true ends editing mode, which routes into CommitCellEdit.
            this.DataGridOwner.CommitEdit(DataGridEditingUnit.Cell, true);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling leaves condition.Values untouched because ValueCollection is never copied
            // back on this path.
            this.DataGridOwner.CancelEdit(DataGridEditingUnit.Cell);
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            ScanCondition condition = _currentCellBeingEdited.DataContext as ScanCondition;

            List<string> values = new List<string>();
            // A set copies every entry in list order. Otherwise the single typed text is used, so
            // typing "42" gives Values = ["42"], and an empty box gives [""].
            if (condition.IsSet)
            {
                foreach (MutableString str in this.ValueCollection)
                {
                    values.Add(str.Value);
                }
            }
            else
            {
                values.Add(_currentEditedControl.Text);
            }

            condition.Values = values;

            TextBlock block = _currentCellBeingEdited.Content as TextBlock;
            // Updates the display text only when the cell currently holds a TextBlock.
            if (block != null)
                block.Text = condition.FormattedValues;

            _currentCellBeingEdited = null;
            _currentEditedControl = null;

            return true;
        }

        public ObservableCollection<MutableString> ValueCollection { get; set; }

        /// <summary>
        /// Reads the condition from the grid's selected row rather than from the clicked block, and
        /// edits only once an attribute name exists.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataGridRow row = Amazon.SyviTix.CommonUI.DataGridHelper.GetSelectedRow(this.DataGridOwner);
            ScanCondition condition = row.Item as ScanCondition;

            if (condition.HasAttributeName)
            {
                this.DataGridOwner.BeginEdit();
            }
        }
    }
}
