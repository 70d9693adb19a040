// Stand-in for the cloud SDK's RDS model classes (Amazon.RDS.Model), which no registry serves
// in the version that the project calls: only the members that it calls.
namespace Amazon.RDS.Model
{
    /// <summary>
    /// A DB security group.
    /// </summary>
    public class DBSecurityGroup
    {
        /// <summary>
        /// The group's name.
        /// </summary>
        public string DBSecurityGroupName { get; set; }
    }

    /// <summary>
    /// A DB parameter group.
    /// </summary>
    public class DBParameterGroup
    {
        /// <summary>
        /// The group's name.
        /// </summary>
        public string DBParameterGroupName { get; set; }

        /// <summary>
        /// Sets the group's name and returns this group.
        /// </summary>
        public DBParameterGroup WithDBParameterGroupName(string name)
        {
            this.DBParameterGroupName = name;
            return this;
        }
    }

    /// <summary>
    /// A DB subnet group.
    /// </summary>
    public class DBSubnetGroup
    {
        /// <summary>
        /// The group's name.
        /// </summary>
        public string DBSubnetGroupName { get; set; }

        /// <summary>
        /// Sets the group's name and returns this group.
        /// </summary>
        public DBSubnetGroup WithDBSubnetGroupName(string name)
        {
            this.DBSubnetGroupName = name;
            return this;
        }
    }
}
