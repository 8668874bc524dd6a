using System.Collections.Generic;
using Sigtrap.Relays;
using Xunit;

namespace ProjectStar.Tests.Plugins
{
    public class RelayTests
    {
        [Fact]
        public void DispatchCallsListenersAndOneTimeListenersOnlyOnce()
        {
            var calls = new List<string>();
            var relay = new Relay<int>();
            System.Action<int> persistent = x => calls.Add("p" + x);
            relay.AddListener(persistent);
            Assert.False(relay.AddListener(persistent));
            relay.AddOnce(x => calls.Add("o" + x));

            relay.Dispatch(1);
            relay.Dispatch(2);

            Assert.Equal(new[] { "p1", "o1", "p2" }, calls);
        }

        [Fact]
        public void RemoveAllKeepsTheKindsItIsNotToldToFlush()
        {
            int persistent = 0, once = 0;
            var relay = new Relay();
            relay.AddListener(() => persistent++);
            relay.AddOnce(() => once++);

            relay.RemoveAll(false, true);
            relay.Dispatch();

            Assert.Equal(0, persistent);
            Assert.Equal(1, once);
        }
    }
}
