using System.Collections.Generic;
using System.Linq;

namespace Amazon.SyviTix.DynamoDB.Model
{
    /// <summary>
    /// One condition of a scan, one row of the condition grid.
    /// </summary>
    public class ScanCondition
    {
        DataTypes _dataType = DataTypes.String;

        /// <summary>
        /// Creates a condition on no attribute yet, as a string, with the operator EQ and no values.
        /// </summary>
        public ScanCondition()
        {
            this.Operator = ConditionsTypes.EQ;
            this.Values = new List<string>();
        }

        /// <summary>
        /// The attribute to match.
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// True when an attribute is chosen.
        /// </summary>
        public bool HasAttributeName
        {
            get { return !string.IsNullOrEmpty(this.AttributeName); }
        }

        /// <summary>
        /// The type that the attribute is compared as. A type that does not allow the current
        /// operator makes the operator the first one that it allows.
        /// </summary>
        public DataTypes DataType
        {
            get { return this._dataType; }
            set
            {
                this._dataType = value;
                if (value != null && !value.Operators.Contains(this.Operator))
                {
                    this.Operator = value.Operators.First();
                }
            }
        }

        /// <summary>
        /// The comparison operator.
        /// </summary>
        public ConditionsTypes Operator { get; set; }

        /// <summary>
        /// The values to compare with.
        /// </summary>
        public IEnumerable<string> Values { get; set; }

        /// <summary>
        /// True when the operator takes several values, which are then edited as a list.
        /// </summary>
        public bool IsSet
        {
            get { return this.Operator == ConditionsTypes.IN || this.Operator == ConditionsTypes.BETWEEN; }
        }

        /// <summary>
        /// The values as the grid shows them.
        /// </summary>
        public string FormattedValues
        {
            get { return string.Join(", ", this.Values); }
        }

        /// <summary>
        /// Sets the DataType with this system name, such as "S" or "N"; an unknown name changes nothing.
        /// </summary>
        public void SetDataType(string systemName)
        {
            DataTypes type = DataTypes.AttributeDataTypes.FirstOrDefault(x => x.SystemName == systemName);
            if (type != null)
            {
                this.DataType = type;
            }
        }
    }
}
