/*
 * Runs KeyValueHelper against the KvStore server that StoreFixture starts on port 5091. Through
 * IClassFixture, one store is shared by every test in the class and keeps its entries between
 * tests. Each test therefore uses keys with its own prefix, so tests never see each other's
 * entries, whatever order they run in.
 */
using System.Linq;
using PribeTix.Api.Client;
using PribeTix.Api.Model;
using Xunit;

namespace Tests
{
    public class KeyValueHelperTests : IClassFixture<StoreFixture>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own helper, while the
        /// store behind it is shared.
        /// </summary>
        private readonly KeyValueHelper helper = new KeyValueHelper();

        private static KeyValue Entry(string key, string value)
        {
            return new KeyValue { Key = key, Value = value };
        }

        [Fact]
        public void ListHoldsEveryEntryStored()
        {
            helper.Add(Entry("list-a", "1"));
            helper.Add(Entry("list-b", "2"));
            // The list also holds keys from other tests and has no set order, so Single finds each
            // entry by key instead of by position.
            var list = helper.List();
            Assert.Equal("1", list.Single(e => e.Key == "list-a").Value);
            Assert.Equal("2", list.Single(e => e.Key == "list-b").Value);
        }

        [Fact]
        public void GetAndExistTellAStoredKeyFromAMissingOne()
        {
            helper.Add(Entry("get-a", "x"));
            Assert.Equal("x", helper.Get("get-a").Value);
            Assert.True(helper.Exist("get-a"));
            // A missing key must give null from Get, not an entry with an empty value.
            Assert.Null(helper.Get("get-missing"));
            Assert.False(helper.Exist("get-missing"));
        }

        [Fact]
        public void ValueOfTTurnsStoredJsonIntoTAndBlankIntoDefault()
        {
            helper.Add(Entry("value-json", "[1,2,3]"));
            // A value of one space counts as blank, so Value<int> gives default(int), 0, rather
            // than failing to parse.
            helper.Add(Entry("value-blank", " "));
            Assert.Equal(new[] { 1, 2, 3 }, helper.Value<int[]>("value-json"));
            Assert.Equal(0, helper.Value<int>("value-blank"));
        }

        [Fact]
        public void AddOfATakenKeyIsFalseAndKeepsTheFirstValue()
        {
            Assert.True(helper.Add(Entry("add-a", "first")));
            Assert.False(helper.Add(Entry("add-a", "second")));
            // Value without a type argument gives the stored text as it is.
            Assert.Equal("first", helper.Value("add-a"));
        }

        [Fact]
        public void UpdateChangesAStoredKeyAndIsFalseForAMissingOne()
        {
            helper.Add(Entry("update-a", "old"));
            Assert.True(helper.Update(Entry("update-a", "new")));
            Assert.Equal("new", helper.Value("update-a"));
            Assert.False(helper.Update(Entry("update-missing", "v")));
        }

        [Fact]
        public void AddOrUpdateAddsThenUpdates()
        {
            Assert.True(helper.AddOrUpdate(Entry("upsert-a", "1")));
            // The second call returns true as well, because AddOrUpdate replaces a value that is
            // already stored.
            Assert.True(helper.AddOrUpdate(Entry("upsert-a", "2")));
            Assert.Equal("2", helper.Value("upsert-a"));
        }

        [Fact]
        public void DeleteRemovesAStoredKeyAndIsFalseForAMissingOne()
        {
            helper.Add(Entry("delete-a", "v"));
            Assert.True(helper.Delete("delete-a"));
            Assert.False(helper.Exist("delete-a"));
            // A second delete of the same key gives false because nothing is left to remove.
            Assert.False(helper.Delete("delete-a"));
        }

        [Fact]
        public void KeysAndValuesWithSpecialCharactersComeBackAsSent()
        {
            // If these were sent unescaped in a form body, "&" and "=" would split the fields and
            // "+" would come back as a space, so "x & y = z 值+" would not survive.
            Assert.True(helper.Add(Entry("special a&b=c 键", "x & y = z 值+")));
            Assert.Equal("x & y = z 值+", helper.Value("special a&b=c 键"));
        }
    }
}
