using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Text;

using Amazon.RDS.Model;
using Amazon.EC2.Model;

namespace Amazon.SyviTix.RDS.WizardPages.PageUI
{
    /// <summary>
    /// Page that gathers the user input for the optional parameters.
    /// </summary>
    /// <remarks>
    /// Ideally this code should be using binding but when the project was developed we had to deal .NET 3.5
    /// and couldn't use RelayCommands from the MVVM Light code base or delegates which would have made
    /// testing of this page much easier. So instead direct controls on the page are manipulated from within the wizard pages
    /// to ensure the user interface is in the correct state for moving to the next and previous pages.
    /// </remarks>
    /// <seealso cref="Amazon.SyviTix.RDS.WizardPages.LaunchDBInstanceOptionsPage"/>
    public partial class LaunchDBInstanceOptionsPage : UserControl, INotifyPropertyChanged
    {
        const string PORT_RANGE_HINTFORMAT = "{0}-{1}";

        /// <summary>
        /// The groups are wrapped so the checkbox template can bind IsSelected two-way.
        /// DBSecurityGroups reads that flag back.
        /// </summary>
        ObservableCollection<SelectableGroup<DBSecurityGroup>> _securityGroups = new ObservableCollection<SelectableGroup<DBSecurityGroup>>();
        ObservableCollection<DBParameterGroup> _parameterGroups = new ObservableCollection<DBParameterGroup>();
        ObservableCollection<DBSubnetGroup> _vpcSubnets = new ObservableCollection<DBSubnetGroup>();
        ObservableCollection<Amazon.EC2.Model.AvailabilityZone> _availabilityZones = new ObservableCollection<Amazon.EC2.Model.AvailabilityZone>();

        DBEngineMeta _engineMeta;

        /// <summary>
        /// Default constructor
        /// </summary>
        public LaunchDBInstanceOptionsPage()
        {
            // The named controls exist only after InitializeComponent, so the ItemsSource
            // assignments must follow it.
            InitializeComponent();
            this._dbParamGroups.ItemsSource = this._parameterGroups;
            this._dbSecurityGroups.ItemsSource = this._securityGroups;
            this._mySqlVPC.ItemsSource = this._vpcSubnets;
            // All three zone combo boxes share one collection, so a single AvailabilityZones
            // assignment fills whichever engine grid is visible.
            this._mySqlAvailZone.ItemsSource = this._availabilityZones;
            this._oracleAvailZone.ItemsSource = this._availabilityZones;
            this._sqlserverAvailZone.ItemsSource = this._availabilityZones;
        }

        /// <summary>
        /// Called when the page is referenced by the Back and Next button to setup the user interface
        /// </summary>
        /// <param name="dbEngine"></param>
        public void RefreshContent(string dbEngine, bool isMultiAZDeployment)
        {
            // _engineMeta has to be set before the RefreshFor* call. Assigning the port text there
            // raises TextChanged, and ValidatePortRange reads MinPort and MaxPort from it. Every
            // getter on this page also dereferences it, so RefreshContent must run before any of
            // them is read.
            this._engineMeta = RDSServiceMeta.Instance.MetaForEngine(dbEngine);

            if (this._engineMeta.IsMySql)
            {
                this.RefreshForMySql(isMultiAZDeployment);
            }
            else if (this._engineMeta.IsOracle)
            {
                this.RefreshForOracle(isMultiAZDeployment);
            }
            else
            {
                // Any engine that is neither MySQL nor Oracle gets the SQL Server layout.
                this.RefreshForSqlServer(isMultiAZDeployment);
            }

            string ip = Amazon.SyviTix.Util.IPAddressUtil.DetermineIPFromExternalSource();
            // When no address comes back, the checkbox is hidden, and AddCIDRToSecurityGroups then
            // returns false. "/32" marks the single estimated address.
            if (!string.IsNullOrEmpty(ip))
            {
                this._btnAddCIDRToSecurityGroup.Content = string.Format("Add current CIDR (best estimate {0}) to the selected security group(s)", ip + "/32");
            }
            else
            {
                this._btnAddCIDRToSecurityGroup.Visibility = Visibility.Hidden;
            }

            // Clear content so Back and Next works when going into a page that has already
            // been filled in. Otherwise groups will get added to the list more than once.
            this._parameterGroups.Clear();
            this._securityGroups.Clear();
            this._vpcSubnets.Clear();
            this._availabilityZones.Clear();
        }

