using System;
using System.Collections.Generic;
using System.IO;

namespace Amazon.SyviTix.DynamoDB.Model
{
    /// <summary>
    /// A column that the table browser has seen in a table, as it caches it.
    /// </summary>
    public class DynamoDBColumnDefinition
    {
        /// <summary>
        /// The attribute's name.
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// The system name of the type that the attribute is compared as by default, such as "S".
        /// </summary>
        public string DefaultDataType { get; set; }

        /// <summary>
        /// Reads the definitions cached under a table's settings key: one file a key in the user's
        /// application-data folder, a line a definition, the name and the type split by a tab.
        /// With nothing cached, the list is empty.
        /// </summary>
        public static IEnumerable<DynamoDBColumnDefinition> ReadCachedDefinitions(string settingsKey)
        {
            List<DynamoDBColumnDefinition> definitions = new List<DynamoDBColumnDefinition>();
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AmazonSyviTix", "DynamoDBColumns", settingsKey);
            if (!File.Exists(path))
                return definitions;

            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 2)
                {
                    definitions.Add(new DynamoDBColumnDefinition { AttributeName = fields[0], DefaultDataType = fields[1] });
                }
            }

            return definitions;
        }
    }
}
