using Amazon.SyviTix.DynamoDB.Model;

namespace Amazon.SyviTix.DynamoDB.Controller
{
    /// <summary>
    /// Controller of the table browser; the condition columns read the browsed table from its model.
    /// </summary>
    public class TableBrowserController
    {
        /// <summary>
        /// Creates the controller of a table browser's model.
        /// </summary>
        public TableBrowserController(TableBrowserModel model)
        {
            this.Model = model;
        }

        /// <summary>
        /// The table browser's model.
        /// </summary>
        public TableBrowserModel Model { get; private set; }
    }
}