        /// <summary>
        /// Property to assign a list of security group that the user can pick from when filling in the 
        /// primary database instance.
        /// </summary>
        public IEnumerable<DBSecurityGroup> AvailableSecurityGroups
        {
            set
            {
                // The setters only append, so they must be called after RefreshContent on each
                // visit, because RefreshContent clears the lists. A null value throws here.
                foreach (var group in value)
                {
                    // Wrap the DBSecurityGroup in a selectable object so we can bind this.SecurityGroups to
                    // a list of selectable objects, refering to the checkbox's state.
                    this._securityGroups.Add(new SelectableGroup<DBSecurityGroup>(group));
                }

                // With no security groups, both the list and the CIDR checkbox are disabled, since
                // the CIDR would have no group to go into.
                this._dbSecurityGroups.IsEnabled = this._securityGroups.Count() > 0;
                this._btnAddCIDRToSecurityGroup.IsEnabled = this._securityGroups.Count() > 0;

                // If there is only one item in the list of security groups then auto
                // select it
                if (this._securityGroups.Count() == 1)
                {
                    // A lone group is preselected so the user does not have to tick it.
                    this._securityGroups[0].IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Property to assign a list of parameters group that the user can pick from when filling in the 
        /// primary database instance.
        /// </summary>
        public IEnumerable<DBParameterGroup> AvailableParameterGroups
        {
            set
            {
                // Add empty valued parameter group to the top of the list because it is optional field
                this._parameterGroups.Add(new DBParameterGroup().WithDBParameterGroupName(string.Empty));

                foreach (var group in value)
                {
                    this._parameterGroups.Add(group);
                }

                // The placeholder is always present, so a count above 1 means at least one real
                // group exists.
                this._dbParamGroups.IsEnabled = this._parameterGroups.Count > 1;
                if (value.Count() == 1)
                {
                    // Index 0 is the empty placeholder, so the single real group sits at index 1.
                    // With no groups, the list holds only the placeholder and the combo box is
                    // disabled.
                    this._dbParamGroups.SelectedItem = this._parameterGroups[1];
                }
            }
        }

        /// <summary>
        /// Property to assign a list of VPC Subnet groups that the user can pick from when filling in the 
        /// primary database instance.
        /// </summary>
        public IEnumerable<DBSubnetGroup> AvailableSubnetGroups
        {
            set
            {
                // The placeholder goes in first so it stays at index 0, which the DBSubnetGroup
                // getter relies on.
                DBSubnetGroup notInVPCSelection = new DBSubnetGroup().WithDBSubnetGroupName("Not in VPC");
                this._vpcSubnets.Add(notInVPCSelection);

                foreach (var group in value)
                {
                    this._vpcSubnets.Add(group);
                }

                // The count is 1 only when value was empty. Then only "Not in VPC" is listed, and
                // it gets selected.
                if (this._vpcSubnets.Count() == 1)
                {
                    this._mySqlVPC.SelectedItem = this._vpcSubnets[0];
                }
            }
        }

        /// <summary>
        /// Property to assign a list of Availability Zones that the user can pick from when filling in the 
        /// primary database instance.
        /// </summary>
        public IEnumerable<Amazon.EC2.Model.AvailabilityZone> AvailabilityZones
        {
            set
            {
                // The placeholder goes in first so it stays at index 0, which the AvailabilityZone
                // getter skips.
                Amazon.EC2.Model.AvailabilityZone noPreferenceSelection = new Amazon.EC2.Model.AvailabilityZone().WithZoneName("No preference");
                this._availabilityZones.Add(noPreferenceSelection);

                foreach (var zone in value)
                {
                    this._availabilityZones.Add(zone);
                }

                // Index 0 is the "No preference" entry. The AvailabilityZone getter treats it as
                // null, so this default means no zone is requested.
                this._mySqlAvailZone.SelectedIndex = 0;
                this._oracleAvailZone.SelectedIndex = 0;
                this._sqlserverAvailZone.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the database name. If the engine doesn't have a database
        /// name then an empty string is returned.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                if (this._engineMeta.IsMySql)
                {
                    return this._mySqlDBName.Text;
                }
                else if (this._engineMeta.IsOracle)
                {
                    return this._oracleDBName.Text;
                }
                // The SQL Server grid has no name field, so it always yields an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the database port
        /// </summary>
        public int DatabasePort
        {
            get
            {
                int port;
                if (this._engineMeta.IsMySql)
                {
                    if (!string.IsNullOrEmpty(this._mySqlPort.Text) && int.TryParse(this._mySqlPort.Text, out port))
                    {
                        return port;
                    }
                }
                else if (this._engineMeta.IsOracle)
                {
                    if (!string.IsNullOrEmpty(this._oraclePort.Text) && int.TryParse(this._oraclePort.Text, out port))
                    {
                        return port;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this._sqlserverPort.Text) && int.TryParse(this._sqlserverPort.Text, out port))
                    {
                        return port;
                    }
                }

                // -1 is returned when the port text is empty or does not parse. Digits past int
                // range also fail TryParse: "99999999999" gives -1. An in-range check is not
                // applied here, so a parsed value outside MinPort..MaxPort is still returned.
                return -1;
            }
        }

        /// <summary>
        /// Returns the user selected availability zone.
        /// </summary>
        public string AvailabilityZone
        {
            get
            {
                string az = null;
                if (this._engineMeta.IsMySql)
                {
                    // The box is disabled for Multi-AZ deployments, so in that case null is
                    // returned even if a zone is still selected.
                    if (this._mySqlAvailZone.IsEnabled && this._mySqlAvailZone.SelectedIndex > 0)
                        az = (this._mySqlAvailZone.SelectedItem as Amazon.EC2.Model.AvailabilityZone).ZoneName;
                }
                else if (this._engineMeta.IsOracle)
                {
                    if (this._oracleAvailZone.IsEnabled && this._oracleAvailZone.SelectedIndex > 0)
                        az = (this._oracleAvailZone.SelectedItem as Amazon.EC2.Model.AvailabilityZone).ZoneName;
                }
                else
                {
                    if (this._sqlserverAvailZone.IsEnabled && this._sqlserverAvailZone.SelectedIndex > 0)
                        az = (this._sqlserverAvailZone.SelectedItem as Amazon.EC2.Model.AvailabilityZone).ZoneName;
                }
                return az;

            }
        }

        /// <summary>
        /// Returns the user selected DB subnet group.
        /// </summary>
        public string DBSubnetGroup
        {
            get
            {
                // Index 0 is the "Not in VPC" entry, and -1 means nothing is selected. Both give
                // null. Only the MySQL grid has a subnet group box, so other engines always get
                // null.
                if (this._engineMeta.IsMySql && this._mySqlVPC.SelectedIndex > 0)
                {
                    return (this._mySqlVPC.SelectedItem as Amazon.RDS.Model.DBSubnetGroup).DBSubnetGroupName;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the user selected DB parameter group.
        /// </summary>
        public string DBParameterGroup
        {
            get
            {
                if (this._dbParamGroups.SelectedItem != null)
                {
                    DBParameterGroup group = this._dbParamGroups.SelectedItem as DBParameterGroup;
                    // The empty-named placeholder maps to null, so "no parameter group" is
                    // reported as null and never as an empty string.
                    if (group.DBParameterGroupName != string.Empty)
                        return group.DBParameterGroupName;
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the user selected DB security groups.
        /// </summary>
        public List<string> DBSecurityGroups
        {
            get
            {
                var names = new List<string>();
                foreach (var group in this._securityGroups)
                {
                    if (group.IsSelected)
                        names.Add(group.InnerObject.DBSecurityGroupName);
                }

                // A new list is built on each read. It is empty when no group is ticked.
                return names;
            }
        }

        /// <summary>
        /// Returns if the user wants us to add the current CIDR to the security groups
        /// </summary>
        public bool AddCIDRToSecurityGroups
        {
            get
            {
                // A hidden checkbox counts as unchecked even if it was ticked. An indeterminate
                // (null) state also counts as false.
                return this._btnAddCIDRToSecurityGroup.Visibility == Visibility.Visible
                    ? this._btnAddCIDRToSecurityGroup.IsChecked ?? false
                    : false;
            }
        }
        #region private methods

        private void RefreshForMySql(bool isMultiAZDeployment)
        {
            this._mySqlOptionsGrid.Visibility = Visibility.Visible;
            this._oracleOptionsGrid.Visibility = Visibility.Collapsed;
            this._sqlserverOptionsGrid.Visibility = Visibility.Collapsed;

            // When in Multi-AZ deployment the AvailabilityZone is picked for you so disable the
            // combo box.
            this._mySqlAvailZone.IsEnabled = !isMultiAZDeployment;

            this._mySqlPort.Text = this._engineMeta.DefaultPort.ToString();
            // For example, MinPort 1000 and MaxPort 2000 show "1000-2000".
            this._mySqlPortValidationMsg.Text = string.Format(PORT_RANGE_HINTFORMAT, this._engineMeta.MinPort, this._engineMeta.MaxPort);
            // The TextChanged handler raised by the assignment above has already colored the hint.
            // This resets it to gray regardless of that result.
            this._mySqlPortValidationMsg.Foreground = Brushes.DarkGray;
        }

        private void RefreshForOracle(bool isMultiAZDeployment)
        {
            this._mySqlOptionsGrid.Visibility = Visibility.Collapsed;
            this._oracleOptionsGrid.Visibility = Visibility.Visible;
            this._sqlserverOptionsGrid.Visibility = Visibility.Collapsed;

            // When in Multi-AZ deployment the AvailabilityZone is picked for you so disable the
            // combo box.
            this._oracleAvailZone.IsEnabled = !isMultiAZDeployment;

            this._oraclePort.Text = this._engineMeta.DefaultPort.ToString();
            this._oraclePortValidationMsg.Text = string.Format(PORT_RANGE_HINTFORMAT, this._engineMeta.MinPort, this._engineMeta.MaxPort);
            this._oraclePortValidationMsg.Foreground = Brushes.DarkGray;
        }

        private void RefreshForSqlServer(bool isMultiAZDeployment)
        {
            this._mySqlOptionsGrid.Visibility = Visibility.Collapsed;
            this._oracleOptionsGrid.Visibility = Visibility.Collapsed;
            this._sqlserverOptionsGrid.Visibility = Visibility.Visible;

            // When in Multi-AZ deployment the AvailabilityZone is picked for you so disable the
            // combo box.
            this._sqlserverAvailZone.IsEnabled = !isMultiAZDeployment;

            this._sqlserverPort.Text = this._engineMeta.DefaultPort.ToString();
            this._sqlserverPortValidationMsg.Text = string.Format(PORT_RANGE_HINTFORMAT, this._engineMeta.MinPort, this._engineMeta.MaxPort);
            this._sqlserverPortValidationMsg.Foreground = Brushes.DarkGray;
        }
        #endregion

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Port handling events
        private void allPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            int port;
            // Each typed chunk must parse as an integer, so letters and a lone "-" are rejected
            // while digits pass. The range itself is checked only in ValidatePortRange.
            if (!int.TryParse(e.Text, out port))
                e.Handled = true;
        }

        private void _mySqlPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidatePortRange(this._mySqlPort.Text, this._mySqlPortValidationMsg);
        }

        private void _oraclePort_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidatePortRange(this._oraclePort.Text, this._oraclePortValidationMsg);
        }

        private void _sqlserverPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidatePortRange(this._sqlserverPort.Text, this._sqlserverPortValidationMsg);
        }

        private void ValidatePortRange(string port, TextBlock validatorMsg)
        {
            var color = Brushes.DarkGray;

            int value;
            if (int.TryParse(port, out value))
            {
                // Both bounds are inclusive. With MinPort 1000 and MaxPort 2000, the values 1000
                // and 2000 stay gray and 999 turns red.
                if (value < this._engineMeta.MinPort || value > this._engineMeta.MaxPort)
                    color = Brushes.Red;
            }
            else
                color = Brushes.Red;

            // Only the color of the hint changes. Its text stays the range, and nothing here
            // blocks moving on with a red port.
            validatorMsg.Foreground = color;
        }
        #endregion

        private void OnSecurityGroupItem_CheckedChanged(object sender, RoutedEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var group in this._securityGroups)
            {
                if (group.IsSelected)
                {
                    if (sb.Length > 0)
                        sb.AppendFormat(",{0}", group.InnerObject.DBSecurityGroupName);
                    else
                        sb.Append(group.InnerObject.DBSecurityGroupName);
                }
            }
        }
    }
}
