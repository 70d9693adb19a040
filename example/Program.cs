/*
 * Builds one WPF window that hosts a scan-condition grid above the database launch options page. A
 * table model whose key schema has a string hash key "id" and a numeric range key "created" is
 * wrapped in a controller, and the attribute, data type and value columns receive that controller
 * through Initialize. The grid starts with one empty ScanCondition row. The options page is
 * refreshed for the "mysql" engine and then given the security, parameter and subnet groups and
 * the zones it offers. A button reads the page's current choices back into a message box.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Amazon.DynamoDB.Model;
using Amazon.EC2.Model;
using Amazon.RDS.Model;
using Amazon.SyviTix.DynamoDB.Controller;
using Amazon.SyviTix.DynamoDB.Model;
using Amazon.SyviTix.DynamoDB.View.Columns;
using Amazon.SyviTix.RDS.WizardPages.PageUI;

namespace Amazon.SyviTix.Example
{
    /// <summary>
    /// Does the host's part for both controls: one window with the scan-condition grid and the
    /// launch options page.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Opens the window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The application is created first; Run at the end shows the window, runs the message
            // loop and returns once the window closes.
            Application application = new Application();

            // The table description carries both key elements, each naming an attribute and its
            // type by system name.
            TableBrowserModel model = new TableBrowserModel
            {
                SettingsKey = "example-table",
                TableDescription = new TableDescription
                {
                    KeySchema = new KeySchema
                    {
                        HashKeyElement = new KeySchemaElement { AttributeName = "id", AttributeType = "S" },
                        RangeKeyElement = new KeySchemaElement { AttributeName = "created", AttributeType = "N" }
                    }
                }
            };
            TableBrowserController controller = new TableBrowserController(model);

            ConditionalAttributeColumn attributeColumn = new ConditionalAttributeColumn { Header = "Attribute" };
            ConditionalDataTypeColumn dataTypeColumn = new ConditionalDataTypeColumn { Header = "Data type" };
            ConditionalOperatorColumn operatorColumn = new ConditionalOperatorColumn { Header = "Operator" };
            ConditionValueColumn valueColumn = new ConditionValueColumn { Header = "Value", Width = new DataGridLength(1, DataGridLengthUnitType.Star) };
            attributeColumn.Initialize(controller);
            dataTypeColumn.Initialize(controller);
            valueColumn.Initialize(controller);

            // With AutoGenerateColumns off, only the four columns added below appear. With
            // CanUserAddRows off, the grid shows no blank new-item row, so its rows are only those
            // in ItemsSource.
            DataGrid grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, Height = 150 };
            grid.Columns.Add(attributeColumn);
            grid.Columns.Add(dataTypeColumn);
            grid.Columns.Add(operatorColumn);
            grid.Columns.Add(valueColumn);
            // An ObservableCollection lets the grid follow rows that are added or removed later;
            // it starts with one default condition.
            grid.ItemsSource = new ObservableCollection<ScanCondition> { new ScanCondition() };

            LaunchDBInstanceOptionsPage page = new LaunchDBInstanceOptionsPage();
            // "mysql" is one of the engine names that RDSServiceMeta registers.
            page.RefreshContent("mysql", false);
            page.AvailableSecurityGroups = new[] { new DBSecurityGroup { DBSecurityGroupName = "default" }, new DBSecurityGroup { DBSecurityGroupName = "web" } };
            page.AvailableParameterGroups = new[] { new DBParameterGroup().WithDBParameterGroupName("mysql-params") };
            page.AvailableSubnetGroups = new[] { new DBSubnetGroup().WithDBSubnetGroupName("private-subnets") };
            page.AvailabilityZones = new[] { new AvailabilityZone().WithZoneName("us-east-1a"), new AvailabilityZone().WithZoneName("us-east-1b") };

            Button showChoices = new Button { Content = "Show choices", Margin = new Thickness(10) };
            // The handler reads the page's properties when the button is clicked, not when the
            // window is built, so the box shows the current choices; the chosen security groups
            // are joined with ", ".
            showChoices.Click += (sender, e) => MessageBox.Show(string.Format(
                "Name: {0}\nPort: {1}\nZone: {2}\nSubnet group: {3}\nParameter group: {4}\nSecurity groups: {5}\nAdd CIDR: {6}",
                page.DatabaseName, page.DatabasePort, page.AvailabilityZone, page.DBSubnetGroup, page.DBParameterGroup,
                string.Join(", ", page.DBSecurityGroups), page.AddCIDRToSecurityGroups));

            StackPanel panel = new StackPanel();
            panel.Children.Add(grid);
            panel.Children.Add(page);
            panel.Children.Add(showChoices);

            Window window = new Window { Title = "Scan conditions and launch options", Width = 640, Height = 720, Content = panel };
            // Merging this dictionary into the window's resources lets controls inside the window
            // find the styles from ConditionGridStyles.xaml in the
            // AmazonSyviTixDynamoDBViewColumns assembly.
            window.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/AmazonSyviTixDynamoDBViewColumns;component/src/ConditionGridStyles.xaml")
            });
            application.Run(window);
        }
    }
}
