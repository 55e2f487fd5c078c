using System.Collections.Generic;
using System.Reflection;

using TORTEZA.SysReader2Helper;
using Xunit;

namespace Tests.Common
{
    public class LeafNodeDictionaryTests
    {
        [Fact]
        public void AddFindRemoveAndCountSpanTheInnerDictionaries()
        {
            // Two entries per inner dictionary instead of 20,000,000, so five keys fill three of them.
            typeof(LeafNodeDictionary<long, string>).GetField("MAX_LIMIT", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 2);
            LeafNodeDictionary<long, string> objDict = new LeafNodeDictionary<long, string>(3);
            for (long lKey = 1; lKey <= 5; lKey++)
            {
                objDict.Add(lKey, "v" + lKey);
            }
            Assert.Equal(5, objDict.Count);

            string strValue;
            Assert.True(objDict.TryGetValue(5, out strValue));
            Assert.Equal("v5", strValue);
            Assert.Equal("v3", objDict[3]);
            Assert.False(objDict.ContainsKey(6));
            Assert.Null(objDict[6]);

            Assert.True(objDict.Remove(3));
            Assert.False(objDict.Remove(3));
            Assert.Equal(4, objDict.Count);
            Assert.False(objDict.ContainsKey(3));

            // A key held by a later dictionary is refused, though an earlier one has room.
            objDict.Add(5, "again");
            Assert.Equal(4, objDict.Count);
            Assert.Equal("v5", objDict[5]);

            // The freed place in the second dictionary takes the next key.
            objDict.Add(6, "v6");
            Assert.Equal(5, objDict.Count);
            Assert.Equal("v6", objDict[6]);

            List<long> lstKeys = new List<long>();
            PrinoVexDictEnum<long, string> objEnum = objDict.GetEnumerator();
            while (objEnum.MoveNext())
            {
                lstKeys.Add(((KeyValuePair<long, string>)objEnum.Current).Key);
            }
            lstKeys.Sort();
            Assert.Equal(new long[] { 1, 2, 4, 5, 6 }, lstKeys);

            objDict.Clear();
            Assert.Equal(0, objDict.Count);
            Assert.False(objDict.ContainsKey(1));
        }
    }
}
