// Stand-in for the vendor's telemetry service, which can't be reached from these machines:
// instead of sending an event it appends it, as one JSON line, to telemetry.jsonl in the
// user's application-data folder.
using System;
using System.IO;

namespace TelemetryService
{
    public static class TelemetryServiceClient
    {
        public static void Send(string eventJson)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MasterPackager");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "telemetry.jsonl"), eventJson + Environment.NewLine);
        }
    }
}
