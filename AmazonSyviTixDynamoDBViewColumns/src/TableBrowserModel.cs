using Amazon.DynamoDB.Model;

namespace Amazon.SyviTix.DynamoDB.Model
{
    /// <summary>
    /// Model of the table browser.
    /// </summary>
    public class TableBrowserModel
    {
        /// <summary>
        /// The browsed table.
        /// </summary>
        public TableDescription TableDescription { get; set; }

        /// <summary>
        /// The key under which the browsed table's settings are kept.
        /// </summary>
        public string SettingsKey { get; set; }
    }
}
