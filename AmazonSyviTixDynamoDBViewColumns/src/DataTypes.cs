using System.Collections.Generic;

namespace Amazon.SyviTix.DynamoDB.Model
{
    /// <summary>
    /// A type that a scan condition can compare an attribute as. There is one instance a type.
    /// </summary>
    public class DataTypes
    {
        /// <summary>
        /// Compares as a string.
        /// </summary>
        public static readonly DataTypes String = new DataTypes("S", "String", ConditionsTypes.StringOperators);

        /// <summary>
        /// Compares as a number.
        /// </summary>
        public static readonly DataTypes Number = new DataTypes("N", "Number", ConditionsTypes.NumericOperators);

        /// <summary>
        /// Compares as a set of strings.
        /// </summary>
        public static readonly DataTypes StringSet = new DataTypes("SS", "String Set", ConditionsTypes.StringSetOperators);

        /// <summary>
        /// Compares as a set of numbers.
        /// </summary>
        public static readonly DataTypes NumberSet = new DataTypes("NS", "Number Set", ConditionsTypes.NumericSetOperators);

        /// <summary>
        /// The types that a key attribute can compare as.
        /// </summary>
        public static readonly IEnumerable<DataTypes> KeyDataTypes = new DataTypes[] { String, Number };

        /// <summary>
        /// The types that any other attribute can compare as.
        /// </summary>
        public static readonly IEnumerable<DataTypes> AttributeDataTypes = new DataTypes[] { String, Number, StringSet, NumberSet };

        DataTypes(string systemName, string displayName, IEnumerable<ConditionsTypes> operators)
        {
            this.SystemName = systemName;
            this.DisplayName = displayName;
            this.Operators = operators;
        }

        /// <summary>
        /// DynamoDB's name of the type, such as "S" or "NS".
        /// </summary>
        public string SystemName { get; private set; }

        /// <summary>
        /// The name that the grid shows.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// The operators that a condition of this type allows.
        /// </summary>
        public IEnumerable<ConditionsTypes> Operators { get; private set; }

        /// <summary>
        /// Returns DisplayName.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
