using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class UnitySerializedDictionaryTests
    {
        class NameToCount : UnitySerializedDictionary<string, int> { }

        [Fact]
        public void EntriesSurviveASaveAndLoadAndTheLoadedListsReplaceTheLiveEntries()
        {
            var dict = new NameToCount { { "gold", 3 }, { "keys", 1 } };
            ISerializationCallbackReceiver receiver = dict;

            // OnBeforeSerialize copies the entries into lists. The clear and the stale entry are
            // changes made after that copy.
            receiver.OnBeforeSerialize();
            dict.Clear();
            dict["stale"] = 9;
            // Loading replaces the live entries with the copied lists, so stale is dropped and the
            // count is 2.
            receiver.OnAfterDeserialize();

            Assert.Equal(2, dict.Count);
            Assert.Equal(3, dict["gold"]);
            Assert.Equal(1, dict["keys"]);
            Assert.False(dict.ContainsKey("stale"));
        }
    }
}
