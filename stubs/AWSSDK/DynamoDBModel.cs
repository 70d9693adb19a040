// Stand-in for the cloud SDK's DynamoDB model classes (Amazon.DynamoDB.Model), which no
// registry serves in the version that the project calls: only the members that it calls.
namespace Amazon.DynamoDB.Model
{
    /// <summary>
    /// Describes a table.
    /// </summary>
    public class TableDescription
    {
        /// <summary>
        /// The table's primary key.
        /// </summary>
        public KeySchema KeySchema { get; set; }
    }

    /// <summary>
    /// A table's primary key: a hash key and an optional range key.
    /// </summary>
    public class KeySchema
    {
        /// <summary>
        /// The hash key.
        /// </summary>
        public KeySchemaElement HashKeyElement { get; set; }

        /// <summary>
        /// The range key, or null.
        /// </summary>
        public KeySchemaElement RangeKeyElement { get; set; }
    }

    /// <summary>
    /// One key attribute.
    /// </summary>
    public class KeySchemaElement
    {
        /// <summary>
        /// The attribute's name.
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// The attribute's type by its system name, such as "S" or "N".
        /// </summary>
        public string AttributeType { get; set; }
    }
}
