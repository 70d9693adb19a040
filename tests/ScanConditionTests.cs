/*
 * Checks ScanCondition and DataTypes: the ordered operator list of each type, whether a data type
 * change keeps or replaces the operator, how values are joined, the choice of a key type by system
 * name, and the reading of column definitions from a file under application data. Operators and
 * types are compared with Assert.Same, which relies on each being one shared instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.SyviTix.DynamoDB.Model;
using Xunit;
using static Amazon.SyviTix.DynamoDB.Model.ConditionsTypes;

namespace Amazon.SyviTix.Tests
{
    public class ScanConditionTests
    {
        [Fact]
        public void EachTypeOffersItsOperators()
        {
            // Assert.Equal on arrays checks order as well as membership. Only String and Number
            // count as key data types.
            Assert.Equal(new[] { EQ, NE, LT, LE, GT, GE, BEGINS_WITH, CONTAINS, NOT_CONTAINS, NOT_NULL, NULL, IN, BETWEEN }, DataTypes.String.Operators);
            Assert.Equal(new[] { EQ, NE, LT, LE, GT, GE, NOT_NULL, NULL, IN, BETWEEN }, DataTypes.Number.Operators);
            Assert.Equal(new[] { CONTAINS, NOT_CONTAINS, NOT_NULL, NULL }, DataTypes.StringSet.Operators);
            Assert.Equal(new[] { CONTAINS, NOT_CONTAINS, NOT_NULL, NULL }, DataTypes.NumberSet.Operators);
            Assert.Equal(new[] { DataTypes.String, DataTypes.Number }, DataTypes.KeyDataTypes);
        }

        [Fact]
        public void TypeChangeKeepsAValidOperatorAndReplacesAnInvalidOne()
        {
            // NULL is in NumberSet's list, so the operator stays. CONTAINS is not in Number's
            // list, so it becomes EQ, the first entry there.
            ScanCondition condition = new ScanCondition { Operator = NULL };
            condition.DataType = DataTypes.NumberSet;
            Assert.Same(NULL, condition.Operator);

            condition.Operator = CONTAINS;
            condition.DataType = DataTypes.Number;
            Assert.Same(EQ, condition.Operator);
        }

        [Fact]
        public void SeveralValuesAreEditedAsAListAndJoined()
        {
            ScanCondition condition = new ScanCondition { Values = new List<string> { "a" } };
            // With the default operator, the single value "a" is not a set and is formatted as it
            // is. BETWEEN with the values "1" and "9" counts as a set, and its values are joined
            // as "1, 9".
            Assert.False(condition.IsSet);
            Assert.Equal("a", condition.FormattedValues);

            condition.Operator = BETWEEN;
            condition.Values = new List<string> { "1", "9" };
            Assert.True(condition.IsSet);
            Assert.Equal("1, 9", condition.FormattedValues);
        }

        [Fact]
        public void SetDataTypeTakesAKeyTypeBySystemName()
        {
            ScanCondition condition = new ScanCondition { Operator = BEGINS_WITH };
            // "N" selects Number. BEGINS_WITH is not in Number's list, so the operator becomes EQ.
            condition.SetDataType("N");
            Assert.Same(DataTypes.Number, condition.DataType);
            Assert.Same(EQ, condition.Operator);
        }

        [Fact]
        public void ReadsTheDefinitionsCachedUnderAKey()
        {
            // A new GUID in the key means no file exists yet, so the read gives an empty result.
            string key = "test-" + Guid.NewGuid();
            Assert.Empty(DynamoDBColumnDefinition.ReadCachedDefinitions(key));

            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AmazonSyviTix", "DynamoDBColumns");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, key);
            // Each line holds an attribute name and a type system name separated by a tab.
            File.WriteAllLines(path, new[] { "price\tN", "tags\tSS" });
            try
            {
                var definitions = DynamoDBColumnDefinition.ReadCachedDefinitions(key).ToList();
                Assert.Equal(new[] { "price", "tags" }, definitions.Select(x => x.AttributeName));
                Assert.Equal(new[] { "N", "SS" }, definitions.Select(x => x.DefaultDataType));
            }
            finally
            {
                // Deleting the file in finally keeps it from being left behind when an assertion
                // fails.
                File.Delete(path);
            }
        }
    }
}
