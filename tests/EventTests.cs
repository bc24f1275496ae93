/*
 * Tests that target events and custom protocol data reach their handlers through Api.Kick. Each
 * Kick delivers everything queued, and a Kick with nothing queued returns S_NO_MSG. Cancelling
 * target events stops later power changes from producing messages. Unregistering a protocol drops
 * data that was sent but not yet delivered. A second unregister throws rather than returning a
 * code.
 */
using System;
using System.Collections.Generic;

using Xunit;

namespace Tmapi.Tests
{
  public class EventTests : StandInTest
  {
    [Fact]
    public void PowerChangeReachesTheEventHandlerThroughKick()
    {
      Target target = Targets()[0];
      List<Tuple<int, EventType, Result, byte[]>> events = new List<Tuple<int, EventType, Result, byte[]>>();
      Assert.Equal(Result.S_Ok, Api.RegisterTargetEventHandler(target,
        (source, type, result, data) => events.Add(Tuple.Create(source.Id, type, result, data))));

      Assert.Equal(Result.S_Ok, Api.PowerOn(target));
      Assert.Equal(Result.S_Ok, Api.Kick());
      Tuple<int, EventType, Result, byte[]> received = Assert.Single(events);
      Assert.Equal(target.Id, received.Item1);
      Assert.Equal(EventType.TARGET, received.Item2);
      Assert.Equal(Result.S_Ok, received.Item3);
      // The first four bytes of the event data hold the target event type, read here as a uint32
      // by BitConverter.
      Assert.Equal((uint)TargetEventType.POWER_STATUS_CHANGE, BitConverter.ToUInt32(received.Item4, 0));
      // The queue was drained by the previous Kick, so this one returns S_NO_MSG, which
      // ResultCheck still counts as success.
      Assert.Equal(Result.S_NO_MSG, Api.Kick());

      Assert.Equal(Result.S_Ok, Api.CancelTargetEvents(target));
      Assert.Equal(Result.S_Ok, Api.PowerOff(target, true));
      // After CancelTargetEvents, this power change queues nothing.
      Assert.Equal(Result.S_NO_MSG, Api.Kick());
      Assert.Single(events);

      Assert.Equal(Result.S_Ok, Api.CancelTTYEvents(target, 0));
      Assert.Equal(Result.S_Ok, Api.CancelFTPEvents(target));
      Assert.Equal(Result.S_Ok, Api.ClearTTYCache(target));
    }

    [Fact]
    public void CustomProtocolDataIsEchoedBackThroughKick()
    {
      Target target = Targets()[0];
      List<byte[]> received = new List<byte[]>();
      Assert.Equal(Result.S_Ok, Api.Connect(target, "test"));
      Assert.Equal(Result.S_Ok, Api.RegisterCustomProtocol(target, 0x1234, 1, ProtocolPriority.DEFAULT,
        (source, data) => received.Add(data)));
      // A second registration on the same target is refused, even with a new handler.
      Assert.Equal(Result.E_PROTOCOL_ALREADY_REGISTERED, Api.RegisterCustomProtocol(target, 0x1234, 1,
        ProtocolPriority.DEFAULT, (source, data) => { }));

      Assert.Equal(Result.S_Ok, Api.SendCustomProtocolData(target, new byte[] { 1, 2, 3 }));
      Assert.Equal(Result.S_Ok, Api.SendCustomProtocolData(target, new byte[] { 0, 255 }));
      Assert.Equal(Result.S_Ok, Api.Kick());
      // A single Kick delivers both packets, in the order they were sent, with their bytes
      // unchanged.
      Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 0, 255 } }, received);

      Assert.Equal(Result.S_Ok, Api.SendCustomProtocolData(target, new byte[] { 4 }));
      Assert.Equal(Result.S_Ok, Api.UnRegisterCustomProtocol(target));
      // The byte 4 packet was still pending at unregister time and is never delivered.
      Assert.Equal(Result.S_NO_MSG, Api.Kick());
      Assert.Equal(2, received.Count);
      // This failure arrives as a TmapiException carrying E_BAD_TARGET, not as a returned Result.
      Assert.Equal(Result.E_BAD_TARGET, Assert.Throws<TmapiException>(() => Api.UnRegisterCustomProtocol(target)).Result);
    }
  }
}
