using System.Collections.Generic;

namespace Amazon.SyviTix.DynamoDB.Model
{
    /// <summary>
    /// A comparison operator of a scan condition. There is one instance an operator.
    /// </summary>
    public class ConditionsTypes
    {
        /// <summary>Equal to the value.</summary>
        public static readonly ConditionsTypes EQ = new ConditionsTypes("equal to");
        /// <summary>Not equal to the value.</summary>
        public static readonly ConditionsTypes NE = new ConditionsTypes("not equal to");
        /// <summary>Less than the value.</summary>
        public static readonly ConditionsTypes LT = new ConditionsTypes("less than");
        /// <summary>Less than or equal to the value.</summary>
        public static readonly ConditionsTypes LE = new ConditionsTypes("less than or equal to");
        /// <summary>Greater than the value.</summary>
        public static readonly ConditionsTypes GT = new ConditionsTypes("greater than");
        /// <summary>Greater than or equal to the value.</summary>
        public static readonly ConditionsTypes GE = new ConditionsTypes("greater than or equal to");
        /// <summary>Begins with the value.</summary>
        public static readonly ConditionsTypes BEGINS_WITH = new ConditionsTypes("begins with");
        /// <summary>Contains the value.</summary>
        public static readonly ConditionsTypes CONTAINS = new ConditionsTypes("contains");
        /// <summary>Does not contain the value.</summary>
        public static readonly ConditionsTypes NOT_CONTAINS = new ConditionsTypes("does not contain");
        /// <summary>The attribute exists.</summary>
        public static readonly ConditionsTypes NOT_NULL = new ConditionsTypes("is not null");
        /// <summary>The attribute does not exist.</summary>
        public static readonly ConditionsTypes NULL = new ConditionsTypes("is null");
        /// <summary>Equal to one of the values.</summary>
        public static readonly ConditionsTypes IN = new ConditionsTypes("in");
        /// <summary>Between the first and the second value.</summary>
        public static readonly ConditionsTypes BETWEEN = new ConditionsTypes("between");

        /// <summary>
        /// The operators of a string.
        /// </summary>
        public static readonly IEnumerable<ConditionsTypes> StringOperators = new ConditionsTypes[] { EQ, NE, LT, LE, GT, GE, BEGINS_WITH, CONTAINS, NOT_CONTAINS, NOT_NULL, NULL, IN, BETWEEN };

        /// <summary>
        /// The operators of a number.
        /// </summary>
        public static readonly IEnumerable<ConditionsTypes> NumericOperators = new ConditionsTypes[] { EQ, NE, LT, LE, GT, GE, NOT_NULL, NULL, IN, BETWEEN };

        /// <summary>
        /// The operators of a set of strings.
        /// </summary>
        public static readonly IEnumerable<ConditionsTypes> StringSetOperators = new ConditionsTypes[] { CONTAINS, NOT_CONTAINS, NOT_NULL, NULL };

        /// <summary>
        /// The operators of a set of numbers.
        /// </summary>
        public static readonly IEnumerable<ConditionsTypes> NumericSetOperators = new ConditionsTypes[] { CONTAINS, NOT_CONTAINS, NOT_NULL, NULL };

        ConditionsTypes(string displayName)
        {
            this.DisplayName = displayName;
        }

        /// <summary>
        /// The name that the grid shows.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Returns DisplayName.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
