/*
 * Runs the target library's calls in sequence and prints each call's return value. It opens
 * communications, collects the enumerated targets, and prints information for each one. It then
 * takes the first target through connection, event registration, power queries and a
 * custom-protocol exchange. Teardown runs in reverse order of setup.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Tmapi.Example
{
  // Makes each of the library's calls once against the targets in tmapi-targets.txt and prints what comes back.
  internal static class Program
  {
    private static void Main()
    {
      Console.WriteLine("InitTargetComms: " + Api.InitTargetComms());

      List<Target> targets = new List<Target>();
      // The callback appends each reported target to the list, so the loop below visits them in
      // the order they were reported.
      Console.WriteLine("EnumerateTargets: " + Api.EnumerateTargets(target => { targets.Add(target); return 1; }));
      foreach (Target target in targets)
      {
        TargetInfo info;
        Console.WriteLine("GetTargetInfo " + target.Id + ": " + Api.GetTargetInfo(target, out info));
        Console.WriteLine("  {0}, {1}, {2}, home dir {3}, file-serve dir {4}, boot {5}",
          info.Name, info.Type, info.Info, info.HomeDir, info.FileServeDir, info.Boot);
        Console.WriteLine("GetConnectionInfo " + target.Id + ": " + Api.GetConnectionInfo(target) + ", " + target.Ip + ":" + target.Port);
      }

      // If enumeration reported no targets, this index throws and none of the later calls run.
      Target first = targets[0];
      PowerState state;
      Console.WriteLine("Connect: " + Api.Connect(first, "example"));
      Console.WriteLine("RegisterTargetEventHandler: " + Api.RegisterTargetEventHandler(first, (target, type, result, data) =>
        Console.WriteLine("  event from target {0}: {1}, {2}, {3}", target.Id, type, result, (TargetEventType)BitConverter.ToUInt32(data, 0))));
      Console.WriteLine("GetPowerStatus: " + Api.GetPowerStatus(first, out state) + ", " + state);
      Console.WriteLine("PowerOn: " + Api.PowerOn(first));
      Console.WriteLine("GetPowerStatus: " + Api.GetPowerStatus(first, out state) + ", " + state);

      Console.WriteLine("RegisterCustomProtocol: " + Api.RegisterCustomProtocol(first, 0x1234, 1, ProtocolPriority.DEFAULT, (target, data) =>
        Console.WriteLine("  data from target {0}: {1}", target.Id, Encoding.ASCII.GetString(data))));
      Console.WriteLine("SendCustomProtocolData: " + Api.SendCustomProtocolData(first, Encoding.ASCII.GetBytes("hello, target")));
      // Printed before Kick, so any handler output written during that call appears beneath this
      // heading.
      Console.WriteLine("Kick delivers:");
      Console.WriteLine("Kick: " + Api.Kick());

      Console.WriteLine("UnRegisterCustomProtocol: " + Api.UnRegisterCustomProtocol(first));
      Console.WriteLine("Disconnect: " + Api.Disconnect(first));
      Console.WriteLine("CloseTargetComms: " + Api.CloseTargetComms());
    }
  }
}
